// Stand-in for Torderel.ConfigDB: a DataCategory element of the store file.
using System.Xml.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigDataCategory : IConfigDataCategory
    {
        private readonly ConfigDBStore _store;
        private readonly XElement _element;

        public ConfigDataCategory(ConfigDBStore store, XElement element)
        {
            _store = store;
            _element = element;
        }

        public bool IsAvailable() { return true; }

        public IConfigAvailableDirectory GetInstallDirectory()
        {
            return new ConfigAvailableDirectory(_store, _element, "installPath");
        }

        public IConfigAvailableDirectory GetActiveDirectory()
        {
            return new ConfigAvailableDirectory(_store, _element, "activePath");
        }
    }
}
