// Stand-in for Torderel.ConfigDB: a key of a settings section, holding sub-keys and entries.
namespace Torderel.ConfigDB
{
    public interface IConfigKey
    {
        string KeyPath { get; }
        bool ExistsKey(string keyName);
        IConfigKey GetKey(string keyName);
        bool ExistsEntry(string entryName);
        IConfigEntry GetEntry(string entryName);
    }
}
