// Stand-in for the archive server (Saperion): an open mask (form) of the archive client over an archive
// table, defined in sap_mask / sap_mask_field (without fields listed: the table's index fields). An index
// mask stores its field values into its document on Ok; a query mask searches the table with them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Saperion
{
    public class Mask
    {
        private static readonly List<Mask> OpenMasks = new List<Mask>();
        private readonly List<Control> _controls;
        private Document _document;

        private Mask(string name, string dbName, int type)
        {
            Name = name;
            DbName = dbName.ToUpperInvariant();
            Type = type;
            var fields = Archive.Query("select name, type, preset from sap_mask_field where upper(mask) = upper(@p0) order by pos", name);
            if (fields.Count == 0)
                fields = Archive.Query("select upper(column_name) as name, 1 as type, '' as preset from information_schema.columns where table_schema = current_schema() " +
                                       "and table_name = lower(@p0) and column_name not like 'sys%' and column_name <> 'xhdoc' order by ordinal_position", dbName);
            _controls = fields.Select((f, i) => new Control(Archive.Text(f["name"]), Convert.ToInt32(f["type"]), i + 1, Archive.Text(f["preset"]))).ToList();
            lock (OpenMasks)
                OpenMasks.Add(this);
        }

        /// <summary>Opens the mask of that name (over <paramref name="dbName"/> as a query mask when it is not defined).</summary>
        internal static Mask Open(string dbName, string name)
        {
            var definition = Archive.Query("select ddc, kind from sap_mask where upper(name) = upper(@p0)", name ?? string.Empty).FirstOrDefault();
            if (definition != null)
                return new Mask(name, Archive.Text(definition["ddc"]), Convert.ToInt32(definition["kind"]));
            if (dbName == null)
                return null;
            Application.CheckTableName(dbName);
            return new Mask(name, dbName, 2);
        }

        internal static Mask Find(string name)
        {
            lock (OpenMasks)
                return OpenMasks.LastOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal static Collection Forms => Collection.Of(() => { lock (OpenMasks) return OpenMasks.ToList(); });

        public string Name { get; }

        public string DbName { get; }

        /// <summary>1 index mask, 2 query mask.</summary>
        public int Type { get; }

        public string ACL => string.Empty;

        public string Selected => string.Empty;

        public Cursor Cursor { get; private set; }

        /// <summary>The document the mask indexes.</summary>
        public Document Document => _document ?? (_document = new Document { Dbname = DbName });

        public Collection Controls => Collection.Of(() => _controls);

        public string Field(string fieldName) { return Control(fieldName).Value; }

        public void SetField(string fieldName, string content) { Control(fieldName).Value = content ?? string.Empty; }

        public int FieldId(string fieldName) { return Control(fieldName).IDNr; }

        public void SetString(int fieldId, string value) { ControlById(fieldId).Value = value ?? string.Empty; }

        public void Enable(int fieldId, bool enabled) { ControlById(fieldId).Enabled = enabled; }

        public void Recalc(int fieldId) { ControlById(fieldId); }

        /// <summary>Index mask: stores the field values that are index fields into the document. Query mask: searches.</summary>
        public void Ok()
        {
            if (Type != 1)
            {
                Search();
                return;
            }
            foreach (var control in _controls.Where(c => Columns.Contains(c.Name)))
                Document.SetProperty(control.Name, control.Value);
            if (!Document.Store())
                throw new InvalidOperationException(Document.LastErrorMsg);
            Close();
        }

        public void Cancel() { Close(); }

        public void Search() { Cursor = SearchCursor(); }

        /// <summary>The table's current documents whose index fields match the filled fields ('*' as wildcard).</summary>
        public Cursor SearchCursor()
        {
            Archive.RequireLogin();
            var filled = _controls.Where(c => Columns.Contains(c.Name) && c.Value.Length > 0).ToList();
            string where = string.Concat(filled.Select((c, i) => " and " + c.Name.ToLowerInvariant() + (c.Value.Contains("*") ? " like @p" : " = @p") + i));
            object[] values = filled.Select(c => (object)c.Value.Replace('*', '%')).ToArray();
            return new Cursor(DbName, Archive.Query("select * from " + DbName + " where sysindexstate < 65000" + where + " order by 1", values));
        }

        /// <summary>Writes the mask definition to %APPDATA%\PELDEREL\SysFileCache\&lt;mask&gt;.QBE.</summary>
        public void SaveAsXml()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PELDEREL", "SysFileCache");
            Directory.CreateDirectory(folder);
            var settings = new XmlWriterSettings { Indent = true };
            using (var writer = XmlWriter.Create(Path.Combine(folder, Name + ".QBE"), settings))
            {
                const string ns = "urn:saperion:mask";
                writer.WriteStartDocument();
                writer.WriteStartElement("Maske", ns);
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("ddc", DbName);
                foreach (var control in _controls)
                {
                    writer.WriteStartElement("NewFeld", ns);
                    writer.WriteElementString("fName", ns, control.Name);
                    writer.WriteElementString("fTyp", ns, control.Type.ToString());
                    writer.WriteEndElement();
                    writer.WriteElementString("UFeldDefault", ns, control.Preset);
                }
                writer.WriteEndElement();
            }
        }

        private HashSet<string> Columns => new HashSet<string>(Archive.Query(
            "select column_name from information_schema.columns where table_schema = current_schema() and table_name = lower(@p0) and column_name not like 'sys%'", DbName)
            .Select(r => Archive.Text(r["column_name"])), StringComparer.OrdinalIgnoreCase);

        private Control Control(string fieldName)
        {
            return _controls.FirstOrDefault(c => string.Equals(c.Name, fieldName, StringComparison.OrdinalIgnoreCase))
                   ?? throw new ArgumentException("No field '" + fieldName + "' in mask '" + Name + "'.", "fieldName");
        }

        private Control ControlById(int fieldId)
        {
            return _controls.FirstOrDefault(c => c.IDNr == fieldId) ?? throw new ArgumentOutOfRangeException("fieldId", fieldId, "No such field.");
        }

        private void Close()
        {
            lock (OpenMasks)
                OpenMasks.Remove(this);
        }
    }
}
