// Stand-in for Microsoft Word (interop): the document variables, kept in the document's side file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Variables : IEnumerable
    {
        private readonly Document _document;

        internal Variables(Document document) { _document = document; }

        public int Count { get { return _document.Store.Variables.Count; } }

        /// <summary>
        /// A name already present is added again here; Word raises an error instead.
        /// </summary>
        public Variable Add(string Name, object Value = null)
        {
            _document.Store.Variables.Add(new KeyValuePair<string, string>(Name, (string)Value));
            _document.Saved = false;
            return new Variable(Name, (string)Value);
        }

        public IEnumerator GetEnumerator()
        {
            return _document.Store.Variables.Select(v => new Variable(v.Key, v.Value)).ToList().GetEnumerator();
        }
    }
}
