// Stand-in for Torderel.ConfigDB: a component element of the store file.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigComponent : IConfigComponent
    {
        private readonly ConfigDBStore _store;
        private readonly XElement _element;

        public ConfigComponent(ConfigDBStore store, XElement element)
        {
            _store = store;
            _element = element;
        }

        public bool IsAvailable() { return Flag("available"); }
        public bool IsSuccessfullyInstalled() { return Flag("installed"); }
        public string CompVersion { get { return (string)_element.Attribute("compVersion"); } }
        public string InstallDate { get { return (string)_element.Attribute("installDate"); } }
        public string ProgPath { get { return Path("progPath"); } }
        public string ProgPathLocal { get { return Path("progPath"); } }
        public bool ProgPathExists() { return FolderExists(ProgPathLocal); }
        public string ConfigPath { get { return Path("configPath"); } }
        public string ConfigPathLocal { get { return Path("configPath"); } }
        public string ConfigPathCurrentUser { get { return Path("userConfigPath") ?? Path("configPath"); } }
        public bool ConfigPathExists() { return FolderExists(ConfigPathLocal); }
        public string LogPath { get { return Path("logPath"); } }
        public string LogPathLocal { get { return Path("logPath"); } }
        public bool LogPathExists() { return FolderExists(LogPathLocal); }

        public IConfigDataCategory GetDataCategory(string dataCategory)
        {
            var element = _element.Elements("DataCategory")
                .FirstOrDefault(c => string.Equals((string)c.Attribute("name"), dataCategory, StringComparison.OrdinalIgnoreCase));
            return element == null ? null : new ConfigDataCategory(_store, element);
        }

        public IConfigKey GetAppSectionCurrentUser(ConfigKeySection section) { return Section("User", section); }
        public IConfigKey GetAppSectionMachine(ConfigKeySection section) { return Section("Machine", section); }

        private IConfigKey Section(string scope, ConfigKeySection section)
        {
            var element = _element.Elements(scope).FirstOrDefault(s => (string)s.Attribute("section") == section.ToString());
            return element == null ? null : new ConfigKey(_store, element, (string)_element.Attribute("id") + "\\" + scope + "\\" + section);
        }

        private bool Flag(string name)
        {
            return !string.Equals((string)_element.Attribute(name), "false", StringComparison.OrdinalIgnoreCase);
        }

        private string Path(string name)
        {
            return _store.Expand((string)_element.Attribute(name));
        }

        private static bool FolderExists(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }
    }
}
