// Stand-in for Microsoft Outlook (interop): the marked items of an explorer, 1-based.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public class Selection : IEnumerable
    {
        private readonly List<object> _items = new List<object>();

        public int Count { get { return _items.Count; } }
        public object this[object Index] { get { return _items[(int)Index - 1]; } }

        public IEnumerator GetEnumerator() { return _items.ToArray().GetEnumerator(); }

        /// <summary>Marks an item (the host's part when the user selects a mail).</summary>
        public void Add(object item) { _items.Add(item); }
    }
}
