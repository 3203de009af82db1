// Stand-in for Torderel.Framework (WinForms "Extended" controls): the grid cell an event concerns.
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(GridCell currentCell)
        {
            CurrentCell = currentCell;
        }

        public GridCell CurrentCell { get; private set; }
    }
}
