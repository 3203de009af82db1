/*
 * These tests run against the DMS database through the static DmsServiceProvider, and the
 * constructor makes sure a configuration database is set before any service is fetched. Each test
 * builds unique keys from DateTime.Now.Ticks or a new GUID, writes through the persistence
 * services or raw SQL, reads back through the data-model access, and deletes its rows in finally.
 * Execute runs those statements on a connection handler's connection inside that handler's
 * transaction.
 */
using System;
using System.Data.Common;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Xunit;

namespace Enterprise.Tests.P022
{
    /// <summary>
    /// The DMS data layer on the PostgreSQL DMS database (PELDEREL_DMS_DB): clients written through
    /// the persistence service carry their company's columns, read back through the data-model
    /// access with the caller's filter, and follow a renamed company.
    /// </summary>
    public class DmsDataModelTests
    {
        public DmsDataModelTests()
        {
            // This only sets a configuration database when the PELDEREL_CONFIGDB environment
            // variable is still empty.
            DmsServiceProviderSharedBaseTests.UseConfigDbWithSharedBase();
        }

        [Fact]
        public void ClientWithCompanyIsWrittenReadFilteredAndRefreshed()
        {
            string id = "T" + DateTime.Now.Ticks;
            // The remainder keeps the last nine digits of the ticks, for example
            // 638700000123456789 gives 123456789, which always fits in an int.
            int companyId = (int)(DateTime.Now.Ticks % 1000000000);
            var companies = DmsServiceProvider.GetService<ICompanyPersistenceService>();
            var clients = DmsServiceProvider.GetService<IClientPersistenceService>();
            try
            {
                var company = DmsServiceProvider.GetDto<ICompany>();
                company.Identifier = companyId;
                company.Name = "Kanzlei Nord";
                companies.InsertCompany(company);

                var client = DmsServiceProvider.GetDto<IClient>();
                client.Identifier = id;
                client.Name = "Muster GmbH";
                client.Guid = Guid.NewGuid().ToString();
                // Through this reference the insert writes the company's columns into the client
                // row.
                client.Company = company;
                clients.InsertClient(client);
                // The insert fills SysRowId on the object that was passed in.
                Assert.False(string.IsNullOrEmpty(client.SysRowId));

                var access = DmsServiceProvider.GetService<IDmsDataModelAccessService>().AsDataModelAccess<IClient>();
                // The new client has no TaxNo containing "1", so a null here shows the first
                // predicate limits the result, even though the second predicate alone matches the
                // client.
                IClient read = access.ReadSingle(c => c.Identifier == id && c.TaxNo.Contains("1"), c => c.Identifier == id);
                Assert.Null(read);
                read = access.ReadSingle(c => c.Identifier == id);
                Assert.Equal("Muster GmbH", read.Name);
                Assert.Equal(company.Identifier, read.Company.Identifier);
                Assert.Equal("Kanzlei Nord", read.Company.Name);
                // An object fresh from the database reports no changes.
                Assert.False(read.Modified);

                company.Name = "Kanzlei Nord-Ost";
                companies.UpdateCompany(company);
                // The client keeps its own copy of the company columns, so after the update this
                // refresh carries the new name into the client rows before the read by Guid.
                clients.RefreshRedundantRelationCompanyAndStructures(companies.FillStructures(company));
                Assert.Equal("Kanzlei Nord-Ost", clients.GetClientByGuid(Guid.Parse(client.Guid)).Company.Name);
            }
            finally
            {
                using (IDmsDataModelConnectionHandler handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
                {
                    // The client row is deleted first, then the company it refers to.
                    Execute(handler, "DELETE FROM N_MANDANT WHERE MANDANT_ID = @id", id);
                    Execute(handler, "DELETE FROM N_KZL_UNTERNEHMEN WHERE KZL_UNT_ID = @id", companyId);
                }
            }
        }

        [Fact]
        public void SavedCaseFileListUpdatesTheCaseFileWithTheSameGuidAndSpreadsFlattenedValues()
        {
            string guid = Guid.NewGuid().ToString();
            string number = "T" + DateTime.Now.Ticks;
            // {0} takes the Rubrum in string.Format; the template has no other braces, which would
            // otherwise need escaping, and AccountingClerkNumber is marked xsi:nil.
            string xml = "<ArrayOfCaseFileXml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><CaseFileXml><Number>" + number
                + "</Number><FileReference>12 O 345/24</FileReference><Rubrum>{0}</Rubrum><AccountingClerkNumber xsi:nil=\"true\" /><Guid>" + guid
                + "</Guid><OrderYearNumber>2020-0001</OrderYearNumber><ClientNumber>4711</ClientNumber><CompanyIdentifier>7</CompanyIdentifier></CaseFileXml></ArrayOfCaseFileXml>";
            var caseFiles = DmsServiceProvider.GetService<ICaseFilePersistenceService>();
            try
            {
                caseFiles.SaveCaseFiles(string.Format(xml, "Meier ./. Schulz"), "transferxml");
                // The second save uses the same Guid with a new Rubrum, so it must update the
                // first row instead of adding a second one.
                caseFiles.SaveCaseFiles(string.Format(xml, "Huber ./. Schulz"), "transferxml");

                var saved = DmsServiceProvider.GetService<IDmsDataModelAccessService>().AsDataModelAccess<ICaseFile>().Read(caseFile => caseFile.Guid == guid).ToList();
                Assert.Single(saved);
                // The flat XML fields are spread onto nested objects: case file reference, order,
                // client and company.
                Assert.Equal(number, saved[0].CaseFileReference.Number);
                Assert.Equal("Huber ./. Schulz", saved[0].CaseFileReference.Rubrum);
                Assert.Equal("12 O 345/24", saved[0].CaseFileReference.Reference);
                Assert.Equal("2020-0001", saved[0].Order.YearNumber);
                Assert.Equal("4711", saved[0].Client.Number);
                Assert.Equal(7, saved[0].Company.Identifier);
                // The xsi:nil element is read as null, not as an empty value.
                Assert.Null(saved[0].AccountingClerkNumber);
                // The second argument of SaveCaseFiles is recorded as the modifying user.
                Assert.Equal("transferxml", saved[0].SysModifyUser);
            }
            finally
            {
                using (IDmsDataModelConnectionHandler handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
                {
                    Execute(handler, "DELETE FROM N_AKTE WHERE RA_AKTEN_GUID = @id", guid);
                }
            }
        }

        [Fact]
        public void NominalAccountReadsItsTypeFromTheTypeColumn()
        {
            string id = "T" + DateTime.Now.Ticks;
            using (IDmsDataModelConnectionHandler handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
            {
                // The row is written directly with the type value, bypassing the persistence
                // services.
                Execute(handler, "INSERT INTO N_KONTO_SKIL (KONTO_ID, KONTO_TYP) VALUES (@id, 'Bank')", id);
            }

            try
            {
                var read = DmsServiceProvider.GetService<IDmsDataModelAccessService>().AsDataModelAccess<ICompanyNominalAccount>().ReadSingle(account => account.Identifier == id);
                // Type is filled from the KONTO_TYP column.
                Assert.Equal("Bank", read.Type);
            }
            finally
            {
                using (IDmsDataModelConnectionHandler handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
                {
                    Execute(handler, "DELETE FROM N_KONTO_SKIL WHERE KONTO_ID = @id", id);
                }
            }
        }

        private static void Execute(IDmsDataModelConnectionHandler handler, string sql, object id)
        {
            using (DbCommand command = handler.SqlConnection.CreateCommand())
            {
                // The command joins the handler's transaction so it runs in the same unit of work
                // as the handler.
                command.Transaction = handler.SqlTransaction;
                command.CommandText = sql;
                DbParameter parameter = command.CreateParameter();
                // The name "id" matches @id in every statement passed in, and the value is an
                // object so the same helper can bind either a string key or an int key.
                parameter.ParameterName = "id";
                parameter.Value = id;
                command.Parameters.Add(parameter);
                command.ExecuteNonQuery();
            }
        }
    }
}
