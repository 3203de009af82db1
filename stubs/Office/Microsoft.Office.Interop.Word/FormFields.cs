// Stand-in for Microsoft Word (interop): the form fields of a document; a plain-file document has none.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class FormFields : IEnumerable
    {
        private readonly List<FormField> _fields = new List<FormField>();

        public int Count { get { return _fields.Count; } }

        public IEnumerator GetEnumerator() { return _fields.GetEnumerator(); }
    }
}
