// Stand-in for Torderel.Framework (WinForms "Extended" controls): a column header was clicked.
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class GridColumnHeaderEventArgs : EventArgs
    {
        public GridColumnHeaderEventArgs(GridColumn column)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }
    }
}
