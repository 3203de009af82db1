// Stand-in for Torderel.ConfigDB: finds, reads and writes the XML file that backs the
// configuration database (format: see ConfigDBApplication).
using System;
using System.Configuration;
using System.IO;
using System.Xml.Linq;

namespace Torderel.ConfigDB.Application
{
    public sealed class ConfigDBStore
    {
        public const string SettingName = "PELDEREL_CONFIGDB";

        private ConfigDBStore(string fileName, XDocument document)
        {
            FileName = fileName;
            Document = document;
        }

        public string FileName { get; }

        public XDocument Document { get; }

        public static string GetFileName()
        {
            var fileName = System.Environment.GetEnvironmentVariable(SettingName);
            if (string.IsNullOrEmpty(fileName))
                fileName = ConfigurationManager.AppSettings[SettingName];
            return string.IsNullOrEmpty(fileName) ? null : System.Environment.ExpandEnvironmentVariables(fileName);
        }

        public static ConfigDBStore Open()
        {
            var fileName = GetFileName();
            var document = fileName != null && File.Exists(fileName)
                ? XDocument.Load(fileName)
                : new XDocument(new XElement("ConfigDB"));
            return new ConfigDBStore(fileName, document);
        }

        public string Expand(string value)
        {
            return string.IsNullOrEmpty(value) ? value : System.Environment.ExpandEnvironmentVariables(value);
        }

        public void Save()
        {
            if (FileName == null)
                throw new InvalidOperationException("No configuration database file: set " + SettingName + ".");
            Document.Save(FileName);
        }
    }
}
