/*
 * Matches cells whose text begins with the search text, ignoring case, after both sides pass
 * through GotoStrategyHelper.SubstituteIgnoreCaseCharacters. For cells made only of digits the
 * search text is first normalized as a number, so typed leading zeros do not prevent a match. The
 * grid-cell overload converts the value and the search text to strings and reports 0 or
 * decimal.MaxValue.
 */
using Torderel.Framework.Windows.Controls;
using System;
using System.Globalization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  internal sealed class StartsWithGridCellTextComparer : AbstractGridCellTextComparer
  {
    /// <summary>
    /// Default constructor.
    /// </summary>
    public StartsWithGridCellTextComparer()
    {
      // Spalten die versteckt sind, dürfen nur in gefilterten Spalten geprüft werden 
      this.IgnoreHiddenColumn = false;
    }

    public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
    {
      // if the value and the text are identical, no other check is necessary
      if (normalizedFormattedValue == normalizedSearchText)
      {
        return true;
      }
      char[] removeArray = "0123456789".ToCharArray();

      //Using this search option with leading zeros in the search text "0456188" should find the string "456188"
      if (normalizedFormattedValue != null && string.IsNullOrEmpty(normalizedFormattedValue.TrimStart(removeArray)))
      {
        long parsedResult;
        // The rewritten text is kept for the prefix test below: 0045 against 45612 becomes 45, is
        // not equal, and then matches as a prefix. A search text that is not a number, or does not
        // fit in a long, stays unchanged.
        if (normalizedSearchText != null && !normalizedFormattedValue.StartsWith(normalizedSearchText, StringComparison.Ordinal) && long.TryParse(normalizedSearchText, out parsedResult))
        {
          normalizedSearchText = parsedResult.ToString(CultureInfo.CurrentCulture);
        }

        if (normalizedFormattedValue == normalizedSearchText)
        {
          return true;
        }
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

      // The prefix test is ordinal and ignores case, and an empty search text matches every cell
      // because every string starts with the empty string.
      return normalizedFormattedValue != null && normalizedSearchText != null && normalizedFormattedValue.StartsWith(normalizedSearchText, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Compare two values..
    /// </summary>
    /// <param name="gridCell"></param>
    /// <param name="searchText"></param>
    /// <returns></returns>
    public override GridCellTextComparerResult Compare(GridCell gridCell, string searchText)
    {
      var value = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;

      // check if the cell matches the search text.
      var isRowSelected = Compare(value, value, searchText ?? string.Empty);

      // remember value and search text if searchText is null then it's an identical search.
      return new GridCellTextComparerResult(gridCell, searchText, isRowSelected ? 0 : decimal.MaxValue);

    }
  }
}
