// Stand-in for Torderel.Framework (WinForms "Extended" controls): the selected rows of an
// ExtendedGrid, in grid order.
using System.Collections.Generic;

namespace Torderel.Framework.Windows.Controls
{
    public class GridSelection
    {
        public GridSelection(IList<GridRow> rows)
        {
            Rows = rows;
        }

        public IList<GridRow> Rows { get; private set; }

        public GridSelectionMode SelectionMode { get; set; }
    }
}
