// Stand-in for Torderel.Framework (WinForms "Extended" controls): a column of an ExtendedGrid.
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridColumn
    {
        private readonly DataGridViewColumn _column;

        public GridColumn(DataGridViewColumn column)
        {
            _column = column;
        }

        internal DataGridViewColumn Column { get { return _column; } }
        public string Key { get { return _column.Name; } }
        public string Caption { get { return _column.HeaderText; } set { _column.HeaderText = value; } }
        public bool Visible { get { return _column.Visible; } set { _column.Visible = value; } }
        public int Width { get { return _column.Width; } set { _column.Width = value; } }
        public int DisplayIndex { get { return _column.DisplayIndex; } set { _column.DisplayIndex = value; } }

        /// <summary>
        /// Kept on the column, so every GridColumn of the same column sees it.
        /// </summary>
        public bool ExcludeFromSettingsDialog
        {
            get { return Equals(_column.Tag, true); }
            set { _column.Tag = value; }
        }
    }
}
