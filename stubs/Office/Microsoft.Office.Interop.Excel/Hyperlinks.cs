// Stand-in for Microsoft Excel (interop): a worksheet's hyperlinks, kept in the workbook's side file (address, text, tip, sheet).
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Hyperlinks : IEnumerable
    {
        private readonly Worksheet _sheet;

        internal Hyperlinks(Worksheet sheet) { _sheet = sheet; }

        public int Count { get { return _sheet.Workbook.Store.Links.Count(l => l.Length > 3 && l[3] == _sheet.Name); } }

        /// <summary>
        /// Anchor and SubAddress are ignored, so no cell carries the link; in Excel the link is
        /// placed on the Anchor range or shape.
        /// </summary>
        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            var link = new[] { Address, (string)TextToDisplay ?? Address, (string)ScreenTip ?? string.Empty, _sheet.Name };
            _sheet.Workbook.Store.Links.Add(link);
            _sheet.Workbook.Saved = false;
            return new Hyperlink(_sheet.Workbook, link);
        }

        public IEnumerator GetEnumerator()
        {
            return _sheet.Workbook.Store.Links.Where(l => l.Length > 3 && l[3] == _sheet.Name).ToList()
                .Select(l => new Hyperlink(_sheet.Workbook, l)).GetEnumerator();
        }
    }
}
