// Stand-in for Torderel.ConfigDB: the manager of one opened store.
namespace Torderel.ConfigDB
{
    internal sealed class ConfigDBManager : IConfigDBManager
    {
        public ConfigDBManager(IConfigDB configDB)
        {
            ConfigDB = configDB;
        }

        public IConfigDB ConfigDB { get; }
    }
}
