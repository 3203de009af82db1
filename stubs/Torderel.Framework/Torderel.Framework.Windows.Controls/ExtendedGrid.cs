// Stand-in for Torderel.Framework (WinForms "Extended" controls): the data grid, a DataGridView
// that selects whole rows, titles its columns with the captions of a bound DataTable, hands out
// its columns and selection as GridColumn/GridRow and raises the grid events of the real control.
// Layout, printing and search settings are kept as plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedGrid : DataGridView
    {
        private Point _mouseDown = Point.Empty;

        public ExtendedGrid()
        {
            base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            RowHeadersVisible = false;
        }

        public object ActiveCell { get; set; }
        public object ActiveRow { get; set; }
        public AlphaNumericComparisonMode AlphaNumericComparisonMode { get; set; }
        public string BodyContextMenuKey { get; set; }
        public CalcFrequency CalcFrequency { get; set; }
        public object CommandBarHost { get; set; }
        public string DefaultSettingsContextKey { get; set; }
        public object GotoSearchStrategy { get; set; }
        public bool GridSettingsChanged { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public string GroupByRowContextMenuKey { get; set; }
        public string HeaderContextMenuKey { get; set; }
        public string InputDataPrompt { get; set; }
        public string Key { get; set; }
        public string NoDataPrompt { get; set; }
        public WorkItem OwnerWorkItem { get; set; }
        public bool PrintTorderelIcon { get; set; }
        public bool PrintFooter { get; set; }
        public bool PrintHeader { get; set; }
        public bool PrintOrientationLandscape { get; set; }
        public bool ResetColumnCaption { get; set; }
        public object SelectedValue { get; set; }
        public object SimpleSearchProvider { get; set; }
        public bool UseCalcManager { get; set; }
        public bool UseDefaultColors { get; set; }
        public string ValueMember { get; set; }
        public MenuStyle MenuStyle { get; set; }

        public new event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<DoubleClickEventArgs> DoubleClickSelectedRow;
        public event CancelEventHandler SelectionDrag;
        public event EventHandler<GridColumnHeaderEventArgs> GridColumnHeaderClicked;
        public event MouseEventHandler GridMouseUp;

        /// <summary>
        /// The columns of a band; this grid has the one band 0.
        /// </summary>
        public IList<GridColumn> GetColumns(int band)
        {
            return Columns.Cast<DataGridViewColumn>().Select(c => new GridColumn(c)).ToList();
        }

        public GridColumn GetColumn(int band, string key)
        {
            DataGridViewColumn column = Columns[key];
            return column == null ? null : new GridColumn(column);
        }

        public GridSelection Selection
        {
            get { return new GridSelection(SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => new GridRow(r)).ToList()) { SelectionMode = SelectionMode }; }
        }

        public bool ShowNoDataPrompt { get; set; }
        public bool SingleBand { get; set; } = true;
        public int BandsCount { get { return 1; } }
        public DataSourceChangedOptions DataSourceChangedOption { get; set; }
        public bool DeferredCalculationsEnabled { get; set; }
        public object DefaultSettings { get; set; }
        public object UniversalLayoutGridSettings { get; set; }
        public object UniversalLayoutGridSettingsContext { get; set; }
        public bool AllowGroupBy { get; set; }
        public bool AutoScroll { get; set; }

        public event EventHandler<CellEventArgs> AfterCellActivate;

        /// <summary>
        /// One row or several at once.
        /// </summary>
        public new GridSelectionMode SelectionMode
        {
            get { return MultiSelect ? GridSelectionMode.SelectMultipleRows : GridSelectionMode.SelectSingleRow; }
            set { MultiSelect = value == GridSelectionMode.SelectMultipleRows; }
        }

        public void ScrollGridRowIntoView(GridRow row)
        {
            if (row != null && row.Index >= 0 && row.Index < Rows.Count && Rows[row.Index].Visible)
                FirstDisplayedScrollingRowIndex = row.Index;
        }

        public void PerformAutoSize(int band, PerformAutoSizeType type, bool visibleRowsOnly)
        {
            AutoResizeColumns(type == PerformAutoSizeType.Header ? DataGridViewAutoSizeColumnsMode.ColumnHeader
                : visibleRowsOnly ? DataGridViewAutoSizeColumnsMode.DisplayedCells : DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public IList<GridRow> GetRows(int band)
        {
            return GetRows();
        }

        public void RefreshSort()
        {
            RefreshSort(0);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (CurrentCell != null)
                AfterCellActivate?.Invoke(this, new CellEventArgs(new GridCell(CurrentCell)));
        }
        public bool AutoColumnFormatting { get; set; }

        /// <summary>
        /// Whether a person may sort by clicking a column header.
        /// </summary>
        public bool AllowSort
        {
            get { return Columns.Cast<DataGridViewColumn>().All(c => c.SortMode != DataGridViewColumnSortMode.NotSortable); }
            set
            {
                foreach (DataGridViewColumn column in Columns)
                    column.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
        }

        public IList<ColumnSort> SortedColumns { get; private set; } = new List<ColumnSort>();

        public event EventHandler<RowInitializeEventArgs> RowInitialize;

        public IList<GridColumn> GetColumns()
        {
            return GetColumns(0);
        }

        public IList<GridRow> GetRows()
        {
            return Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => new GridRow(r)).ToList();
        }

        /// <summary>
        /// The row that shows the list object at the given index of the bound list.
        /// </summary>
        public GridRow GetRowWithListIndex(int listIndex)
        {
            var list = ListOf(DataSource);
            if (list == null || listIndex < 0 || listIndex >= list.Count)
                return null;
            var item = list[listIndex];
            var row = Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ReferenceEquals(r.DataBoundItem, item) || Equals(r.DataBoundItem, item));
            return row == null ? null : new GridRow(row);
        }

        /// <summary>
        /// Sorts the rows by the given keys, the first one leading, where the bound list can sort.
        /// </summary>
        public void AddSortedColumns(int band, ColumnSort[] columnSorts)
        {
            SortedColumns = new List<ColumnSort>(columnSorts ?? new ColumnSort[0]);
            RefreshSort(band);
        }

        public void RefreshSort(int band)
        {
            var first = SortedColumns.FirstOrDefault(c => Columns.Contains(c.ColumnKey));
            var bindingList = DataSource as IBindingList ?? (DataSource as BindingSource);
            if (first == null || bindingList == null || !bindingList.SupportsSorting)
                return;
            Sort(Columns[first.ColumnKey], first.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        private static System.Collections.IList ListOf(object dataSource)
        {
            var bindingSource = dataSource as BindingSource;
            if (bindingSource != null)
                return bindingSource.List;
            var listSource = dataSource as IListSource;
            return listSource != null ? listSource.GetList() : dataSource as System.Collections.IList;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (DataSourceChangedOption == DataSourceChangedOptions.SelectFirstRow && Rows.Count > 0 && e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
            {
                ClearSelection();
                Rows[0].Selected = true;
            }
            if (RowInitialize != null)
                foreach (var row in GetRows())
                    RowInitialize(this, new RowInitializeEventArgs(row));
            object source = DataSource is BindingSource ? ((BindingSource)DataSource).DataSource : DataSource;
            DataTable table = source as DataTable;
            foreach (DataGridViewColumn column in Columns)
            {
                if (table != null && table.Columns.Contains(column.DataPropertyName))
                    column.HeaderText = table.Columns[column.DataPropertyName].Caption;
                if (column is DataGridViewImageColumn)
                    column.DefaultCellStyle.NullValue = null;
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selection));
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex >= 0)
                DoubleClickSelectedRow?.Invoke(this, new DoubleClickEventArgs(new GridRow(Rows[e.RowIndex])));
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            GridColumnHeaderClicked?.Invoke(this, new GridColumnHeaderEventArgs(new GridColumn(Columns[e.ColumnIndex])));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mouseDown = e.Button == MouseButtons.Left && HitTest(e.X, e.Y).RowIndex >= 0 ? e.Location : Point.Empty;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Dragging the selected rows with the left button raises SelectionDrag once.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_mouseDown != Point.Empty && e.Button == MouseButtons.Left
                && (Math.Abs(e.X - _mouseDown.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - _mouseDown.Y) > SystemInformation.DragSize.Height))
            {
                _mouseDown = Point.Empty;
                SelectionDrag?.Invoke(this, new CancelEventArgs());
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _mouseDown = Point.Empty;
            base.OnMouseUp(e);
            GridMouseUp?.Invoke(this, e);
        }
    }
}
