// Stand-in for Microsoft Excel (interop): the defined names of a workbook; a plain-file workbook defines none.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Names
    {
        private readonly Dictionary<string, Name> _names = new Dictionary<string, Name>(System.StringComparer.OrdinalIgnoreCase);

        public int Count { get { return _names.Count; } }

        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            Name name;
            if (Index is string key && _names.TryGetValue(key, out name)) { return name; }
            throw new System.Runtime.InteropServices.COMException("No defined name " + Index);
        }
    }
}
