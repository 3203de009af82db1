// Stand-in for Torderel.Framework (WinForms "Extended" controls): base of the search matchers of grid columns.

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// Matches a grid cell against a search text; a column uses it when a person types into a grid
    /// combo box.
    /// </summary>
    public abstract class AbstractGridCellTextComparer
    {
        /// <summary>
        /// Whether hidden columns are left out of the search.
        /// </summary>
        public bool IgnoreHiddenColumn { get; set; }

        public abstract bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText);

        public abstract GridCellTextComparerResult Compare(GridCell gridCell, string searchText);
    }
}
