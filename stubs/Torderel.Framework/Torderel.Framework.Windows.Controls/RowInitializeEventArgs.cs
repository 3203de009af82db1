// Stand-in for Torderel.Framework (WinForms "Extended" controls): a grid row that is being filled.
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class RowInitializeEventArgs : EventArgs
    {
        public RowInitializeEventArgs(GridRow currentRow)
        {
            CurrentRow = currentRow;
        }

        public GridRow CurrentRow { get; private set; }
    }
}
