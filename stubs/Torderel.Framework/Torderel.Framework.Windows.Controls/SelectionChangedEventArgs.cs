// Stand-in for Torderel.Framework (WinForms "Extended" controls): the grid's selection changed.
using System;

namespace Torderel.Framework.Windows.Controls
{
    public class SelectionChangedEventArgs : EventArgs
    {
    }
}
