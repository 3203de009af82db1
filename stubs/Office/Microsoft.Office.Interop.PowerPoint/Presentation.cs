// Stand-in for Microsoft PowerPoint (interop): one presentation, a real file on disk; its properties live in a DocumentStore side file.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Presentation
    {
        private string _fullName;

        internal Presentation(Application application, string fullName, MsoTriState readOnly)
        {
            Application = application;
            _fullName = fullName;
            ReadOnly = readOnly;
            Store = new DocumentStore(fullName);
        }

        internal DocumentStore Store { get; }

        public Application Application { get; }
        public string FullName { get { return _fullName; } }
        public string Name { get { return System.IO.Path.GetFileName(_fullName); } }
        public string Path { get { return System.IO.Path.GetDirectoryName(_fullName); } }
        public MsoTriState Saved { get; set; } = MsoTriState.msoTrue;
        public MsoTriState ReadOnly { get; }
        /// <summary>
        /// Decided only by the name ending in m; PowerPoint looks at whether a VBA project is
        /// present.
        /// </summary>
        public bool HasVBProject { get { return _fullName.EndsWith("m", StringComparison.OrdinalIgnoreCase); } }
        public DocumentProperties CustomDocumentProperties { get { return Store.CustomProperties; } }
        public DocumentProperties BuiltInDocumentProperties { get { return Store.BuiltInProperties; } }

        public void Save()
        {
            if (Application.RaisePresentationBeforeSave(this)) { return; }
            Store.Save(_fullName);
            Saved = MsoTriState.msoTrue;
        }

        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored here; PowerPoint converts to the asked
        /// format.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            string target = DocumentStore.FullName(FileName);
            if (Application.RaisePresentationBeforeSave(this)) { return; }
            Store.Save(target);
            _fullName = target;
            Saved = MsoTriState.msoTrue;
        }

        public void Close()
        {
            Application.RaisePresentationClose(this);
            Application.Presentations.Remove(this);
        }
    }
}
