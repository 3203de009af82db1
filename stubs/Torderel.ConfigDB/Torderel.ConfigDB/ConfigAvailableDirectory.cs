// Stand-in for Torderel.ConfigDB: the install or active folder of a DataCategory element;
// Activate makes this folder the category's active folder and saves the store.
using System.Xml.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigAvailableDirectory : IConfigAvailableDirectory
    {
        private readonly ConfigDBStore _store;
        private readonly XElement _category;
        private readonly string _attribute;

        public ConfigAvailableDirectory(ConfigDBStore store, XElement category, string attribute)
        {
            _store = store;
            _category = category;
            _attribute = attribute;
        }

        public bool IsAvailable()
        {
            return !string.IsNullOrEmpty((string)_category.Attribute(_attribute));
        }

        public string Path
        {
            get { return _store.Expand((string)_category.Attribute(_attribute)); }
        }

        /// <summary>
        /// The server of a UNC folder (\\server\share\...), empty for a local folder.
        /// </summary>
        public string MachineName
        {
            get
            {
                var path = Path ?? string.Empty;
                return path.StartsWith(@"\\") ? path.Substring(2).Split('\\')[0] : string.Empty;
            }
        }

        public void Activate()
        {
            _category.SetAttributeValue("activePath", (string)_category.Attribute(_attribute));
            _store.Save();
        }
    }
}
