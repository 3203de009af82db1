// Stand-in for Torderel.ConfigDB: a section or Key element of the store file; a missing sub-key
// or entry gives null.
using System;
using System.Linq;
using System.Xml.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigKey : IConfigKey
    {
        private readonly ConfigDBStore _store;
        private readonly XElement _element;

        public ConfigKey(ConfigDBStore store, XElement element, string keyPath)
        {
            _store = store;
            _element = element;
            KeyPath = keyPath;
        }

        public string KeyPath { get; }

        public bool ExistsKey(string keyName) { return Find("Key", keyName) != null; }

        public IConfigKey GetKey(string keyName)
        {
            var element = Find("Key", keyName);
            return element == null ? null : new ConfigKey(_store, element, KeyPath + "\\" + keyName);
        }

        public bool ExistsEntry(string entryName) { return Find("Entry", entryName) != null; }

        public IConfigEntry GetEntry(string entryName)
        {
            var element = Find("Entry", entryName);
            return element == null ? null : new ConfigEntry(_store, element);
        }

        private XElement Find(string elementName, string name)
        {
            return _element.Elements(elementName)
                .FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
