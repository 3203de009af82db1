// Stand-in for Torderel.Framework (WinForms "Extended" controls): a row of an ExtendedGrid.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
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

        public bool IsFilteredOut { get { return !_row.Visible; } }

        /// <summary>
        /// The list object the row shows.
        /// </summary>
        public object BindedObject { get { return _row.DataBoundItem; } }

        public IList<GridCell> GridCells
        {
            get { return _row.Cells.Cast<DataGridViewCell>().Select(c => new GridCell(c)).ToList(); }
        }

        public bool Selected { get { return _row.Selected; } set { _row.Selected = value; } }

        public bool Bold
        {
            get { return _row.DefaultCellStyle.Font != null && _row.DefaultCellStyle.Font.Bold; }
            set
            {
                var font = _row.DataGridView != null ? _row.DataGridView.Font : Control.DefaultFont;
                _row.DefaultCellStyle.Font = value ? new Font(font, FontStyle.Bold) : null;
            }
        }

        /// <summary>
        /// Makes the row the grid's current row.
        /// </summary>
        public void Activate()
        {
            var grid = _row.DataGridView;
            if (grid != null && _row.Index >= 0 && grid.Columns.Count > 0)
            {
                var cell = _row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell != null)
                    grid.CurrentCell = cell;
            }
        }

        /// <summary>
        /// Moves the row to the place the grid's sort order gives it.
        /// </summary>
        public void RefreshSortPosition()
        {
            var grid = _row.DataGridView;
            if (grid != null && grid.SortedColumn != null)
                grid.Sort(grid.SortedColumn, grid.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        public object GetCellValue(GridColumn column)
        {
            return column == null ? null : _row.Cells[column.Column.Index].Value;
        }
    }
}
