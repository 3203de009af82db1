// Stand-in for Microsoft Excel (interop): one hyperlink.
namespace Microsoft.Office.Interop.Excel
{
    public class Hyperlink
    {
        private readonly Workbook _workbook;
        private readonly string[] _link;

        internal Hyperlink(Workbook workbook, string[] link)
        {
            _workbook = workbook;
            _link = link;
        }

        public string Address { get { return _link[0]; } set { _link[0] = value; _workbook.Saved = false; } }
        public string TextToDisplay { get { return _link[1]; } set { _link[1] = value; _workbook.Saved = false; } }
        public string ScreenTip { get { return _link[2]; } set { _link[2] = value; _workbook.Saved = false; } }
    }
}
