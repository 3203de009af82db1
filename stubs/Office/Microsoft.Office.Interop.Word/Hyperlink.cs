// Stand-in for Microsoft Word (interop): one hyperlink: address, text to display and screen tip.
namespace Microsoft.Office.Interop.Word
{
    public class Hyperlink
    {
        private readonly Document _document;
        private readonly string[] _link;

        internal Hyperlink(Document document, string[] link)
        {
            _document = document;
            _link = link;
        }

        public string Address { get { return _link[0]; } set { _link[0] = value; _document.Saved = false; } }
        public string TextToDisplay { get { return _link[1]; } set { _link[1] = value; _document.Saved = false; } }
        public string ScreenTip { get { return _link[2]; } set { _link[2] = value; _document.Saved = false; } }
    }
}
