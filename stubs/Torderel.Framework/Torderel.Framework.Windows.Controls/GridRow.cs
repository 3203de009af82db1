// Stand-in for Torderel.Framework (WinForms "Extended" controls): a row of an ExtendedGrid.
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridRow
    {
        private readonly DataGridViewRow _row;

        public GridRow(DataGridViewRow row)
        {
            _row = row;
        }

        public int Index { get { return _row.Index; } }

        public object GetCellValue(GridColumn column)
        {
            return column == null ? null : _row.Cells[column.Column.Index].Value;
        }
    }
}
