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

        /// <summary>
        /// A bound cell reads the property of its own row's item: Mono takes the property of the
        /// list's first item for every row, which fails on lists of different classes behind one
        /// interface.
        /// </summary>
        public object Value
        {
            get
            {
                var item = _cell.RowIndex < 0 ? null : _cell.OwningRow.DataBoundItem;
                var member = _cell.OwningColumn == null ? null : _cell.OwningColumn.DataPropertyName;
                if (item == null || string.IsNullOrEmpty(member))
                    return _cell.Value;
                return ExtendedGridComboBox.PropertyValue(item, member);
            }
        }

        public string Text { get { return _cell.RowIndex >= 0 && _cell.OwningRow.DataBoundItem != null ? Convert.ToString(Value) : Convert.ToString(_cell.FormattedValue ?? _cell.Value); } }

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
