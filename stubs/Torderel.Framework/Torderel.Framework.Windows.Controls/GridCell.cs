// Stand-in for Torderel.Framework (WinForms "Extended" controls): a cell of an ExtendedGrid.
using System;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridCell
    {
        private readonly DataGridViewCell _cell;

        public GridCell(DataGridViewCell cell)
        {
            _cell = cell;
        }

        public object Value { get { return _cell.Value; } }

        public string Text { get { return Convert.ToString(_cell.FormattedValue ?? _cell.Value); } }

        public GridColumn Column { get { return new GridColumn(_cell.OwningColumn); } }

        public string ColumnKey { get { return _cell.OwningColumn.Name; } }

        public GridRow GridRow { get { return new GridRow(_cell.OwningRow); } }

        /// <summary>
        /// A disabled or read-only cell cannot be edited.
        /// </summary>
        public Activation Activation
        {
            get { return _cell.ReadOnly ? Activation.NoEdit : Activation.AllowEdit; }
            set { _cell.ReadOnly = value != Activation.AllowEdit; }
        }
    }
}
