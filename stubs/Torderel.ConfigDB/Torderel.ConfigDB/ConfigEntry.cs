// Stand-in for Torderel.ConfigDB: an Entry element; its type attribute (string, int or uint)
// gives the boxed type of Value, and setting Value stores the new value with its type and writes
// the store file, as the configuration database keeps a value once it is set.
using System.Globalization;
using System.Xml.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigEntry : IConfigEntry
    {
        private readonly ConfigDBStore _store;
        private readonly XElement _element;

        public ConfigEntry(ConfigDBStore store, XElement element)
        {
            _store = store;
            _element = element;
        }

        public object Value
        {
            get
            {
                switch ((string)_element.Attribute("type"))
                {
                    case "int": return int.Parse(_element.Value, CultureInfo.InvariantCulture);
                    case "uint": return uint.Parse(_element.Value, CultureInfo.InvariantCulture);
                    default: return _element.Value;
                }
            }
            set
            {
                _element.SetAttributeValue("type", value is int ? "int" : value is uint ? "uint" : null);
                _element.Value = value == null ? string.Empty : System.Convert.ToString(value, CultureInfo.InvariantCulture);
                _store.Save();
            }
        }
    }
}
