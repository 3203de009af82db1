// Stand-in for Torderel.Framework (environment): a component as the configuration database
// registers it. Its display name is the element's "name" attribute (else its id); its detail
// information lives in the same file, as <DetailInfo location= section= name=> elements with one
// <Entry key= value=> per value; setting values merges them into the stored ones and saves the file.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Torderel.ConfigDB;
using Torderel.ConfigDB.Application;

namespace Torderel.Framework.Environment
{
    internal sealed class ConfigDBComponent : IComponent
    {
        private readonly string _id;
        private readonly IConfigComponent _component;

        public ConfigDBComponent(string id, IConfigComponent component)
        {
            _id = id;
            _component = component;
        }

        public bool IsSuccessfullyInstalled() { return _component.IsSuccessfullyInstalled(); }
        public string ProgPath { get { return _component.ProgPath; } }
        public string LogPath { get { return _component.LogPath; } }
        public string ConfigPathCurrentUser { get { return _component.ConfigPathCurrentUser; } }

        public string Name
        {
            get { return (string)Element(ConfigDBStore.Open()).Attribute("name") ?? _id; }
        }

        public Dictionary<string, string> GetDetailInfo(DetailInfoLocation location, DetailInfoSection section, string name)
        {
            var detail = DetailElement(ConfigDBStore.Open(), location, section, name, false);
            return detail == null
                ? new Dictionary<string, string>()
                : detail.Elements("Entry").ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
        }

        public void SetDetailInfo(DetailInfoLocation location, DetailInfoSection section, string name, Dictionary<string, string> detailInfo)
        {
            var store = ConfigDBStore.Open();
            var detail = DetailElement(store, location, section, name, true);
            foreach (var pair in detailInfo)
            {
                var entry = detail.Elements("Entry").FirstOrDefault(e => (string)e.Attribute("key") == pair.Key);
                if (entry == null)
                    detail.Add(entry = new XElement("Entry", new XAttribute("key", pair.Key)));
                entry.SetAttributeValue("value", pair.Value);
            }
            store.Save();
        }

        private XElement Element(ConfigDBStore store)
        {
            return store.Document.Root.Elements("Component").First(c => string.Equals((string)c.Attribute("id"), _id, System.StringComparison.OrdinalIgnoreCase));
        }

        private XElement DetailElement(ConfigDBStore store, DetailInfoLocation location, DetailInfoSection section, string name, bool create)
        {
            var component = Element(store);
            var detail = component.Elements("DetailInfo").FirstOrDefault(d => (string)d.Attribute("location") == location.ToString()
                && (string)d.Attribute("section") == section.ToString() && (string)d.Attribute("name") == name);
            if (detail == null && create)
                component.Add(detail = new XElement("DetailInfo", new XAttribute("location", location), new XAttribute("section", section), new XAttribute("name", name)));
            return detail;
        }
    }
}
