/*
 * Matches grid cell text for a drop-down search by a case-insensitive substring test, after both
 * sides pass through GotoStrategyHelper.SubstituteIgnoreCaseCharacters. The grid-cell overload
 * turns the cell value and the search text into strings and calls the string overload, which does
 * the matching.
 */
using Torderel.Framework.Windows.Controls;
using System;
using System.Globalization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  internal sealed class ContainsAlphanumericGridCellTextComparer : AbstractGridCellTextComparer
  {
    /// <summary>
    /// Default constructor.
    /// </summary>
    public ContainsAlphanumericGridCellTextComparer()
    {
      // Spalten die versteckt sind, dürfen nur in gefilterten Spalten geprüft werden 
      this.IgnoreHiddenColumn = false;
    }

    /// <summary>
    /// Unlike the plain contains matcher, a search text made only of digits is still searched as a
    /// substring. An empty search text matches every cell, because any string contains the empty
    /// string.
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
      // A null cell value becomes the empty string and a null search text is passed on as empty.
      // The result carries 0 for a match and decimal.MaxValue otherwise, together with the
      // original, possibly null, search text.
      var value = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;

      // check if the cell matches the search text.
      var isRowSelected = Compare(value, value, searchText ?? string.Empty);

      // remember value and search text if searchText is null then it's an identical search.
      return new GridCellTextComparerResult(gridCell, searchText, isRowSelected ? 0 : decimal.MaxValue);

    }
  }
}
