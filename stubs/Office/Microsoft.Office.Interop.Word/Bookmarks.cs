// Stand-in for Microsoft Word (interop): the bookmarks of a document; a plain-file document has none.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Bookmarks : IEnumerable
    {
        private readonly List<Bookmark> _bookmarks = new List<Bookmark>();

        public int Count { get { return _bookmarks.Count; } }

        public IEnumerator GetEnumerator() { return _bookmarks.GetEnumerator(); }
    }
}
