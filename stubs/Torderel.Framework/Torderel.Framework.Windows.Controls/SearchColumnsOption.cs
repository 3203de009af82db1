// Stand-in for Torderel.Framework (WinForms "Extended" controls): which columns a grid combo box searches.

namespace Torderel.Framework.Windows.Controls
{
    public enum SearchColumnsOption
    {
        DisplayColumn,
        AllSearchColumns
    }
}
