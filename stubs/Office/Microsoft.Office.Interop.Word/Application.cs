// Stand-in for Microsoft Word (interop): the Word application with its open documents and the events the add-in subscribes to.
using System;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
            Caption = Name;
        }

        public string Name { get { return "Microsoft Word"; } }
        /// <summary>
        /// Fixed at 16.0 here; Word reports its installed version.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public string Caption { get; set; }
        /// <summary>Word answers the default save format as a name such as "Docx".</summary>
        public string DefaultSaveFormat { get; set; } = "Docx";
        public Documents Documents { get; }
        /// <summary>
        /// With no document open this gives null, while Word raises an error.
        /// </summary>
        public Document ActiveDocument { get { return Documents.Count > 0 ? Documents.Active : null; } }
        public Selection Selection { get { return ActiveDocument?.Selection; } }
        public bool Quitted { get; private set; }

        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        /// <summary>
        /// Without SaveChanges, changed documents close unsaved here; Word would prompt.
        /// </summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            foreach (Document document in Documents.ToArray())
            {
                document.Close(SaveChanges);
            }
            Quitted = true;
        }

        internal void RaiseDocumentOpen(Document document) { DocumentOpen?.Invoke(document); }

        internal bool RaiseDocumentBeforeClose(Document document)
        {
            bool cancel = false;
            DocumentBeforeClose?.Invoke(document, ref cancel);
            return cancel;
        }

        internal bool RaiseDocumentBeforeSave(Document document, bool saveAsUi)
        {
            bool cancel = false;
            DocumentBeforeSave?.Invoke(document, ref saveAsUi, ref cancel);
            return cancel;
        }
    }
}
