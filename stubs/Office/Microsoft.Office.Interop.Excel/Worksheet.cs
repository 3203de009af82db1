// Stand-in for Microsoft Excel (interop): one worksheet with its cells and hyperlinks.
namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
            Hyperlinks = new Hyperlinks(this);
            Cells = new Cells(this);
        }

        internal Workbook Workbook { get; }
        public string Name { get; }
        public Hyperlinks Hyperlinks { get; }
        public Cells Cells { get; }
    }
}
