// Stand-in for the Office host: keeps what Office keeps inside a document file (custom and
// built-in properties, document variables, hyperlinks) in a side file "<document>.office.xml"
// beside the real file on disk, so that a saved document carries them to its next opening.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Core
{
    public sealed class DocumentStore
    {
        public DocumentStore(string fullName)
        {
            CustomProperties = new DocumentProperties();
            BuiltInProperties = new DocumentProperties();
            Variables = new List<KeyValuePair<string, string>>();
            Links = new List<string[]>();
            Content = new byte[0];
            if (!string.IsNullOrEmpty(fullName) && File.Exists(fullName))
            {
                Content = File.ReadAllBytes(fullName);
                Load(SideFileName(fullName));
                BuiltInProperties.Set("Creation Date", File.GetCreationTime(fullName));
            }
            else
            {
                BuiltInProperties.Set("Creation Date", DateTime.Now);
            }
        }

        public byte[] Content { get; set; }
        public DocumentProperties CustomProperties { get; }
        public DocumentProperties BuiltInProperties { get; }
        public List<KeyValuePair<string, string>> Variables { get; }
        /// <summary>Address, text to display, screen tip (and sheet for Excel) of each link.</summary>
        public List<string[]> Links { get; }

        public static string SideFileName(string fullName) { return fullName + ".office.xml"; }

        /// <summary>Office reports a document by the name it was opened or saved with; only a relative name is made full.</summary>
        internal static string FullName(string fileName) { return Path.IsPathRooted(fileName) ? fileName : Path.GetFullPath(fileName); }

        public void Save(string fullName)
        {
            BuiltInProperties.Set("Last Save Time", DateTime.Now);
            File.WriteAllBytes(fullName, Content);
            var root = new XElement("document",
                CustomProperties.Items.Select(p => new XElement("custom", new XAttribute("name", p.Name), new XAttribute("type", (int)p.Type), Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))),
                BuiltInProperties.Items.Where(p => p.Value is string).Select(p => new XElement("builtin", new XAttribute("name", p.Name), (string)p.Value)),
                Variables.Select(v => new XElement("variable", new XAttribute("name", v.Key), v.Value)),
                Links.Select(l => new XElement("link", l.Select(s => new XElement("part", s ?? string.Empty)))));
            root.Save(SideFileName(fullName));
        }

        private void Load(string sideFile)
        {
            if (!File.Exists(sideFile)) { return; }
            XElement root = XElement.Load(sideFile);
            foreach (XElement e in root.Elements("custom"))
            {
                var type = (MsoDocProperties)(int)e.Attribute("type");
                object value = e.Value;
                if (type == MsoDocProperties.msoPropertyTypeNumber) { value = int.Parse(e.Value); }
                else if (type == MsoDocProperties.msoPropertyTypeBoolean) { value = bool.Parse(e.Value); }
                else if (type == MsoDocProperties.msoPropertyTypeDate) { value = DateTime.Parse(e.Value, System.Globalization.CultureInfo.InvariantCulture); }
                CustomProperties.Add((string)e.Attribute("name"), false, type, value, null);
            }
            foreach (XElement e in root.Elements("builtin")) { BuiltInProperties.Set((string)e.Attribute("name"), e.Value); }
            foreach (XElement e in root.Elements("variable")) { Variables.Add(new KeyValuePair<string, string>((string)e.Attribute("name"), e.Value)); }
            foreach (XElement e in root.Elements("link")) { Links.Add(e.Elements("part").Select(p => p.Value).ToArray()); }
        }
    }
}
