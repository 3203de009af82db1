// Stand-in for Microsoft Excel (interop): the cells of a worksheet, addressed by row and column.
namespace Microsoft.Office.Interop.Excel
{
    public class Cells
    {
        private readonly Worksheet _sheet;

        internal Cells(Worksheet sheet) { _sheet = sheet; }

        public Range this[int row, int column] { get { return new Range(_sheet, row, column); } }
    }
}
