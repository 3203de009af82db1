/*
 * Matches a cell only when its whole text equals the search text. Case is ignored after both sides
 * pass through GotoStrategyHelper.SubstituteIgnoreCaseCharacters. The grid-cell overload converts
 * the cell value and the search text to strings and reports 0 for a match, decimal.MaxValue
 * otherwise.
 */
using Torderel.Framework.Windows.Controls;
using System;
using System.Globalization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  internal sealed class IdenticalGridCellTextComparer : AbstractGridCellTextComparer
  {
    /// <summary>
    /// Default constructor.
    /// </summary>
    public IdenticalGridCellTextComparer()
    {
      // Spalten die versteckt sind, dürfen nur in gefilterten Spalten geprüft werden 
      this.IgnoreHiddenColumn = false;
    }

    /// <summary>
    /// The ordinal equality shortcut skips the substitution. Otherwise both sides are substituted
    /// and upper-cased in the current culture, so abc matches ABC but not abcd.
    /// </summary>
    public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
    {
      // if the value and the text are identical, no other check is necessary
      if (normalizedFormattedValue == normalizedSearchText)
      {
        return true;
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
      return normalizedFormattedValue != null && normalizedSearchText != null && normalizedFormattedValue.ToUpper(CultureInfo.CurrentCulture).Equals(normalizedSearchText.ToUpper(CultureInfo.CurrentCulture));

    }

    /// <summary>
    /// Compare two values..
    /// </summary>
    /// <param name="gridCell"></param>
    /// <param name="searchText"></param>
    /// <returns></returns>
    public override GridCellTextComparerResult Compare(GridCell gridCell, string searchText)
    {
      // An empty or null cell matches only an empty or null search text, through the equality
      // shortcut.
      var value = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;

      // check if the cell matches the search text.
      var isRowSelected = Compare(value, value, searchText ?? string.Empty);

      // remember value and search text if searchText is null then it's an identical search.
      return new GridCellTextComparerResult(gridCell, searchText, isRowSelected ? 0 : decimal.MaxValue);

    }
  }
}
