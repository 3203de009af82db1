// Stand-in for Torderel.Framework (WinForms "Extended" controls): the result of matching a grid cell against a search text.

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// How well a cell matches a search text: 0 is a match, decimal.MaxValue none.
    /// </summary>
    public class GridCellTextComparerResult
    {
        public GridCellTextComparerResult(GridCell gridCell, string searchText, decimal distance)
        {
            GridCell = gridCell;
            SearchText = searchText;
            Distance = distance;
        }

        public GridCell GridCell { get; private set; }

        public string SearchText { get; private set; }

        public decimal Distance { get; private set; }

        public bool IsMatch { get { return Distance == 0; } }
    }
}
