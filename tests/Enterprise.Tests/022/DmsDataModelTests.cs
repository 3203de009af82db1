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
            DmsServiceProviderSharedBaseTests.UseConfigDbWithSharedBase();
        }

        [Fact]
        public void ClientWithCompanyIsWrittenReadFilteredAndRefreshed()
        {
            string id = "T" + DateTime.Now.Ticks;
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
                client.Company = company;
                clients.InsertClient(client);
                Assert.False(string.IsNullOrEmpty(client.SysRowId));

                var access = DmsServiceProvider.GetService<IDmsDataModelAccessService>().AsDataModelAccess<IClient>();
                IClient read = access.ReadSingle(c => c.Identifier == id && c.TaxNo.Contains("1"), c => c.Identifier == id);
                Assert.Null(read);
                read = access.ReadSingle(c => c.Identifier == id);
                Assert.Equal("Muster GmbH", read.Name);
                Assert.Equal(company.Identifier, read.Company.Identifier);
                Assert.Equal("Kanzlei Nord", read.Company.Name);
                Assert.False(read.Modified);

                company.Name = "Kanzlei Nord-Ost";
                companies.UpdateCompany(company);
                clients.RefreshRedundantRelationCompanyAndStructures(companies.FillStructures(company));
                Assert.Equal("Kanzlei Nord-Ost", clients.GetClientByGuid(Guid.Parse(client.Guid)).Company.Name);
            }
            finally
            {
                using (IDmsDataModelConnectionHandler handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
                {
                    Delete(handler, "DELETE FROM N_MANDANT WHERE MANDANT_ID = @id", id);
                    Delete(handler, "DELETE FROM N_KZL_UNTERNEHMEN WHERE KZL_UNT_ID = @id", companyId);
                }
            }
        }

        private static void Delete(IDmsDataModelConnectionHandler handler, string sql, object id)
        {
            using (DbCommand command = handler.SqlConnection.CreateCommand())
            {
                command.Transaction = handler.SqlTransaction;
                command.CommandText = sql;
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "id";
                parameter.Value = id;
                command.Parameters.Add(parameter);
                command.ExecuteNonQuery();
            }
        }
    }
}
