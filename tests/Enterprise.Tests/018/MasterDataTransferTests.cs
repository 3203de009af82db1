/*
 * Runs the master-data transfer end to end. Each test writes master-data records with
 * MasterDataTestEnvironment.WriteRecords and prepares a work item with Prepare. It then runs a
 * transfer, the GUID assignment or the tray lookup through services taken from that work item or
 * from DmsServiceProvider. The outcome is read back through the DMS persistence services. Every
 * GUID a test creates starts with GuidPrefix and every identifier starts with "P18", so Dispose
 * can remove the test rows by prefix before restoring the environment. The shared "P018"
 * collection keeps xUnit from running these tests in parallel with the collection's other classes.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;

namespace Enterprise.Tests.P018
{
    /// <summary>
    /// The master-data transfer, the single-item service of the document tray and the
    /// GUID assignment, from the master-data service's files into the DMS database, wired as
    /// the MasterDataTransfer program wires them.
    /// </summary>
    [Collection("P018")]
    public class MasterDataTransferTests : IDisposable
    {
        /// <summary>
        /// Fixed first group of every test GUID: eight hex digits plus the hyphen, nine characters
        /// in all, which is exactly what NewGuid cuts off a fresh GUID.
        /// </summary>
        private const string GuidPrefix = "18181818-";

        private static Guid NewGuid()
        {
            // A GUID's default string has 36 characters, and Substring(9) drops its first group
            // and hyphen. So "1a2b3c4d-5e6f-..." becomes "18181818-5e6f-...", still a valid GUID
            // but one that Dispose's LIKE pattern matches.
            return new Guid(GuidPrefix + Guid.NewGuid().ToString().Substring(9));
        }

        public void Dispose()
        {
            // Removes clients twice: once by the GUID prefix, and once by "P18", the start of
            // every identifier these tests build.
            MasterDataTestEnvironment.DeleteClients(GuidPrefix);
            MasterDataTestEnvironment.DeleteClients("P18");
            // Each entry names a table and its GUID column as TABLE.COLUMN.
            // "N_AUFTRAG.AUFTRAG_GUID" becomes DELETE FROM N_AUFTRAG WHERE AUFTRAG_GUID LIKE @p0,
            // with "18181818-%" bound as @p0.
            foreach (var table in new[] { "N_AUFTRAG.AUFTRAG_GUID", "N_KZL_UNTERNEHMEN.KZL_UNT_GUID", "N_KZL_NL.KZL_NL_GUID", "N_KZL_SACHGEBIET.KZL_SG_GUID", "N_KZL_KST.KZL_KST_GUID" })
            {
                MasterDataTestEnvironment.Execute("DELETE FROM " + table.Split('.')[0] + " WHERE " + table.Split('.')[1] + " LIKE @p0", GuidPrefix + "%");
            }

            MasterDataTestEnvironment.Restore();
        }

        /// <summary>
        /// Builds one master-data Client record located in Berlin. Number is the identifier's last
        /// five characters, so "P1812345678" gets "45678". An identifier shorter than five
        /// characters makes Substring throw.
        /// </summary>
        private static XElement Client(Guid guid, string identifier, string name, string source = null)
        {
            var client = new XElement("Client", new XAttribute("Guid", guid), new XAttribute("Identifier", identifier), new XAttribute("Number", identifier.Substring(identifier.Length - 5)), new XAttribute("Name", name), new XAttribute("Location", "Berlin"));
            // Source is written only when given; the GUID-assignment test is the one caller that
            // passes it.
            if (source != null)
            {
                client.Add(new XAttribute("Source", source));
            }

            return client;
        }

        /// <summary>
        /// Transfers clients only, filtered to the one GUID. The returned result's ClientResult
        /// carries the outcome for the caller to check.
        /// </summary>
        private static DataTransferResult TransferClient(WorkItem workItem, Guid guid)
        {
            var options = new DataTransferOptions { Clients = true };
            options.FilterClients.SetFilterSpecificClientGuid(guid);
            var result = new DataTransferResult();
            workItem.Services.Get<IMasterDataTransferManager>(true).ExecuteMasterDataTransfer(null, options, result);
            return result;
        }

        [Fact]
        public void TransferWritesTheClientAndRewritesItOnlyWhenItChanged()
        {
            var workItem = MasterDataTestEnvironment.Prepare();
            var guid = NewGuid();
            // Ticks modulo 100000000 appends up to eight digits, giving a fresh identifier per run
            // such as "P1812345678".
            string id = "P18" + DateTime.Now.Ticks % 100000000;
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, id, "Meier GmbH"));
            var clients = DmsServiceProvider.GetService<IClientPersistenceService>();

            Assert.Equal(ResultCode.Success, TransferClient(workItem, guid).ClientResult.ResultCode);
            IClient written = clients.GetClientByGuid(guid);
            Assert.Equal("Meier GmbH", written.Name);
            Assert.Equal("Berlin", written.Location);

            // A second transfer of an unchanged record must leave the DMS row untouched, which the
            // unchanged SysTimeStamp proves.
            TransferClient(workItem, guid);
            Assert.Equal(written.SysTimeStamp, clients.GetClientByGuid(guid).SysTimeStamp);

            // Rewriting the record under a new name is the change the next transfer has to carry
            // over.
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, id, "Meier & Co. GmbH"));
            TransferClient(workItem, guid);
            Assert.Equal("Meier & Co. GmbH", clients.GetClientByGuid(guid).Name);
        }

        [Fact]
        public void BulkTransferGivesClientsAndOrdersTheirCompanyBranchAndClientAndProtocolsASkippedClient()
        {
            var workItem = MasterDataTestEnvironment.Prepare();
            // stray is the client that must be skipped; order is linked to client, company and
            // branch.
            Guid company = NewGuid(), branch = NewGuid(), client = NewGuid(), stray = NewGuid(), order = NewGuid();
            // 10000 + Ticks % 90000 always lies in 10000..99999, so id has nine characters, e.g.
            // "P18B12345", and the two clients get ten-character identifiers.
            string id = "P18B" + (10000 + DateTime.Now.Ticks % 90000);
            MasterDataTestEnvironment.WriteRecords("Company", new XElement("Company", new XAttribute("Guid", company), new XAttribute("Number", id), new XAttribute("Name", "Kanzlei Nord"),
                new XElement("Branch", new XAttribute("Guid", branch), new XAttribute("Number", "71"), new XAttribute("Name", "Kiel"))));
            var withBranch = Client(client, id + "1", "Nordwind GmbH");
            withBranch.Add(new XAttribute("CompanyGuid", company), new XAttribute("BranchGuid", branch));
            // The stray client's BranchGuid is a fresh GUID that no Branch element carries, so it
            // points at a branch its company does not have.
            var unknownBranch = Client(stray, id + "2", "Irrläufer KG");
            unknownBranch.Add(new XAttribute("CompanyGuid", company), new XAttribute("BranchGuid", NewGuid()));
            MasterDataTestEnvironment.WriteRecords("Client", withBranch, unknownBranch);
            MasterDataTestEnvironment.WriteRecords("Order", new XElement("Order", new XAttribute("OrderType", "Client"), new XAttribute("YearNumber", id + "/1"), new XAttribute("Name", "Abschluss"),
                new XAttribute("Guid", order), new XAttribute("ClientGuid", client), new XAttribute("CompanyGuid", company), new XAttribute("BranchGuid", branch)));
            // Each part is filtered to this test's records: the one company, both clients and the
            // order's year number.
            var options = new DataTransferOptions { CompaniesAndStructures = true, Clients = true, Orders = true };
            options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(company);
            options.FilterClients.SetFilterSpecificClientGuid(new[] { client, stray });
            options.FilterOrders.SetFilterSpecificYearNumber(new[] { id + "/1" });
            var transfer = workItem.Services.Get<IMasterDataTransferManager>(true);

            transfer.ExecuteMasterDataTransfer(null, options, new DataTransferResult());

            ICompany dmsCompany = DmsServiceProvider.GetService<ICompanyPersistenceService>().GetCompanyByGuid(company);
            // The transferred company must have been given a nonzero DMS identifier, which the
            // client and order must then share.
            Assert.NotEqual(0, dmsCompany.Identifier);
            IClient dmsClient = DmsServiceProvider.GetService<IClientPersistenceService>().GetClientByGuid(client);
            Assert.Equal(dmsCompany.Identifier, dmsClient.Company.Identifier);
            Assert.Equal("Kiel", dmsClient.Branch.Name);
            Assert.False(string.IsNullOrEmpty(dmsClient.Branch.Identifier));
            IOrder dmsOrder = DmsServiceProvider.GetService<IOrderPersistenceService>().GetOrderByYearNumber(id + "/1");
            Assert.Equal(dmsClient.Identifier, dmsOrder.Client.Identifier);
            Assert.Equal(dmsCompany.Identifier, dmsOrder.Company.Identifier);
            string protocol = File.ReadAllText(workItem.Services.Get<IProtocolMasterDataTransferManager>(true).GetProtocolPath());
            // The stray identifier is id + "2", e.g. "P18B123452", whose last five characters
            // "23452" are its Number. id's last four characters plus "2" rebuild that same number
            // for the protocol line.
            Assert.Contains("Mandant " + id.Substring(id.Length - 4) + "2 nicht übernommen", protocol);
            Assert.DoesNotContain("_Protocol_", protocol);
        }

        [Fact]
        public void TransferIsRefusedUntilTheGuidAssignmentRanAndWhenTheInstalledSystemDiffers()
        {
            var guid = NewGuid();
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, "P18R" + DateTime.Now.Ticks % 100000, "Schulz KG"));
            // Records are written before Prepare here. With guidAssignmentDone false the transfer
            // must throw and write no client.
            var workItem = MasterDataTestEnvironment.Prepare(guidAssignmentDone: false);
            Assert.Throws<DmsAppComponentsBusinessException>(() => TransferClient(workItem, guid));
            Assert.Null(DmsServiceProvider.GetService<IClientPersistenceService>().GetClientByGuid(guid));

            // Preparing for a master-data system other than the installed one makes the
            // environment check return Error instead of throwing.
            workItem = MasterDataTestEnvironment.Prepare(MasterDataSystems.EoComfort);
            var check = workItem.Services.Get<IMasterDataTransferManager>(true).CheckMasterDataSystemAndInstalledEnvironment(false);
            Assert.Equal(ResultCode.Error, check.ResultCode);
            MasterDataTestEnvironment.Prepare();
        }

        [Fact]
        public void DocTrayGetsAClientTransferredOnDemand()
        {
            MasterDataTestEnvironment.Prepare();
            var guid = NewGuid();
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, "P18D" + DateTime.Now.Ticks % 100000, "Hansen OHG"));
            var docTray = DmsServiceProvider.GetService<IDocTrayMasterDataTransferService>();

            // The tray transfers a client found in the master-data files on request; a GUID with
            // no record there yields null.
            Assert.Equal("Hansen OHG", docTray.GetClient(guid).Name);
            Assert.Null(docTray.GetClient(NewGuid()));
        }

        [Fact]
        public void GuidAssignmentGivesTheDmsClientTheGuidOfTheMasterDataService()
        {
            var workItem = MasterDataTestEnvironment.Prepare(guidAssignmentDone: false);
            string id = "P18G" + DateTime.Now.Ticks % 100000;
            var clients = DmsServiceProvider.GetService<IClientPersistenceService>();
            // This DMS client is inserted without a GUID under the same identifier as the
            // master-data record written below, which is what links the two for the assignment.
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Identifier = id;
            client.Name = "Altmandant";
            clients.InsertClient(client);
            var guid = NewGuid();
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, id, "Altmandant", "ZMSD"));

            var result = workItem.Services.Get<IGuidAssignManager>(true).ExecuteAssignGuid(null);

            Assert.True(result.CheckContinueWorkAllowed());
            // After the assignment, the DMS client carries the master-data GUID and the system
            // row's GuidIdMapping flag is set.
            Assert.Equal(guid.ToString(), clients.GetClientById(id).Guid);
            Assert.True(DmsServiceProvider.GetService<ISysTorderelPersistenceService>().GetSysTorderel().GuidIdMapping);
        }
    }
}
