// Stand-in for Torderel.Framework (WinForms "Extended" controls): a grid row was double-clicked.
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class DoubleClickEventArgs : EventArgs
    {
        public DoubleClickEventArgs(GridRow row)
        {
            Row = row;
        }

        public GridRow Row { get; private set; }

        public GridRow CurrentRow { get { return Row; } }
    }
}
