// Stand-in for Microsoft Word (interop): one document, a real file on disk; what Word keeps inside the file (properties, variables,
// hyperlinks) lives in a DocumentStore side file. A document added from a template has no path
// until it is saved.
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        private string _fullName;
        private string _name;

        internal Document(Application application, string fullName, bool readOnly)
        {
            Application = application;
            _fullName = fullName;
            ReadOnly = readOnly;
            Store = new DocumentStore(fullName);
            Saved = fullName != null;
            Selection = new Selection(this);
            Hyperlinks = new Hyperlinks(this);
            Variables = new Variables(this);
        }

        internal DocumentStore Store { get; }
        internal Selection Selection { get; }

        public Application Application { get; }
        public string FullName { get { return _fullName ?? _name; } }
        public string Name { get { return _fullName != null ? System.IO.Path.GetFileName(_fullName) : _name; } }
        public string Path { get { return _fullName != null ? System.IO.Path.GetDirectoryName(_fullName) : string.Empty; } }
        public bool Saved { get; set; }
        public bool ReadOnly { get; }
        /// <summary>
        /// Decided only by the name ending in m; Word looks at whether a VBA project is attached.
        /// </summary>
        public bool HasVBProject { get { return FullName.EndsWith("m", StringComparison.OrdinalIgnoreCase); } }
        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;
        public Hyperlinks Hyperlinks { get; }
        public Variables Variables { get; }
        public DocumentProperties CustomDocumentProperties { get { return Store.CustomProperties; } }
        public DocumentProperties BuiltInDocumentProperties { get { return Store.BuiltInProperties; } }
        public Fields Fields { get { return new Fields(); } }
        public StoryRanges StoryRanges { get { return new StoryRanges(this); } }
        public FormFields FormFields { get { return new FormFields(); } }
        public Bookmarks Bookmarks { get { return new Bookmarks(); } }
        public string Text { get { return System.Text.Encoding.UTF8.GetString(Store.Content); } }

        public void Save()
        {
            if (_fullName == null)
            {
                // Word shows its Save As dialog for a document that was never saved; this stub
                // throws instead.
                throw new InvalidOperationException("Word: the document has no file name yet, use SaveAs");
            }
            if (Application.RaiseDocumentBeforeSave(this, false)) { return; }
            Store.Save(_fullName);
            Saved = true;
        }

        /// <summary>
        /// Every argument but FileName is ignored, so no format conversion happens, unlike Word.
        /// </summary>
        public void SaveAs(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null, object AddToRecentFiles = null,
            object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null, object SaveNativePictureFormat = null,
            object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null, object InsertLineBreaks = null, object AllowSubstitutions = null,
            object LineEnding = null, object AddBiDiMarks = null)
        {
            string target = DocumentStore.FullName((string)FileName);
            if (Application.RaiseDocumentBeforeSave(this, false)) { return; }
            Store.Save(target);
            _fullName = target;
            Saved = true;
        }

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            if (Application.RaiseDocumentBeforeClose(this)) { return; }
            if (SaveChanges is WdSaveOptions option && option == WdSaveOptions.wdSaveChanges && !Saved && _fullName != null)
            {
                Save();
            }
            Application.Documents.Remove(this);
        }

        public void Activate() { Application.Documents.Active = this; }

        public void Protect(WdProtectionType Type, object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
        {
            ProtectionType = Type;
        }

        /// <summary>
        /// Any password is accepted here; Word refuses to unprotect with a wrong one.
        /// </summary>
        public void Unprotect(object Password = null) { ProtectionType = WdProtectionType.wdNoProtection; }

        public void UndoClear() { }

        internal void SetName(string name) { _name = name; }

        internal void Append(string text)
        {
            Store.Content = Store.Content.Concat(System.Text.Encoding.UTF8.GetBytes(text)).ToArray();
            Saved = false;
        }
    }
}
