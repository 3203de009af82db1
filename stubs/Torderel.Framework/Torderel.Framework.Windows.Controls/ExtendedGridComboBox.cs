// Stand-in for Torderel.Framework (WinForms "Extended" controls): the combo box with a grid drop-down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A combo box over a list with a caption. Its drop-down grid (DropDownControl) holds the same
    /// list, so its columns carry the captions, search matchers and sort keys; a text typed into the
    /// box selects the first row that one of the search columns matches.
    /// </summary>
    public class ExtendedGridComboBox : ExtendedCaptionControl, IExtendedDflContext
    {
        private readonly ComboBox _comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, FormattingEnabled = true };
        private readonly ExtendedGrid _dropDownControl = new ExtendedGrid { BindingContext = new BindingContext() };
        private object _dataSource;
        private object _pendingValue;
        private bool _hasPendingValue;
        private string[] _displayMembers;
        // Kept here, not on the inner combo box: Mono takes the property of a bound list's first
        // item for every item, which fails on lists of different classes behind one interface.
        private string _displayMember;
        private string _valueMember;
        private string _displayMemberSeparator;
        private string[] _searchColumns = new string[0];
        private int currentGridRowIndex = -1;
        // Set while a new list is put in: the selection the box makes for itself then is no choice
        // to hand on as a changed value.
        private bool _replacingDataSource;

        public ExtendedGridComboBox()
        {
            _comboBox.DropDown += ComboBoxDropDown;
            _comboBox.SelectedIndexChanged += ComboBoxSelectedIndexChanged;
            _comboBox.Format += ComboBoxFormat;
            _comboBox.Validating += ComboBoxValidating;
            _comboBox.BindingContextChanged += (sender, e) => ApplyPendingValue();
            _comboBox.TextChanged += (sender, e) => OnTextChanged(e);
            SetEditor(_comboBox);
        }

        public event EventHandler<CancelEventArgs> BeforeShowDropDown;
        public event EventHandler SelectedValueChanged;
        public event EventHandler SelectedItemChanged;

        public ExtendedGrid DropDownControl { get { return _dropDownControl; } }

        public bool ColumnHeadersVisible
        {
            get { return _dropDownControl.ColumnHeadersVisible; }
            set { _dropDownControl.ColumnHeadersVisible = value; }
        }
        public UIWorkItem OwnerWorkItem { get; set; }
        public bool AutoComplete { get; set; }
        public bool NavigatorMode { get; set; }
        public SearchColumnsOption SearchColumnsOption { get; set; }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                _replacingDataSource = true;
                try
                {
                    // Both rebind even to the same list, so a list refilled without change
                    // notices (a lazily loaded one) is read anew rather than left out of step.
                    _comboBox.DataSource = null;
                    _dropDownControl.DataSource = null;
                    _dropDownControl.DataSource = value;
                    _comboBox.DataSource = value;
                    _comboBox.SelectedIndex = -1;
                }
                finally
                {
                    _replacingDataSource = false;
                }
                ApplyPendingValue();
            }
        }

        public string DisplayMember
        {
            get { return _displayMember ?? string.Empty; }
            set { _displayMember = value; _comboBox.Refresh(); }
        }

        public string ValueMember
        {
            get { return _valueMember ?? string.Empty; }
            set { _valueMember = value; }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return _comboBox.Text; }
            set { _comboBox.Text = value; }
        }

        public object SelectedItem
        {
            get { return _comboBox.SelectedIndex < 0 ? null : _comboBox.SelectedItem; }
            set
            {
                if (value == null)
                    _comboBox.SelectedIndex = -1;
                else
                    _comboBox.SelectedItem = value;
            }
        }

        /// <summary>
        /// The value of ValueMember of the selected item, or the item itself without ValueMember.
        /// A value set before the list is bound is applied once it is.
        /// </summary>
        [Bindable(true)]
        public object SelectedValue
        {
            get
            {
                if (_hasPendingValue)
                    return _pendingValue;
                if (_comboBox.SelectedIndex < 0)
                    return null;
                return PropertyValue(_comboBox.SelectedItem, ValueMember);
            }
            set
            {
                _pendingValue = value;
                _hasPendingValue = true;
                ApplyPendingValue();
            }
        }

        public GridRow SelectedRow
        {
            get { return _comboBox.SelectedIndex < 0 ? null : _dropDownControl.GetRowWithListIndex(_comboBox.SelectedIndex); }
            set
            {
                if (value == null)
                    _comboBox.SelectedIndex = -1;
                else
                    SelectedItem = value.BindedObject;
            }
        }

        public void SetSearchColumns(params string[] columnKeys)
        {
            _searchColumns = columnKeys ?? new string[0];
        }

        /// <summary>
        /// Shows each item as the values of the given members joined by the separator.
        /// </summary>
        public void SetDisplayMembers(string[] members, string separator)
        {
            _displayMembers = members;
            _displayMemberSeparator = separator;
            _comboBox.Refresh();
        }

        private void ApplyPendingValue()
        {
            if (!_hasPendingValue || _comboBox.DataSource == null || _comboBox.BindingContext == null || _comboBox.Items.Count == 0 && _dataSource != null && ListOf(_dataSource).Count > 0)
                return;
            var value = _pendingValue;
            _hasPendingValue = false;
            int index = -1;
            var list = ListOf(_dataSource);
            for (int i = 0; value != null && i < list.Count; i++)
            {
                var itemValue = string.IsNullOrEmpty(ValueMember) ? list[i] : PropertyValue(list[i], ValueMember);
                if (Equals(itemValue, value) || Equals(list[i], value))
                {
                    index = i;
                    break;
                }
            }
            if (_comboBox.SelectedIndex != index)
                _comboBox.SelectedIndex = index;
        }

        private void ComboBoxDropDown(object sender, EventArgs e)
        {
            var args = new CancelEventArgs();
            BeforeShowDropDown?.Invoke(this, args);
            if (args.Cancel)
                _comboBox.DroppedDown = false;
        }

        private void ComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (currentGridRowIndex == _comboBox.SelectedIndex)
                return;
            currentGridRowIndex = _comboBox.SelectedIndex;
            _hasPendingValue = false;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            if (!_replacingDataSource)
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ComboBoxFormat(object sender, ListControlConvertEventArgs e)
        {
            if (_displayMembers != null && _displayMembers.Length > 0 && e.ListItem != null)
                e.Value = string.Join(_displayMemberSeparator ?? " ", _displayMembers.Select(m => Convert.ToString(PropertyValue(e.ListItem, m))));
            else if (!string.IsNullOrEmpty(DisplayMember) && e.ListItem != null)
                e.Value = Convert.ToString(PropertyValue(e.ListItem, DisplayMember));
        }

        /// <summary>
        /// A typed text selects the first row matched by a search column (StartsWith when the
        /// column has no matcher); an empty text clears the selection.
        /// </summary>
        private void ComboBoxValidating(object sender, CancelEventArgs e)
        {
            var text = _comboBox.Text;
            if (string.IsNullOrEmpty(text))
            {
                _comboBox.SelectedIndex = -1;
                return;
            }
            if (_comboBox.SelectedIndex >= 0 && _comboBox.GetItemText(_comboBox.SelectedItem) == text)
                return;
            var index = FindListIndex(text);
            if (index >= 0)
                _comboBox.SelectedIndex = index;
        }

        public int FindListIndex(string searchText)
        {
            var list = ListOf(_dataSource);
            var keys = _searchColumns.Length > 0 ? _searchColumns : new[] { DisplayMember };
            var columns = _dropDownControl.GetColumns()
                .Where(c => (SearchColumnsOption & SearchColumnsOption.AllColumns) != 0
                            || (SearchColumnsOption & SearchColumnsOption.Visible) != 0 && c.Visible
                            || keys.Contains(c.Key)).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                var row = _dropDownControl.GetRowWithListIndex(i);
                if (row != null && columns.Count > 0)
                {
                    foreach (var cell in row.GridCells.Where(c => columns.Any(col => col.Key == c.Column.Key)))
                    {
                        var comparer = cell.Column.GridCellTextComparer;
                        if (comparer != null ? comparer.Compare(cell, searchText).IsMatch : Convert.ToString(cell.Value).StartsWith(searchText, StringComparison.OrdinalIgnoreCase))
                            return i;
                    }
                }
                else if (keys.Any(k => Convert.ToString(string.IsNullOrEmpty(k) ? list[i] : PropertyValue(list[i], k)).StartsWith(searchText, StringComparison.OrdinalIgnoreCase)))
                    return i;
            }
            return -1;
        }

        internal static object PropertyValue(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
                return item;
            var property = TypeDescriptor.GetProperties(item).Find(member, true);
            return property == null ? null : property.GetValue(item);
        }

        private static IList ListOf(object dataSource)
        {
            var bindingSource = dataSource as BindingSource;
            if (bindingSource != null)
                return bindingSource.List;
            var listSource = dataSource as IListSource;
            return (listSource != null ? listSource.GetList() : dataSource as IList) ?? new object[0];
        }
    }
}
