// Stand-in for the archive server (Saperion): an archive document "Saperion.Document". Its index values
// live in a row of its archive table, its named properties, elements (files in the archive folder or
// sub-documents), revisions (xrevise), check-out and lock in the sap_* tables. Changes are kept in the
// object until Store or SaveChanges.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Saperion
{
    [ComVisible(true)]
    [ProgId("Saperion.Document")]
    public class Document
    {
        private static readonly string[] ImageExtensions = { ".tif", ".tiff", ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        private class Element
        {
            internal string FileName;
            internal string Path;
            internal long? SubDocId;
        }

        private class Property
        {
            internal string Value;
            internal bool Persistent;
        }

        private long? _docId;
        private long? _sysRowId;
        private string _dbname = string.Empty;
        private int _revision;
        private long? _linkTarget;
        private int _docType = 3;
        private Dictionary<string, string> _index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Property> _properties = new Dictionary<string, Property>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _removedProperties = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private List<Element> _elements = new List<Element>();
        private Document _parent;
        private int _elementNumber;

        public int LastError { get; private set; }

        public string LastErrorMsg { get; private set; } = string.Empty;

        public string HexUID { get; private set; } = string.Empty;

        public string UID => _docId.HasValue ? _docId.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;

        public string RevisionUID { get; private set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string ACL { get; set; } = string.Empty;

        public string FormatName { get; set; } = string.Empty;

        public string IndexForm { get; private set; } = string.Empty;

        public int PageID { get; set; } = 1;

        public string Dbname
        {
            get { return _dbname; }
            set
            {
                if (_docId.HasValue)
                    throw new InvalidOperationException("A stored document keeps its archive table.");
                Application.CheckTableName(value);
                _dbname = value;
            }
        }

        public int DocType => _parent != null ? TypeOfFile(FileName) : _docType;

        public int NumElems => _elements.Count;

        public string NumPages => _elements.Count.ToString(CultureInfo.InvariantCulture);

        public string FileName => _elements.Count > 0 ? _elements[0].FileName : string.Empty;

        /// <summary>The file of the first element: the checked-out copy while this user has it checked out.</summary>
        public string FileFullName
        {
            get
            {
                if (_elements.Count == 0)
                    return string.Empty;
                string checkedOut = CheckOutPath(1);
                return IsCheckedOutByMe() && File.Exists(checkedOut) ? checkedOut : _elements[0].Path ?? string.Empty;
            }
        }

        public string FilePath => FileFullName.Length == 0 ? string.Empty : Path.GetDirectoryName(FileFullName);

        public string FileDate => FileFullName.Length == 0 ? string.Empty : File.GetLastWriteTime(FileFullName).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);

        public string FileTime => FileFullName.Length == 0 ? string.Empty : File.GetLastWriteTime(FileFullName).ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        public int ArchivedSize => (int)_elements.Where(e => e.Path != null && File.Exists(e.Path)).Sum(e => new FileInfo(e.Path).Length);

        public Collection Frames => Collection.Of(() => new object[0]);

        public Document Root => _parent ?? (RootId() == _docId ? this : Loaded(RootId().ToString()));

        // --- index values and named properties ---

        /// <summary>An index value, else a named property; the revision property SvRevVersion is the stored document's current revision.</summary>
        public string GetProperty(string fieldName)
        {
            if (_docId.HasValue && string.Equals(fieldName, "SvRevVersion", StringComparison.OrdinalIgnoreCase))
                return _revision.ToString(CultureInfo.InvariantCulture);
            string value;
            if (_index.TryGetValue(fieldName, out value))
                return value ?? string.Empty;
            Property property;
            if (_properties.TryGetValue(fieldName, out property))
                return property.Value ?? string.Empty;
            if (string.Equals(fieldName, "XHDOC", StringComparison.OrdinalIgnoreCase))
                return HexUID;
            return string.Empty;
        }

        /// <summary>Value number <paramref name="index"/> (one-based) of a multi-value field (values separated by ';').</summary>
        public string GetProperty(string fieldName, int index)
        {
            string[] values = GetProperty(fieldName).Split(';');
            return index >= 1 && index <= values.Length ? values[index - 1] : string.Empty;
        }

        public void SetProperty(string fieldName, string content)
        {
            SetProperty(fieldName, content, false);
        }

        /// <summary>Sets an index field of the archive table, else a named property (added when new).</summary>
        public void SetProperty(string fieldName, string content, bool index)
        {
            if (index || (_dbname.Length > 0 && Columns(_dbname).ContainsKey(fieldName)))
            {
                if (!Columns(_dbname).ContainsKey(fieldName))
                    throw new ArgumentException("No index field '" + fieldName + "' in '" + _dbname + "'.", "fieldName");
                _index[fieldName] = content;
                return;
            }
            Property property;
            if (_properties.TryGetValue(fieldName, out property))
                property.Value = content;
            else
                AddProperty(fieldName, false, content);
        }

        public void AddProperty(string fieldName, bool persistent)
        {
            AddProperty(fieldName, persistent, string.Empty);
        }

        public void AddProperty(string name, bool persistent, object initialvalue)
        {
            _properties[name] = new Property { Value = Archive.Text(initialvalue), Persistent = persistent };
            _removedProperties.Remove(name);
        }

        public void RemoveProperty(string fieldName)
        {
            if (_properties.Remove(fieldName))
                _removedProperties.Add(fieldName);
        }

        public int GetFieldLen(string fieldName)
        {
            int length;
            if (_dbname.Length > 0 && Columns(_dbname).TryGetValue(fieldName, out length))
                return length;
            return GetProperty(fieldName).Length;
        }

        // --- elements ---

        public void InsertFile(string fileName)
        {
            InsertFile(fileName, _elements.Count + 1);
        }

        /// <summary>Inserts a file as element before element number <paramref name="before"/> (one-based).</summary>
        public void InsertFile(string fileName, int before)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File to insert not found.", fileName);
            _elements.Insert(Math.Max(0, Math.Min(before - 1, _elements.Count)), new Element { FileName = Path.GetFileName(fileName), Path = Path.GetFullPath(fileName) });
        }

        public void InsertImage(string fileName) { InsertFile(fileName); }

        public void InsertImage(string fileName, int before) { InsertFile(fileName, before); }

        public bool InsertImageRef(string fileName) { InsertFile(fileName); return true; }

        public bool InsertImageRef(string fileName, int before) { InsertFile(fileName, before); return true; }

        public void DeletePages(int from, int to)
        {
            for (int i = Math.Min(to, _elements.Count); i >= Math.Max(1, from); i--)
                _elements.RemoveAt(i - 1);
        }

        /// <summary>Element <paramref name="elem"/> (one-based, 0 for the first): its sub-document, or the element file as a document.</summary>
        public Document SubDocument(int elem)
        {
            int number = Math.Max(1, elem);
            if (number > _elements.Count)
                return null;
            Element element = _elements[number - 1];
            if (element.SubDocId.HasValue)
                return Loaded(element.SubDocId.Value.ToString(CultureInfo.InvariantCulture));
            var view = new Document { _parent = this, _elementNumber = number, _dbname = _dbname, _docId = _docId, HexUID = HexUID, RevisionUID = RevisionUID };
            view._elements.Add(element);
            view.Name = element.FileName;
            return view;
        }

        public void SaveAs(int elem, string destinationFilename)
        {
            SaveAs(elem, destinationFilename, 1, false);
        }

        public void SaveAs(int elem, string destinationFilename, int compression, bool notes)
        {
            Element element = _elements.ElementAtOrDefault(Math.Max(1, elem) - 1);
            if (element == null || element.Path == null)
                throw new ArgumentOutOfRangeException("elem", elem, "No such element.");
            File.Copy(element.Path, destinationFilename, true);
        }

        // --- storing and loading ---

        public void New()
        {
            string dbname = _dbname;
            Reset();
            _dbname = dbname;
        }

        public bool Store()
        {
            return _docId.HasValue ? SaveChanges(true) : StoreNew();
        }

        public bool SaveChanges()
        {
            return SaveChanges(false);
        }

        /// <summary>Writes index values, properties and elements; with <paramref name="saveIndex"/> as a new revision.</summary>
        public bool SaveChanges(bool saveIndex)
        {
            if (!_docId.HasValue)
                return StoreNew();
            string lockedBy = Archive.Text(Archive.Scalar("select locked_by from sap_document where doc_id = @p0", _docId.Value));
            if (lockedBy.Length > 0 && lockedBy != Archive.CurrentUserFullName)
                return Fail(2, "Document is locked by " + lockedBy + ".");
            WriteIndex();
            WriteProperties();
            if (saveIndex)
                WriteRevision(_revision + 1);
            else
                WriteElements(_revision);
            Archive.Execute("update sap_document set name = @p1, acl = @p2, format_name = @p3, index_form = @p4, revision = @p5, revision_uid = @p6 where doc_id = @p0",
                _docId.Value, Name, ACL, FormatName, IndexForm, _revision, RevisionUID);
            return Succeed();
        }

        public void Load()
        {
            if (_docId.HasValue)
                Load(_docId.Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Loads a document by its UID, hex UID or the hex UID of one of its revisions.</summary>
        public void Load(string uid)
        {
            Archive.RequireLogin();
            long number;
            var row = Archive.Query("select * from sap_document where hex_uid = @p0 or doc_id = @p1 or doc_id = " +
                                    "(select d.doc_id from xrevise x join sap_document d on d.ddc = x.ddc and d.sysrowid = x.docrowid where x.xdest = @p0 limit 1)",
                uid ?? string.Empty, long.TryParse(uid, out number) ? number : -1).FirstOrDefault();
            if (row == null)
                throw new ArgumentException("No archive document '" + uid + "'.", "uid");
            Reset();
            _docId = Convert.ToInt64(row["doc_id"]);
            _dbname = Archive.Text(row["ddc"]);
            _sysRowId = row["sysrowid"] as long?;
            HexUID = Archive.Text(row["hex_uid"]);
            Name = Archive.Text(row["name"]);
            ACL = Archive.Text(row["acl"]);
            FormatName = Archive.Text(row["format_name"]);
            IndexForm = Archive.Text(row["index_form"]);
            _docType = Convert.ToInt32(row["doc_type"]);
            _revision = Convert.ToInt32(row["revision"]);
            RevisionUID = Archive.Text(row["revision_uid"]);
            _linkTarget = row["link_target"] as long?;
            var indexRow = Archive.Query("select * from " + _dbname + " where sysrowid = @p0", _sysRowId ?? -1).FirstOrDefault();
            if (indexRow != null)
                ReadIndex(indexRow);
            foreach (var property in Archive.Query("select name, value from sap_property where doc_id = @p0", _docId.Value))
                _properties[Archive.Text(property["name"])] = new Property { Value = Archive.Text(property["value"]), Persistent = true };
            _elements = Archive.Query("select file_name, stored_path, sub_doc_id from sap_element where doc_id = @p0 and revision = @p1 order by pos", _docId.Value, _revision)
                .Select(e => new Element { FileName = Archive.Text(e["file_name"]), Path = e["stored_path"] as string, SubDocId = e["sub_doc_id"] as long? }).ToList();
        }

        public void LoadLink() { Load(); }

        public void LoadLink(string uid) { Load(uid); }

        public Document Clone()
        {
            var clone = new Document { _dbname = _dbname, Name = Name, ACL = ACL, FormatName = FormatName, _docType = _docType };
            clone._index = new Dictionary<string, string>(_index, StringComparer.OrdinalIgnoreCase);
            clone._properties = _properties.ToDictionary(p => p.Key, p => new Property { Value = p.Value.Value, Persistent = p.Value.Persistent }, StringComparer.OrdinalIgnoreCase);
            clone._elements = _elements.Select(e => new Element { FileName = e.FileName, Path = e.Path, SubDocId = e.SubDocId }).ToList();
            return clone;
        }

        /// <summary>A new (not yet stored) link document in the same table pointing at this stored document.</summary>
        public Document CreateLink()
        {
            if (!_docId.HasValue)
                return null;
            var link = new Document { _dbname = _dbname, Name = Name, ACL = ACL, _docType = 14, _linkTarget = _docId };
            link._index = new Dictionary<string, string>(_index, StringComparer.OrdinalIgnoreCase);
            return link;
        }

        public Document ResolveLink()
        {
            return _linkTarget.HasValue ? Loaded(_linkTarget.Value.ToString(CultureInfo.InvariantCulture)) : null;
        }

        /// <summary>Stores the document as indexed with the given mask (no mask is shown).</summary>
        public bool Index(string mask)
        {
            IndexForm = mask;
            return Store();
        }

        public bool TryIndex(string mask, bool userEdit)
        {
            return Index(mask);
        }

        public bool EditIndex(string maskName)
        {
            IndexForm = maskName;
            return SaveChanges(false);
        }

        // --- check-out, lock, access ---

        /// <summary>The full name of the user who has the document checked out, empty when none.</summary>
        public string CheckedBy(int index)
        {
            return _docId.HasValue ? Archive.Text(Archive.Scalar("select checked_by from sap_document where doc_id = @p0", _docId.Value)) : string.Empty;
        }

        /// <summary>Checks element <paramref name="elem"/> out to the check-out folder named after the hex UID.</summary>
        public bool CheckOut(int elem)
        {
            Element element = _elements.ElementAtOrDefault(Math.Max(1, elem) - 1);
            if (!_docId.HasValue || element == null || element.Path == null)
                return Fail(3, "Nothing to check out.");
            if (Archive.Execute("update sap_document set checked_by = @p1 where doc_id = @p0 and (checked_by is null or checked_by = @p1)", _docId.Value, Archive.CurrentUserFullName) == 0)
                return Fail(4, "Document is checked out by " + CheckedBy(0) + ".");
            string target = CheckOutPath(elem);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(element.Path, target, true);
            return true;
        }

        /// <summary>Checks the element in again: its checked-out file becomes the element of a new revision.</summary>
        public bool CheckIn(int elem)
        {
            string source = CheckOutPath(elem);
            if (!IsCheckedOutByMe() || !File.Exists(source))
                return Fail(5, "Document is not checked out by this user.");
            Element element = _elements[Math.Max(1, elem) - 1];
            element.Path = source;
            WriteProperties();
            WriteRevision(_revision + 1);
            Archive.Execute("update sap_document set checked_by = null, revision = @p1, revision_uid = @p2 where doc_id = @p0", _docId.Value, _revision, RevisionUID);
            File.Delete(source);
            return true;
        }

        public void Discard(int elem)
        {
            if (!IsCheckedOutByMe())
                return;
            Archive.Execute("update sap_document set checked_by = null where doc_id = @p0", _docId.Value);
            if (File.Exists(CheckOutPath(elem)))
                File.Delete(CheckOutPath(elem));
        }

        public bool Lock()
        {
            return _docId.HasValue && Archive.Execute("update sap_document set locked_by = @p1 where doc_id = @p0 and (locked_by is null or locked_by = @p1)",
                _docId.Value, Archive.CurrentUserFullName) == 1;
        }

        /// <summary>Locks the document; returns empty on success, else the user who holds the lock.</summary>
        public string TryLock()
        {
            return Lock() ? string.Empty : Archive.Text(Archive.Scalar("select locked_by from sap_document where doc_id = @p0", _docId ?? -1));
        }

        public void Unlock()
        {
            if (_docId.HasValue)
                Archive.Execute("update sap_document set locked_by = null where doc_id = @p0 and locked_by = @p1", _docId.Value, Archive.CurrentUserFullName);
        }

        public bool CheckAccess(string rights)
        {
            return Acl.Grants(ACL, rights);
        }

        /// <summary>The hex UID of the document this one is a sub-document of (its own when none).</summary>
        public string CheckRootUID()
        {
            return CheckRootUID(0);
        }

        public string CheckRootUID(int elem)
        {
            long? root = RootId();
            return root == _docId ? HexUID : Archive.Text(Archive.Scalar("select hex_uid from sap_document where doc_id = @p0", root.Value));
        }

        // --- cursor rows ---

        /// <summary>The document of a row of an archive table (index values only when no document is stored for it).</summary>
        internal static Document FromRow(string table, Dictionary<string, object> row)
        {
            var document = new Document { _dbname = table };
            object docId = row.ContainsKey("sysrowid") ? Archive.Scalar("select doc_id from sap_document where upper(ddc) = upper(@p0) and sysrowid = @p1", table, row["sysrowid"]) : null;
            if (docId != null)
                document.Load(docId.ToString());
            document.ReadIndex(row);
            return document;
        }

        private void ReadIndex(Dictionary<string, object> row)
        {
            foreach (var column in row)
                if (!string.Equals(column.Key, "xhdoc", StringComparison.OrdinalIgnoreCase))
                    _index[column.Key] = Archive.Text(column.Value);
            if (row.ContainsKey("sysrowid"))
                _sysRowId = Convert.ToInt64(row["sysrowid"]);
        }

        private bool StoreNew()
        {
            if (_dbname.Length == 0)
                return Fail(1, "The document has no archive table.");
            Archive.RequireLogin();
            HexUID = Archive.NewHexUid();
            var fields = _index.Keys.Where(k => Columns(_dbname).ContainsKey(k) && !k.StartsWith("sys", StringComparison.OrdinalIgnoreCase)).ToList();
            string columns = string.Concat(fields.Select(f => ", " + f.ToLowerInvariant()));
            string values = string.Concat(fields.Select((f, i) => ", @p" + (i + 2)));
            var args = new List<object> { HexUID, Archive.CurrentUserName };
            args.AddRange(fields.Select(f => (object)_index[f]));
            _sysRowId = Convert.ToInt64(Archive.Scalar("insert into " + _dbname + " (xhdoc, sysmodifyuser" + columns + ") values (@p0, @p1" + values + ") returning sysrowid", args.ToArray()));
            // The table fills fields of its own (such as UNIQUE_DOK_ID) on insert: read them back.
            ReadIndex(Archive.Query("select * from " + _dbname + " where sysrowid = @p0", _sysRowId.Value).First());
            _docId = Convert.ToInt64(Archive.Scalar("insert into sap_document (hex_uid, ddc, sysrowid, name, acl, doc_type, format_name, index_form, link_target) " +
                                                    "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) returning doc_id",
                HexUID, _dbname.ToUpperInvariant(), _sysRowId.Value, Name, ACL, _docType, FormatName, IndexForm, _linkTarget));
            WriteProperties();
            WriteRevision(1);
            Archive.Execute("update sap_document set revision = 1, revision_uid = @p1 where doc_id = @p0", _docId.Value, RevisionUID);
            return Succeed();
        }

        private void WriteIndex()
        {
            var fields = _index.Keys.Where(k => Columns(_dbname).ContainsKey(k) && !k.StartsWith("sys", StringComparison.OrdinalIgnoreCase)).ToList();
            var args = new List<object> { _sysRowId ?? -1, Archive.CurrentUserName };
            args.AddRange(fields.Select(f => (object)_index[f]));
            Archive.Execute("update " + _dbname + " set systimestamp = now(), sysmodifyuser = @p1" +
                            string.Concat(fields.Select((f, i) => ", " + f.ToLowerInvariant() + " = @p" + (i + 2))) + " where sysrowid = @p0", args.ToArray());
        }

        private void WriteProperties()
        {
            foreach (string name in _removedProperties)
                Archive.Execute("delete from sap_property where doc_id = @p0 and name = @p1", _docId.Value, name);
            foreach (var property in _properties.Where(p => p.Value.Persistent))
                Archive.Execute("insert into sap_property (doc_id, name, value) values (@p0, @p1, @p2) on conflict (doc_id, name) do update set value = excluded.value",
                    _docId.Value, property.Key, property.Value.Value);
        }

        /// <summary>Writes the elements as revision <paramref name="revision"/> and records it in xrevise.</summary>
        private void WriteRevision(int revision)
        {
            string previous = RevisionUID;
            _revision = revision;
            RevisionUID = Archive.NewHexUid();
            WriteElements(revision);
            Archive.Execute("insert into xrevise (docrowid, ddc, xdest, xsource, revision, revcomment, revuser) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                _sysRowId, _dbname.ToUpperInvariant(), RevisionUID, previous.Length > 0 ? previous : null, revision, GetProperty("svRevComment"), Archive.CurrentUserFullName);
        }

        private void WriteElements(int revision)
        {
            string folder = Path.Combine(Archive.Folder, "store", HexUID, revision.ToString(CultureInfo.InvariantCulture));
            Directory.CreateDirectory(folder);
            Archive.Execute("delete from sap_element where doc_id = @p0 and revision = @p1", _docId.Value, revision);
            for (int i = 0; i < _elements.Count; i++)
            {
                Element element = _elements[i];
                if (element.Path != null)
                {
                    string stored = Path.Combine(folder, (i + 1) + "_" + element.FileName);
                    if (!string.Equals(Path.GetFullPath(element.Path), Path.GetFullPath(stored), StringComparison.Ordinal))
                        File.Copy(element.Path, stored, true);
                    element.Path = stored;
                }
                Archive.Execute("insert into sap_element (doc_id, revision, pos, file_name, stored_path, sub_doc_id) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                    _docId.Value, revision, i + 1, element.FileName, element.Path, element.SubDocId);
            }
        }

        private long? RootId()
        {
            object parent = _docId.HasValue ? Archive.Scalar("select e.doc_id from sap_element e join sap_document d on d.doc_id = e.doc_id and d.revision = e.revision where e.sub_doc_id = @p0 limit 1", _docId.Value) : null;
            return parent == null ? _docId : Convert.ToInt64(parent);
        }

        private bool IsCheckedOutByMe()
        {
            return _docId.HasValue && CheckedBy(0) == Archive.CurrentUserFullName && Archive.CurrentUserFullName.Length > 0;
        }

        private string CheckOutPath(int elem)
        {
            Element element = _elements.ElementAtOrDefault(Math.Max(1, elem) - 1);
            return element == null ? string.Empty : Path.Combine(Archive.Folder, "checkout", HexUID, element.FileName);
        }

        private bool Succeed()
        {
            LastError = 0;
            LastErrorMsg = string.Empty;
            return true;
        }

        private bool Fail(int error, string message)
        {
            LastError = error;
            LastErrorMsg = message;
            return false;
        }

        private void Reset()
        {
            _docId = _sysRowId = _linkTarget = null;
            _dbname = HexUID = RevisionUID = Name = ACL = FormatName = IndexForm = string.Empty;
            _revision = 0;
            _docType = 3;
            _index.Clear();
            _properties.Clear();
            _removedProperties.Clear();
            _elements = new List<Element>();
        }

        private static Document Loaded(string uid)
        {
            var document = new Document();
            document.Load(uid);
            return document;
        }

        private static int TypeOfFile(string fileName)
        {
            return ImageExtensions.Contains(Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant()) ? 0 : 1;
        }

        private static readonly Dictionary<string, Dictionary<string, int>> ColumnCache = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The columns of an archive table with their lengths.</summary>
        private static Dictionary<string, int> Columns(string table)
        {
            lock (ColumnCache)
            {
                Dictionary<string, int> columns;
                if (!ColumnCache.TryGetValue(table, out columns))
                {
                    columns = Archive.Query("select column_name, coalesce(character_maximum_length, 0) as len from information_schema.columns " +
                                            "where table_schema = current_schema() and table_name = lower(@p0)", table)
                        .ToDictionary(r => Archive.Text(r["column_name"]), r => Convert.ToInt32(r["len"]), StringComparer.OrdinalIgnoreCase);
                    if (columns.Count > 0)
                        ColumnCache[table] = columns;
                }
                return columns;
            }
        }
    }
}
