// Stand-in for Torderel.Framework (data): the database connections of an application, by key.
namespace Torderel.Framework.Data
{
    public interface IConnectionManager
    {
        bool ContainsKey(string key);

        void AddNew(ConnectionConfiguration configuration);

        ITorderelSqlConnection Get(string key);
    }
}
