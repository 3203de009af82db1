// Stand-in for Microsoft Word (interop): the open documents; Open reads a real file, Add starts a new document from a template file.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Documents : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Document> _documents = new List<Document>();

        internal Documents(Application application) { _application = application; }

        public int Count { get { return _documents.Count; } }
        internal Document Active { get; set; }

        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null)
        {
            string fullName = Microsoft.Office.Core.DocumentStore.FullName((string)FileName);
            Document document = _documents.FirstOrDefault(d => string.Equals(d.FullName, fullName, System.StringComparison.OrdinalIgnoreCase));
            if (document == null)
            {
                if (!File.Exists(fullName)) { throw new FileNotFoundException("Word cannot find the file", fullName); }
                document = new Document(_application, fullName, ReadOnly is bool b && b);
                _documents.Add(document);
                Active = document;
                _application.RaiseDocumentOpen(document);
            }
            Active = document;
            return document;
        }

        /// <summary>
        /// NewTemplate, DocumentType and Visible are ignored; a missing template gives an empty
        /// document, where Word raises an error.
        /// </summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            var document = new Document(_application, null, false);
            if (Template is string template && File.Exists(template))
            {
                document.Store.Content = File.ReadAllBytes(template);
            }
            // Word keeps counting new documents up in a session; here the number follows the open
            // count.
            document.SetName("Document" + (_documents.Count + 1));
            _documents.Add(document);
            Active = document;
            return document;
        }

        public IEnumerator GetEnumerator() { return _documents.ToList().GetEnumerator(); }

        internal Document[] ToArray() { return _documents.ToArray(); }

        internal void Remove(Document document)
        {
            _documents.Remove(document);
            if (Active == document) { Active = _documents.LastOrDefault(); }
        }
    }
}
