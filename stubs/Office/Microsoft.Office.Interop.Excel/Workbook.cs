// Stand-in for Microsoft Excel (interop): one workbook, a real file on disk with one worksheet; its properties and hyperlinks live in
// a DocumentStore side file.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook : _Workbook
    {
        private string _fullName;
        private string _name;

        internal Workbook(Application application, string fullName)
        {
            Application = application;
            _fullName = fullName;
            Store = new DocumentStore(fullName);
            Saved = fullName != null;
            ActiveSheet = new Worksheet(this, "Sheet1");
            Worksheets = new List<Worksheet> { ActiveSheet };
            Names = new Names();
        }

        internal DocumentStore Store { get; }

        public Application Application { get; }
        public string FullName { get { return _fullName ?? _name; } }
        public string Name { get { return _fullName != null ? System.IO.Path.GetFileName(_fullName) : _name; } }
        public string Path { get { return _fullName != null ? System.IO.Path.GetDirectoryName(_fullName) : string.Empty; } }
        public bool Saved { get; set; }
        public bool ReadOnly { get { return false; } }
        public bool IsInplace { get { return false; } }
        public bool HasVBProject { get { return FullName.EndsWith("m", StringComparison.OrdinalIgnoreCase); } }
        public XlFileFormat FileFormat
        {
            get { return FullName.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) ? XlFileFormat.xlCSV : XlFileFormat.xlOpenXMLWorkbook; }
        }
        public Worksheet ActiveSheet { get; }
        public IEnumerable<Worksheet> Worksheets { get; }
        public Names Names { get; }
        public DocumentProperties CustomDocumentProperties { get { return Store.CustomProperties; } }
        public DocumentProperties BuiltinDocumentProperties { get { return Store.BuiltInProperties; } }

        public void Save()
        {
            if (Application.RaiseWorkbookBeforeSave(this, false)) { return; }
            Store.Save(_fullName);
            Saved = true;
        }

        /// <summary>
        /// FileFormat and the other options are ignored, so the store is written unchanged under
        /// the new name, while Excel converts to the given format.
        /// </summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string target = DocumentStore.FullName((string)Filename);
            if (Application.RaiseWorkbookBeforeSave(this, false)) { return; }
            Store.Save(target);
            _fullName = target;
            Saved = true;
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (Application.RaiseWorkbookBeforeClose(this)) { return; }
            // When SaveChanges is omitted, changes are dropped here; Excel asks the user instead.
            if (SaveChanges is bool save && save && !Saved && _fullName != null) { Save(); }
            Application.Workbooks.Remove(this);
        }

        internal void SetName(string name) { _name = name; }
    }
}
