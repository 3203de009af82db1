using System;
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
    /// The master-data transfer (D1), the single-item service of the document tray (D2) and the
    /// GUID assignment (D3), from the master-data service's files into the DMS database, wired as
    /// the MasterDataTransfer program wires them.
    /// </summary>
    [Collection("P018")]
    public class MasterDataTransferTests : IDisposable
    {
        private const string GuidPrefix = "18181818-";

        private static Guid NewGuid()
        {
            return new Guid(GuidPrefix + Guid.NewGuid().ToString().Substring(9));
        }

        public void Dispose()
        {
            MasterDataTestEnvironment.DeleteClients(GuidPrefix);
            MasterDataTestEnvironment.DeleteClients("P18");
        }

        private static XElement Client(Guid guid, string identifier, string name, string source = null)
        {
            var client = new XElement("Client", new XAttribute("Guid", guid), new XAttribute("Identifier", identifier), new XAttribute("Number", identifier.Substring(identifier.Length - 5)), new XAttribute("Name", name), new XAttribute("Location", "Berlin"));
            if (source != null)
            {
                client.Add(new XAttribute("Source", source));
            }

            return client;
        }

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
            string id = "P18" + DateTime.Now.Ticks % 100000000;
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, id, "Meier GmbH"));
            var clients = DmsServiceProvider.GetService<IClientPersistenceService>();

            Assert.Equal(ResultCode.Success, TransferClient(workItem, guid).ClientResult.ResultCode);
            IClient written = clients.GetClientByGuid(guid);
            Assert.Equal("Meier GmbH", written.Name);
            Assert.Equal("Berlin", written.Location);

            TransferClient(workItem, guid);
            Assert.Equal(written.SysTimeStamp, clients.GetClientByGuid(guid).SysTimeStamp);

            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, id, "Meier & Co. GmbH"));
            TransferClient(workItem, guid);
            Assert.Equal("Meier & Co. GmbH", clients.GetClientByGuid(guid).Name);
        }

        [Fact]
        public void TransferIsRefusedUntilTheGuidAssignmentRanAndWhenTheInstalledSystemDiffers()
        {
            var guid = NewGuid();
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, "P18R" + DateTime.Now.Ticks % 100000, "Schulz KG"));
            var workItem = MasterDataTestEnvironment.Prepare(guidAssignmentDone: false);
            Assert.Throws<DmsAppComponentsBusinessException>(() => TransferClient(workItem, guid));
            Assert.Null(DmsServiceProvider.GetService<IClientPersistenceService>().GetClientByGuid(guid));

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

            Assert.Equal("Hansen OHG", docTray.GetClient(guid).Name);
            Assert.Null(docTray.GetClient(NewGuid()));
        }

        [Fact]
        public void GuidAssignmentGivesTheDmsClientTheGuidOfTheMasterDataService()
        {
            var workItem = MasterDataTestEnvironment.Prepare(guidAssignmentDone: false);
            string id = "P18G" + DateTime.Now.Ticks % 100000;
            var clients = DmsServiceProvider.GetService<IClientPersistenceService>();
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Identifier = id;
            client.Name = "Altmandant";
            clients.InsertClient(client);
            var guid = NewGuid();
            MasterDataTestEnvironment.WriteRecords("Client", Client(guid, id, "Altmandant", "ZMSD"));

            var result = workItem.Services.Get<IGuidAssignManager>(true).ExecuteAssignGuid(null);

            Assert.True(result.CheckContinueWorkAllowed());
            Assert.Equal(guid.ToString(), clients.GetClientById(id).Guid);
            Assert.True(DmsServiceProvider.GetService<ISysTorderelPersistenceService>().GetSysTorderel().GuidIdMapping);
        }
    }
}
