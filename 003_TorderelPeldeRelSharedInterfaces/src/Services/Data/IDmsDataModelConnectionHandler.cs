/*
 * One open connection to the DMS database with its transaction; disposing it commits the
 * transaction and closes the connection.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    using System;
    using System.Data.Common;

    public interface IDmsDataModelConnectionHandler : IDisposable
    {
        DbConnection SqlConnection { get; }

        DbTransaction SqlTransaction { get; }
    }
}
