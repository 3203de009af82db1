// Stand-in for Microsoft Word (interop): the fields of a range; a plain-file document holds no field codes.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Fields : IEnumerable
    {
        private readonly List<Field> _fields = new List<Field>();

        public int Count { get { return _fields.Count; } }

        public IEnumerator GetEnumerator() { return _fields.GetEnumerator(); }
    }
}
