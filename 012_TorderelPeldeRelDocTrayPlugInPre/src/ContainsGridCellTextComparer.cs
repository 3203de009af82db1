/*
 * Matches cell text by a case-insensitive substring test after
 * GotoStrategyHelper.SubstituteIgnoreCaseCharacters. It refuses a search text made only of digits
 * unless that text equals the whole value. The grid-cell overload converts the cell and the search
 * text to strings and reports 0 for a match or decimal.MaxValue otherwise.
 */
using Torderel.Framework.Windows.Controls;
using System;
using System.Globalization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  internal sealed class ContainsGridCellTextComparer : AbstractGridCellTextComparer
  {
    /// <summary>
    /// Default constructor.
    /// </summary>
    public ContainsGridCellTextComparer()
    {
      // Spalten die versteckt sind, dürfen nur in gefilterten Spalten geprüft werden 
      this.IgnoreHiddenColumn = false;
    }

    public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
    {
      char[] removeArray = "0123456789".ToCharArray();

      // if the value and the text are identical, no other check is necessary
      if (normalizedFormattedValue == normalizedSearchText)
      {
        return true;
      }

      //Using this search option should not look for numbers only
      //Example: trying to search for "06" where string is "026509": first chance where numbers are looked for
      if (normalizedSearchText != null && string.IsNullOrEmpty(normalizedSearchText.TrimStart(removeArray)))
      {
        // Reached when TrimStart removes everything. For example, 12 searched in A-123 returns
        // false here. An empty search text against a non-empty value is also refused here, because
        // trimming an empty string leaves it empty.
        return false;
      }
      
      // SubstituteIgnoreCaseCharacters for the value
      if (!string.IsNullOrEmpty(normalizedFormattedValue))
      {
        normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue); ;
      }

      // SubstituteIgnoreCaseCharacters for the search text
      if (!string.IsNullOrEmpty(normalizedSearchText))
      {
        normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);
      }

      // Both sides are upper-cased in the current culture before the substring test, so ab
      // searched in XABC becomes AB within XABC and matches.
      return normalizedSearchText != null && normalizedFormattedValue != null && normalizedFormattedValue.ToUpper(CultureInfo.CurrentCulture).Contains(normalizedSearchText.ToUpper(CultureInfo.CurrentCulture));
    }

    /// <summary>
    /// Compare two values..
    /// </summary>
    /// <param name="gridCell"></param>
    /// <param name="searchText"></param>
    /// <returns></returns>
    public override GridCellTextComparerResult Compare(GridCell gridCell, string searchText)
    {
      // A null cell value becomes empty. With an empty search text it therefore matches through
      // the equality shortcut, while non-empty cells are refused by the digit check.
      var value = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;

      // check if the cell matches the search text.
      var isRowSelected = Compare(value, value, searchText ?? string.Empty);

      // remember value and search text if searchText is null then it's an identical search.
      return new GridCellTextComparerResult(gridCell, searchText, isRowSelected ? 0 : decimal.MaxValue);

    }
  }
}
