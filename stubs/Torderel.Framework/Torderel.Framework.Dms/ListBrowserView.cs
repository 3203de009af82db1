// Stand-in for Torderel.Framework (DMS micro parts): the list browser smart part.
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;

namespace Torderel.Framework.Dms
{
    /// <summary>
    /// A search box over a grid: the text typed into the box selects the first row whose search
    /// columns start with it.
    /// </summary>
    [SmartPart(typeof(IListBrowserSmartPart))]
    public class ListBrowserView : UserControl, IListBrowserSmartPart
    {
        private readonly TextBox _searchBox = new TextBox { Dock = DockStyle.Top };
        private readonly ExtendedGrid _grid = new ExtendedGrid { Dock = DockStyle.Fill };
        private string[] _searchColumns = new string[0];

        public ListBrowserView()
        {
            Controls.Add(_grid);
            Controls.Add(_searchBox);
            _searchBox.TextChanged += (sender, e) => GoTo(_searchBox.Text);
        }

        public bool IsAdapter { get { return false; } }

        public object PlatformObject { get { return this; } }

        public object PlatformGrid { get { return _grid; } }

        public void ChangeFocusControl(ListBrowserFocusableControls control)
        {
            if (control == ListBrowserFocusableControls.Grid)
                _grid.Focus();
            else
                _searchBox.Focus();
        }

        public void SetSimpleSearchColumns(ColumnInfo[] columns)
        {
            _searchColumns = (columns ?? new ColumnInfo[0]).Select(c => c.Key).ToArray();
        }

        public void SetGotoSearchColumns(ColumnInfo[] columns)
        {
            SetSimpleSearchColumns(columns);
        }

        private void GoTo(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            foreach (DataGridViewRow row in _grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (_searchColumns.Contains(cell.OwningColumn.Name) && Convert.ToString(cell.Value).StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        _grid.ClearSelection();
                        row.Selected = true;
                        _grid.CurrentCell = cell;
                        return;
                    }
                }
            }
        }
    }
}
