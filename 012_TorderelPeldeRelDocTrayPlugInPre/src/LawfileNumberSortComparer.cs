/*
 * Sorts grid cells by the first part of their text shaped as six digits, dash, four digits, slash,
 * three digits, colon, two digits. The fields are compared as integers in the order third, fourth,
 * second, first. Cells whose Value is empty or lacks such a part sort first.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  internal sealed class LawfileNumberSortComparer : IComparer
  {
    /// <summary>
    /// The Value property is found on the first cell and reused for all later cells, so every
    /// compared object must be of that cell type.
    /// </summary>
    private PropertyInfo cellValue;
    //Suche nach 6ziffrige-4ziffrige/3ziffrige:2ziffrige
    private static readonly Regex regularExpression = new Regex(@"([0-9]{6})-([0-9]{4})/([0-9]{3}):([0-9]{2})", RegexOptions.IgnoreCase);

    public int Compare(Object x, Object y)
    {
      string stringX = (string)GetCellValuePropertyInfo(x).GetValue(x, null);
      string stringY = (string)GetCellValuePropertyInfo(y).GetValue(y, null);

      if (String.IsNullOrEmpty(stringX) && String.IsNullOrEmpty(stringY))
      {
        return 0;
      }
      if (String.IsNullOrEmpty(stringX))
      {
        return -1;
      }
      if (String.IsNullOrEmpty(stringY))
      {
        return 1;
      }

      // Only the first match in each string counts. Example: 111111-0005/012:03 against
      // 222222-0001/012:07 ties on the third field at 12, and the fourth gives 3 < 7, so the first
      // sorts before the second whatever the other fields hold.
      Match xMatch = regularExpression.Matches(stringX).Count > 0 ? regularExpression.Matches(stringX)[0] : null;
      Match yMatch = regularExpression.Matches(stringY).Count > 0 ? regularExpression.Matches(stringY)[0] : null;

      // Two strings without the pattern compare as equal, even when their texts differ.
      if (xMatch == null && yMatch == null)
      {
        return 0;
      }
      if (xMatch == null)
      {
        return -1;
      }
      if (yMatch == null)
      {
        return 1;
      }

      // Each field has a fixed number of digits, so Convert.ToInt32 cannot overflow; leading zeros
      // drop away, so 012 reads as 12.
      int result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[3].Value), Convert.ToInt32(yMatch.Groups[3].Value));
      if (result == 0)
      {
        result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[4].Value), Convert.ToInt32(yMatch.Groups[4].Value));
      }
      if (result == 0)
      {
        result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[2].Value), Convert.ToInt32(yMatch.Groups[2].Value));
      }
      if (result == 0)
      {
        result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[1].Value), Convert.ToInt32(yMatch.Groups[1].Value));
      }

      return result;
    }

    private PropertyInfo GetCellValuePropertyInfo(object cellObject)
    {
      return cellValue ?? (cellValue = cellObject.GetType().GetProperty("Value"));
    }

    private int CompareNumericParts(int xValue, int yValue)
    {
      if (xValue != yValue)
      {
        if (xValue > yValue)
        {
          return 1;
        }
        return -1;
      }
      return 0;
    }
  }
}
