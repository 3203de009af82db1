/*
 * Compares two strings in natural order by walking them with one index each. Runs of digits are
 * compared as whole numbers through CompareNum and ScanNumEnd; other characters are compared one
 * at a time. Null and empty strings sort before others, and a string that starts with a symbol
 * sorts before one that starts with a letter or digit. A string that ends while still equal to the
 * start of the other sorts first.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  /// <summary>
  /// Compares strings in natural order: digit sequences are compared by their numeric value.
  /// </summary>
  internal static class StringLogicalComparer
  {
    public static int NumericStringCompare(string s1, string s2)
    {
      if (s1 == null && s2 == null)
      {
        return 0;
      }
      if (s1 == null)
      {
        return -1;
      }
      if (s2 == null)
      {
        return 1;
      }

      if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
      {
        return 0;
      }
      if (string.IsNullOrEmpty(s1))
      {
        return -1;
      }
      if (string.IsNullOrEmpty(s2))
      {
        return 1;
      }

      // Only the first character decides this group, so #1 sorts before a whatever follows.
      bool firstIsAlphanumeric1 = char.IsLetterOrDigit(s1, 0);
      bool firstIsAlphanumeric2 = char.IsLetterOrDigit(s2, 0);
      if (firstIsAlphanumeric1 && !firstIsAlphanumeric2)
      {
        return 1;
      }
      if (!firstIsAlphanumeric1 && firstIsAlphanumeric2)
      {
        return -1;
      }

      int index1 = 0;
      int index2 = 0;
      while (true)
      {
        // The indexes can drift apart after a number: 007a against 7a leaves them at 2 and 0
        // before both step on.
        bool isDigit1 = char.IsDigit(s1, index1);
        bool isDigit2 = char.IsDigit(s2, index2);

        if (isDigit1 && isDigit2)
        {
          int numberResult = CompareNum(s1, ref index1, s2, ref index2);
          if (numberResult != 0)
          {
            return numberResult;
          }
        }
        else if (isDigit1)
        {
          // A digit sorts before a non-digit at the same step, so a1 comes before ab.
          return -1;
        }
        else if (isDigit2)
        {
          return 1;
        }
        else
        {
          bool isLetter1 = char.IsLetter(s1, index1);
          bool isLetter2 = char.IsLetter(s2, index2);
          // A letter sorts after punctuation, spaces and symbols, so a- comes before ab.
          if (isLetter1 != isLetter2)
          {
            return isLetter1 ? 1 : -1;
          }

          // Letters compare by their lower-case code and other characters by their own code, so A
          // and a tie and the next characters decide.
          int charResult = isLetter1
                             ? char.ToLower(s1[index1]).CompareTo(char.ToLower(s2[index2]))
                             : s1[index1].CompareTo(s2[index2]);
          if (charResult != 0)
          {
            return charResult;
          }
        }

        index1++;
        index2++;

        // When one string runs out first it is the smaller, so ab comes before abc.
        if (index1 >= s1.Length && index2 >= s2.Length)
        {
          return 0;
        }
        if (index1 >= s1.Length)
        {
          return -1;
        }
        if (index2 >= s2.Length)
        {
          return 1;
        }
      }
    }

    /// <summary>
    /// Compares the digit runs that start at i1 and i2, and leaves each index on the last digit of
    /// its run so the caller's increment moves past it. Example: a2 against a10 gives significant
    /// lengths 1 and 2, so 2 sorts before 10.
    /// </summary>
    private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
    {
      int start1 = i1;
      int start2 = i2;
      int nzStart1 = i1;
      int nzStart2 = i2;
      int end1 = i1;
      int end2 = i2;

      ScanNumEnd(s1, start1, ref end1, ref nzStart1);
      ScanNumEnd(s2, start2, ref end2, ref nzStart2);

      i1 = end1 - 1;
      i2 = end2 - 1;

      // the number with more significant digits is the bigger one
      int significantLength1 = end1 - nzStart1;
      int significantLength2 = end2 - nzStart2;
      if (significantLength1 != significantLength2)
      {
        return significantLength1 < significantLength2 ? -1 : 1;
      }

      // With equal significant lengths the digits are compared left to right in code order, so the
      // first differing digit decides: 123 comes before 129.
      for (int j1 = nzStart1, j2 = nzStart2; j1 <= i1; j1++, j2++)
      {
        int digitResult = s1[j1].CompareTo(s2[j2]);
        if (digitResult != 0)
        {
          return digitResult;
        }
      }

      // equal values: the one with more leading zeros comes first
      int totalLength1 = end1 - start1;
      int totalLength2 = end2 - start2;
      if (totalLength1 == totalLength2)
      {
        return 0;
      }
      // Example: 007 against 7 gives totals 3 and 1, so 007 returns -1.
      return totalLength1 > totalLength2 ? -1 : 1;
    }

    /// <summary>
    /// Sets end one past the last digit of the run and nzStart to its first non-zero digit. For an
    /// all-zero run such as 000, nzStart equals end, giving significant length 0, so 000 and 0 are
    /// equal in value and only the leading-zero rule separates them. The length check ends the scan
    /// at the end of the string before char.IsDigit would read past it.
    /// </summary>
    private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
    {
      nzStart = start;
      end = start;
      bool countZeros = true;
      while (char.IsDigit(s, end))
      {
        if (countZeros && s[end] == '0')
        {
          nzStart++;
        }
        else
        {
          countZeros = false;
        }

        end++;
        if (end >= s.Length)
        {
          break;
        }
      }
    }
  }
}
