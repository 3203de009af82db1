// Stand-in for Torderel.Framework (WinForms "Extended" controls): how many rows a grid selects.
namespace Torderel.Framework.Windows.Controls
{
    public enum GridSelectionMode
    {
        SelectSingleRow,
        SelectMultipleRows
    }
}
