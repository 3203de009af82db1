/*
 * Sorts grid cells by their Value string in natural order, with empty or null values first.
 * Non-empty pairs are handed to StringLogicalComparer.NumericStringCompare.
 */
using System.Collections;
using System.Reflection;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  /// <summary>
  /// Sorts cell values in natural order, numbers inside the text compared by their numeric value.
  /// </summary>
  internal sealed class NumericCellSortComparer : IComparer
  {
    /// <summary>
    /// Looked up on the first cell compared and then reused, so all cells must share that type and
    /// have a string Value, or the cast fails.
    /// </summary>
    private PropertyInfo _cellValue; 

    #region Implementation of IComparer

    public int Compare(object x, object y)
    {
      var x1 = (string)GetCellValuePropertyInfo(x).GetValue(x, null);
      var y1 = (string)GetCellValuePropertyInfo(y).GetValue(y, null);

      if (string.IsNullOrEmpty(x1) && string.IsNullOrEmpty(y1) )
      {
        return 0;        
      }

      if (string.IsNullOrEmpty(x1))
      {
        return -1;        
      }

      if (string.IsNullOrEmpty(y1))
      {
        return 1;
      }
      return StringLogicalComparer.NumericStringCompare(x1, y1);
    }

    private PropertyInfo GetCellValuePropertyInfo(object cellObject)
    {
      return _cellValue ?? (_cellValue = cellObject.GetType().GetProperty("Value"));
    }

    #endregion
  }
}
