// Stand-in for Torderel.Framework (data): a managed connection to one configured database.
using System.Data.Common;

namespace Torderel.Framework.Data
{
    public interface ITorderelSqlConnection
    {
        string Key { get; }

        DbConnection Connection { get; }
    }
}
