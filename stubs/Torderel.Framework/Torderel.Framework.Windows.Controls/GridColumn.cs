// Stand-in for Torderel.Framework (WinForms "Extended" controls): a column of an ExtendedGrid.
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridColumn
    {
        private sealed class Extras
        {
            public AbstractGridCellTextComparer TextComparer;
            public IComparer SortComparer;
            public GridColumnStyle Style;
            public Activation CellActivation;
        }

        private static readonly ConditionalWeakTable<DataGridViewColumn, Extras> ExtrasOf = new ConditionalWeakTable<DataGridViewColumn, Extras>();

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

        /// <summary>
        /// Setting it moves the column to that place and the others up or down, as the real grid does.
        /// Mono's DataGridView keeps the others' indexes and breaks the tie by the order the columns were
        /// added, so here each column, in the new order, is set behind all the others in turn.
        /// </summary>
        public int DisplayIndex
        {
            get { return _column.DisplayIndex; }
            set
            {
                var grid = _column.DataGridView;
                if (grid == null)
                {
                    _column.DisplayIndex = value;
                    return;
                }
                var order = grid.Columns.Cast<DataGridViewColumn>().Where(c => c != _column).OrderBy(c => c.DisplayIndex).ToList();
                order.Insert(System.Math.Min(value, order.Count), _column);
                foreach (var column in order)
                    column.DisplayIndex = grid.Columns.Count;
            }
        }

        /// <summary>
        /// Kept on the column, so every GridColumn of the same column sees it.
        /// </summary>
        public bool ExcludeFromSettingsDialog
        {
            get { return Equals(_column.Tag, true); }
            set { _column.Tag = value; }
        }

        public string Format
        {
            get { return _column.DefaultCellStyle.Format; }
            set { _column.DefaultCellStyle.Format = value; }
        }

        /// <summary>
        /// The search matcher of the column; kept per column like every setting below.
        /// </summary>
        public AbstractGridCellTextComparer GridCellTextComparer
        {
            get { return ExtrasOf.GetOrCreateValue(_column).TextComparer; }
            set { ExtrasOf.GetOrCreateValue(_column).TextComparer = value; }
        }

        public IComparer SortComparer
        {
            get { return ExtrasOf.GetOrCreateValue(_column).SortComparer; }
            set { ExtrasOf.GetOrCreateValue(_column).SortComparer = value; }
        }

        public GridColumnStyle ColumnStyle
        {
            get { return ExtrasOf.GetOrCreateValue(_column).Style; }
            set
            {
                ExtrasOf.GetOrCreateValue(_column).Style = value;
                if (value == GridColumnStyle.Date && string.IsNullOrEmpty(Format))
                    Format = "dd.MM.yyyy";
                else if (value == GridColumnStyle.Currency && string.IsNullOrEmpty(Format))
                    Format = "N2";
            }
        }

        public Activation CellActivation
        {
            get { return ExtrasOf.GetOrCreateValue(_column).CellActivation; }
            set
            {
                ExtrasOf.GetOrCreateValue(_column).CellActivation = value;
                _column.ReadOnly = value != Activation.AllowEdit;
            }
        }
    }
}
