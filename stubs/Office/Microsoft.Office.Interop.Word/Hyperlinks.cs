// Stand-in for Microsoft Word (interop): a document's hyperlinks, kept in the document's side file.
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Hyperlinks : IEnumerable
    {
        private readonly Document _document;

        internal Hyperlinks(Document document) { _document = document; }

        public int Count { get { return _document.Store.Links.Count; } }

        /// <summary>
        /// Anchor is ignored: the text goes to the document's end, where Word links the anchor
        /// range.
        /// </summary>
        public Hyperlink Add(object Anchor, object Address = null, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null, object Target = null)
        {
            var link = new[] { (string)Address ?? string.Empty, (string)TextToDisplay ?? (string)Address ?? string.Empty, (string)ScreenTip ?? string.Empty };
            _document.Store.Links.Add(link);
            _document.Append((string)TextToDisplay ?? (string)Address);
            return new Hyperlink(_document, link);
        }

        public IEnumerator GetEnumerator()
        {
            return _document.Store.Links.ToList().Select(l => new Hyperlink(_document, l)).GetEnumerator();
        }
    }
}
