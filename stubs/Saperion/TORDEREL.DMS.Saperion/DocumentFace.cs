// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): hands on to a
// Saperion.Document. The archive client's windows are plain here: editing checks the first element
// out and opens it with the program the desktop associates with it, printing hands the element to
// the print spooler, the structure view lists the elements and index values.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TORDEREL.DMS.Saperion
{
    internal class DocumentFace : IDocument
    {
        private readonly global::Saperion.Document _document;

        public DocumentFace(global::Saperion.Document document)
        {
            _document = document;
        }

        public string UID { get { return _document.UID; } }
        public string HexUID { get { return _document.HexUID; } }
        public string Dbname { get { return _document.Dbname; } set { _document.Dbname = value; } }
        public int DocType { get { return _document.DocType; } }
        public int NumElems { get { return _document.NumElems; } }
        public string FileName { get { return _document.FileName; } }
        public void Load() { _document.Load(); }
        public void Load(string uid) { _document.Load(uid); }

        public IDocument SubDocument(int elem)
        {
            var sub = _document.SubDocument(elem);
            return sub == null ? null : new DocumentFace(sub);
        }

        public void SaveAs(int elem, string destinationFilename, int pageSelect, bool notes) { _document.SaveAs(elem, destinationFilename, pageSelect, notes); }
        public string GetProperty(string fieldName) { return _document.GetProperty(fieldName); }
        public void SetProperty(string fieldName, string content) { _document.SetProperty(fieldName, content); }
        public void AddProperty(string name, bool persistent, object initialValue) { _document.AddProperty(name, persistent, initialValue); }
        public void InsertFile(string fileName) { _document.InsertFile(fileName); }
        public void DeletePages(int from, int to) { _document.DeletePages(from, to); }
        public bool SaveChanges(bool saveIndex) { return _document.SaveChanges(saveIndex); }
        public bool TryIndex(string mask, bool userEdit) { return _document.TryIndex(mask, userEdit); }
        public bool EditIndex(string mask) { return _document.EditIndex(mask); }
        public bool Lock() { return _document.Lock(); }
        public void Unlock() { _document.Unlock(); }
        public bool CheckOut(int elem) { return _document.CheckOut(elem); }
        public void Discard(int elem) { _document.Discard(elem); }
        public string CheckedBy() { return _document.CheckedBy(0); }
        public bool CheckAccess(string rights) { return _document.CheckAccess(rights); }
        public string CheckRootUID(int elem) { return _document.CheckRootUID(elem); }

        private string SaveElement(int elem)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Saperion", _document.HexUID);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, _document.SubDocument(elem).FileName);
            _document.SaveAs(elem, file, 1, false);
            return file;
        }

        public void EditImage()
        {
            if (_document.NumElems > 0)
                Process.Start(SaveElement(1));
        }

        public void PrintImage(int elem, string options)
        {
            using (var process = Process.Start(new ProcessStartInfo("lp", "\"" + SaveElement(Math.Max(1, elem)) + "\"") { UseShellExecute = false }))
                process.WaitForExit();
        }

        public void View(int elem, bool modal, bool maximized)
        {
            var lines = Enumerable.Range(1, _document.NumElems).Select(i => i + ": " + _document.SubDocument(i).FileName).ToList();
            lines.Insert(0, _document.Dbname + " " + _document.HexUID + " (" + _document.GetProperty("BETREFF") + ")");
            using (var form = new Form { Text = "Struktur", Width = 480, Height = 320, WindowState = maximized ? FormWindowState.Maximized : FormWindowState.Normal })
            {
                form.Controls.Add(new ListBox { Dock = DockStyle.Fill, DataSource = lines });
                if (modal)
                    form.ShowDialog();
                else
                    form.Show();
            }
        }
    }
}
