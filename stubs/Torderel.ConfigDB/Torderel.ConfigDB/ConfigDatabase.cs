// Stand-in for Torderel.ConfigDB: the configuration database read from the store file.
using System;
using System.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigDatabase : IConfigDB
    {
        private readonly ConfigDBStore _store;

        public ConfigDatabase(ConfigDBStore store)
        {
            _store = store;
        }

        public string SystemPath
        {
            get { return _store.Expand((string)_store.Document.Root.Attribute("systemPath")); }
        }

        public IConfigComponent GetComponent(string componentId)
        {
            var element = _store.Document.Root.Elements("Component")
                .FirstOrDefault(c => string.Equals((string)c.Attribute("id"), componentId, StringComparison.OrdinalIgnoreCase));
            return element == null ? null : new ConfigComponent(_store, element);
        }

        public IConfigComponent GetComponent(string componentId, string version)
        {
            var element = _store.Document.Root.Elements("Component")
                .FirstOrDefault(c => string.Equals((string)c.Attribute("id"), componentId, StringComparison.OrdinalIgnoreCase)
                                     && ((string)c.Attribute("version") ?? "1.0") == version);
            return element == null ? null : new ConfigComponent(_store, element);
        }

        public IConfigTransaction BeginTransaction()
        {
            return new ConfigTransaction(_store);
        }
    }
}
