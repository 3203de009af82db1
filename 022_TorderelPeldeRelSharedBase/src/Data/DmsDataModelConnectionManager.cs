/*
 * Opens connections to the PostgreSQL DMS database. The connection string comes from the
 * environment variable PELDEREL_DMS_DB, or else points at the database on this machine.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    [DmsService(typeof(IDmsDataModelConnectionManager))]
    public sealed class DmsDataModelConnectionManager : IDmsDataModelConnectionManager
    {
        public const string ConnectionStringVariable = "PELDEREL_DMS_DB";

        private const string DefaultConnectionString = "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";

        public static string ConnectionString
        {
            get
            {
                string connectionString = Environment.GetEnvironmentVariable(ConnectionStringVariable);
                return string.IsNullOrEmpty(connectionString) ? DefaultConnectionString : connectionString;
            }
        }

        public IDmsDataModelConnectionHandler GetConnectionHandler()
        {
            return new DmsDataModelConnectionHandler(ConnectionString);
        }
    }
}
