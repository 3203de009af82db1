// Stand-in for Microsoft Excel (interop): one cell.
namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal Range(Worksheet sheet, int row, int column)
        {
            Worksheet = sheet;
            Row = row;
            Column = column;
        }

        internal Worksheet Worksheet { get; }
        public int Row { get; }
        public int Column { get; }
        public int Count { get { return 1; } }
        public object Text { get; set; } = string.Empty;
        public Range this[int index] { get { return this; } }
        public Range Next { get { return new Range(Worksheet, Row, Column + 1); } }

        /// <summary>
        /// FindNext always returns null in this stub, while Excel's returns the next match.
        /// </summary>
        public Range FindNext(object After = null) { return null; }
        public object Activate() { return true; }
    }
}
