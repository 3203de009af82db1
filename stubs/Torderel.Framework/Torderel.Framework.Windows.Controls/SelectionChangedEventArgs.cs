// Stand-in for Torderel.Framework (WinForms "Extended" controls): the new selection of a grid.
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs()
        {
        }

        public SelectionChangedEventArgs(GridSelection selection)
        {
            Selection = selection;
        }

        public GridSelection Selection { get; private set; }
    }
}
