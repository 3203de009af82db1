// Stand-in for Torderel.Framework (WinForms "Extended" controls): which columns a grid combo box
// searches: the columns set by SetSearchColumns (the default), all columns or the visible ones.
using System;

namespace Torderel.Framework.Windows.Controls
{
    [Flags]
    public enum SearchColumnsOption
    {
        Default = 0,
        SpecifiedColumns = 0,
        SetSearchColumns = 0,
        Custom = 0,
        AllSearchColumns = 0,
        FixedColumnsForFiltering = 1,
        AllColumns = 2,
        Visible = 4,
        IncompleteSearch = 8
    }
}
