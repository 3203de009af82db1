/*
 * Exposes the DMS database connection as a get-only property, so callers can take the connection
 * but cannot replace it through this contract.
 */
using Torderel.Framework.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IDmsDbConnectionManager
    {
        /// <summary>
        /// Gets the DMS database connection.
        /// </summary>
        /// <value>The database connection.</value>
        ITorderelSqlConnection DmsDbConnection
        {
            get;
        }
    }
}
