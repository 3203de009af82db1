// Stand-in for Torderel.Framework (WinForms "Extended" controls): one sort key of a grid.

namespace Torderel.Framework.Windows.Controls
{
    public class ColumnSort
    {
        public ColumnSort(string columnKey, bool descending)
        {
            ColumnKey = columnKey;
            Descending = descending;
        }

        public string ColumnKey { get; private set; }

        public bool Descending { get; private set; }

        public bool ShowColumn { get; set; }
    }
}
