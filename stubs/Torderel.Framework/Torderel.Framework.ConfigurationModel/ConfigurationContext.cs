// Stand-in for Torderel.Framework (configuration model): a configuration context known by its key.
namespace Torderel.Framework.ConfigurationModel
{
    public class ConfigurationContext : IConfigurationContext
    {
        public ConfigurationContext(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
