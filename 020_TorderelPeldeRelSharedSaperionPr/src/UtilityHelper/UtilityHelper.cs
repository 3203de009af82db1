/*
 * Helpers for the presentation layer: a dictionary add that ignores default keys and duplicates, a
 * custom formatter that normalises order, law-file and register numbers, and a string wrapper with
 * its own equality. InputFormatter is plugged into string.Format as the IFormatProvider. GetFormat
 * hands itself back as the ICustomFormatter, and Format picks one of three private formatters by
 * the format specifier. Each formatter returns input that already matches its target pattern
 * unchanged. Otherwise it splits the input with GetValidParts, pads the number part and expands
 * the year part with YearNumberFormatter.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;

  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  /// <summary>Extension method-pattern for dictionaries.</summary>
  public static class DictionaryExtensions
  {
    /// <summary>Adds a value to a dictionary.</summary>
    /// <typeparam name="TKey">Type of key.</typeparam>
    /// <typeparam name="TValue">Type of value.</typeparam>
    /// <param name="dictionary">The dictionary to extend.</param>
    /// <param name="key">Key-value.</param>
    /// <param name="value">Value.</param>
    /// <remarks>Null or empty keys cannot be added to the dictionary.</remarks>
    public static void SafeAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
      // Check for nullorempty.
      if (Equals(key, default(TKey)))
      {
        // Comparing with default(TKey) skips null for reference keys and the default value for
        // value-type keys, so an int key of 0 is silently dropped; an empty string is not the
        // default and is added.
        return;
      }

      // Check for keyduplicate.
      if (dictionary.ContainsKey(key))
      {
        // A duplicate key is ignored and the existing value is kept, so Dictionary.Add is never
        // reached with a key that is already present.
        return;
      }

      // Finally, add to dictionary.
      dictionary.Add(key, value);
    }
  }

  /// <summary>The InputFormatter as an generic string-formatter.</summary>
  public class InputFormatter : IFormatProvider, ICustomFormatter
  {
    /// <summary>Returns an object that provides formatting services for the specified type.</summary>
    /// <param name="formatType">An object that specifies the type of format object to return.</param>
    /// <returns>An instance of the object specified by formatType, if the System.IFormatProvider implementation can supply that type of object;
    /// otherwise, null.</returns>
    public object GetFormat(Type formatType)
    {
      if (formatType == typeof(ICustomFormatter))
      {
        // Returning itself lets string.Format route every placeholder through Format below.
        return this;
      }

      return null;
    }

    /// <summary>Converts the value of a specified object to an equivalent string representation using specified format and culture-specific formatting information.</summary>
    /// <param name="format">A format string containing formatting specifications.</param>
    /// <param name="arg">An object to format.</param>
    /// <param name="formatProvider">An object that supplies format information about the current instance.</param>
    /// <returns>The string representation of the value of arg, formatted as specified by format and provider.</returns>
    public string Format(string format, object arg, IFormatProvider formatProvider)
    {
      // Acts only when this very instance is the provider; Equals here is the reference comparison
      // inherited from object.
      if (!this.Equals(formatProvider))
      {
        return null;
      }

      // Convert.ToString turns null into an empty string, which the next check returns as empty.
      string resultString = Convert.ToString(arg);

      if (string.IsNullOrEmpty(resultString))
      {
        return string.Empty;
      }

      if (string.IsNullOrEmpty(format))
      {
        format = "NONE";
      }

      // The specifier is upper-cased, so 'ordernumber' works as well; unknown specifiers, NONE
      // included, return the text unchanged.
      format = format.ToUpper();
      switch (format)
      {
        case "ORDERNUMBER":
          resultString = this.OrderFormatter(resultString);
          break;
        case "LAWFILENUMBER":
          resultString = this.LawFileNumberFormatter(resultString);
          break;
        case "LAWFILEREGISTERNUMBER":
          resultString = this.LawFileRegisterNumberFormatter(resultString);
          break;
      }

      return resultString;
    }

    /// <summary>Formats the order number into a fixed width string representation.</summary>
    /// <param name="inputString">The input string.</param>
    private string OrderFormatter(string inputString)
    {
      // The pattern is not anchored, so any input containing four digits, ' - ' and six digits,
      // such as '2023 - 000123', is returned unchanged.
      Regex regex = new Regex("[0-9]{4}\\s[-]\\s[0-9]{6}", RegexOptions.IgnoreCase);
      if (!regex.IsMatch(inputString))
      {
        IList<string> stringParts = this.GetValidParts(inputString);

        // When no separator is found, for example in '12345', the input is returned unchanged.
        if (stringParts.Count > 0)
        {
          StringBuilder resultStringBuilder = new StringBuilder();

          string oYearNumber = stringParts[0].Trim();
          // Split always yields at least two parts once a separator was found, so index 1 exists;
          // further parts are ignored, and '23-45-6' uses only 23 and 45.
          string oOrderNumber = stringParts[1].Trim();

          resultStringBuilder.Append(this.YearNumberFormatter(oYearNumber));
          resultStringBuilder.Append(" - ");
          // Example: '2023 - 123' misses the pattern, splits on '-' into '2023' and '123', and
          // becomes '2023 - 000123'; '23/45' becomes '2023 - 000045'. PadLeft never shortens, so a
          // seven-digit order number stays seven digits.
          resultStringBuilder.Append(oOrderNumber.PadLeft(6, '0'));

          inputString = resultStringBuilder.ToString();
        }
      }

      return inputString;
    }

    /// <summary>Formats the lawyer file number into a fixed width string representation.</summary>
    /// <param name="inputString">The input string.</param>
    private string LawFileNumberFormatter(string inputString)
    {
      // Already formatted input such as '000123-2023/001:00' is returned unchanged; this pattern
      // is unanchored as well.
      Regex regex = new Regex("[0-9]{6}[-][0-9]{4}[/][0-9]{3}[:][0-9]{2}");
      if (!regex.IsMatch(inputString))
      {
        IList<string> stringParts = this.GetValidParts(inputString);

        if (stringParts.Count > 0)
        {
          string lYearNumber = stringParts[0].Trim();
          string lLawFileNumber = stringParts[1].Trim();

          // The second part is read as a year, so '123-23' becomes '000123-2023/001:00'; the
          // /001:00 suffix is always the same.
          lLawFileNumber = this.YearNumberFormatter(lLawFileNumber);

          StringBuilder resultStringBuilder = new StringBuilder();
          resultStringBuilder.Append(lYearNumber.PadLeft(6, '0'));
          resultStringBuilder.Append('-');
          resultStringBuilder.Append(lLawFileNumber);
          resultStringBuilder.Append("/001:00");

          inputString = resultStringBuilder.ToString();
        }

        // stringParts is not reassigned above, so this branch runs only when no separator was
        // found, never after the previous one.
        if (stringParts.Count == 0)
        {
          string lYearNumber = inputString;
          string lLawFileNumber = string.Empty;

          // An empty string fails to parse, so the current year is used: '456' becomes '000456-',
          // then the current year, then '/001:00'.
          lLawFileNumber = this.YearNumberFormatter(lLawFileNumber);

          StringBuilder resultStringBuilder = new StringBuilder();
          resultStringBuilder.Append(lYearNumber.PadLeft(6, '0'));
          resultStringBuilder.Append('-');
          resultStringBuilder.Append(lLawFileNumber);
          resultStringBuilder.Append("/001:00");

          inputString = resultStringBuilder.ToString();
        }
      }

      return inputString;
    }

    /// <summary>Formats the lawfile registernumber into a fixed width string representation.</summary>
    /// <param name="inputString">The input string.</param>
    private string LawFileRegisterNumberFormatter(string inputString)
    {
      // The pattern expects ' - ' with spaces, but the output below has none, so a result fed back
      // in is split again; '00042-23' splits into '00042' and '23' and is rebuilt unchanged.
      Regex regex = new Regex("[0-9]{5}\\s[-]\\s[0-9]{2}");
      if (!regex.IsMatch(inputString))
      {
        IList<string> stringParts = this.GetValidParts(inputString);

        if (stringParts.Count > 0)
        {
          string lLawFileNumber = stringParts[0].Trim();
          string lLawFileYearNumber = stringParts[1].Trim();

          lLawFileYearNumber = this.YearNumberFormatter(lLawFileYearNumber);

          StringBuilder resultStringBuilder = new StringBuilder();
          resultStringBuilder.Append(lLawFileNumber.PadLeft(5, '0'));
          resultStringBuilder.Append('-');
          // Only the last two digits of the expanded year are kept, so '42/7' gives the year 2007
          // and the result '00042-07'. The year string always has at least two characters: 0 to 99
          // become four digits, larger values have three or more, and negative values carry a
          // sign, so Substring stays in range.
          resultStringBuilder.Append(lLawFileYearNumber.Substring(lLawFileYearNumber.Length - 2, 2));

          inputString = resultStringBuilder.ToString();
        }

        if (stringParts.Count == 0)
        {
          string lLawFileNumber = inputString;
          string lLawFileYearNumber = string.Empty;

          // Without a separator the whole input is the file number and the last two digits of the
          // current year are appended, so '42' becomes '00042-' followed by those two digits.
          lLawFileYearNumber = this.YearNumberFormatter(lLawFileYearNumber);

          StringBuilder resultStringBuilder = new StringBuilder();
          resultStringBuilder.Append(lLawFileNumber.PadLeft(5, '0'));
          resultStringBuilder.Append('-');
          resultStringBuilder.Append(lLawFileYearNumber.Substring(lLawFileYearNumber.Length - 2, 2));

          inputString = resultStringBuilder.ToString();
        }
      }

      return inputString;
    }

    /// <summary>Interpreting one ore two digit year number.</summary>
    /// <param name="yearNumber">The year number.</param>
    private string YearNumberFormatter(string yearNumber)
    {
      int fullYear;
      if (int.TryParse(yearNumber, out fullYear))
      {
        // Values from 0 to 80 are taken as 2000 to 2080, so '5' gives 2005; the result is then
        // above 99, so the next check cannot add 1900 as well.
        if (fullYear >= 0 && fullYear <= 80)
        {
          fullYear = fullYear + 2000;
        }

        // Values from 81 to 99 map to 1981 to 1999, so '85' gives 1985; any other number, such as
        // 2023 or a negative value, is kept as parsed.
        if (fullYear > 80 && fullYear <= 99)
        {
          fullYear = fullYear + 1900;
        }
      }
      else
      {
        // Text that is not an integer, including an empty string, falls back to the current year.
        fullYear = DateTime.Now.Year;
      }

      return Convert.ToString(fullYear);
    }

    /// <summary>Gets the valid parts of a string separated by '-', '/' or ' '.</summary>
    /// <param name="inputString">The input string.</param>
    /// <returns>List of string parts.</returns>
    private IList<string> GetValidParts(string inputString)
    {
      IList<string> stringParts = new List<string>();
      // Separators are tried in the order '-', '/', then a single space, and the first one present
      // wins; the Count checks stop later splits from overwriting it. '12/5-3' therefore splits on
      // '-' into '12/5' and '3'.
      if (inputString.Contains('-') && stringParts.Count == 0)
      {
        stringParts = inputString.Split('-').ToList();
      }

      if (inputString.Contains('/') && stringParts.Count == 0)
      {
        stringParts = inputString.Split('/').ToList();
      }

      // A space counts as a separator only when it occurs exactly once, so input with two spaces
      // and no other separator yields an empty list. Split keeps empty entries, so '-5' gives an
      // empty first part.
      if (inputString.Count(c => c == ' ') == 1 && stringParts.Count == 0)
      {
        stringParts = inputString.Split(' ').ToList();
      }

      return stringParts;
    }
  }

  /// <summary>Nullorempty unaware string-wrapper.</summary>
  public sealed class NullOrEmptyUnawareString
  {
    public string Value { get; set; }

    /// <summary>Performs an implicit conversion from <see cref="System.String" /> to <see cref="NullOrEmptyUnawareString" />.</summary>
    /// <param name="source">The source string to convert.</param>
    /// <returns>The resulting instance containing the orginal string.</returns>
    public static implicit operator NullOrEmptyUnawareString(string source)
    {
      // A null string becomes an empty Value, so a converted null and a converted empty string
      // compare equal.
      return new NullOrEmptyUnawareString() { Value = source ?? string.Empty };
    }

    /// <summary>Implements the operator !=.</summary>
    /// <param name="left">Left instance.</param>
    /// <param name="right">Right instance.</param>
    /// <returns>The result of the operator.</returns>
    public static bool operator !=(NullOrEmptyUnawareString left, NullOrEmptyUnawareString right)
    {
      if ((object)left == null)
      {
        // A null operand is replaced by an instance whose Value is null, not empty, so it equals
        // only wrappers whose Value is null, never one converted from a string.
        left = new NullOrEmptyUnawareString();
      }

      if ((object)right == null)
      {
        right = new NullOrEmptyUnawareString();
      }

      // Both operators compare Value ordinally and case-sensitively through string.Equals.
      return !string.Equals(left.Value, right.Value);
    }

    /// <summary>Implements the operator ==.</summary>
    /// <param name="left">Left instance.</param>
    /// <param name="right">Right instance.</param>
    /// <returns>The result of the operator.</returns>
    public static bool operator ==(NullOrEmptyUnawareString left, NullOrEmptyUnawareString right)
    {
      if ((object)left == null)
      {
        left = new NullOrEmptyUnawareString();
      }

      if ((object)right == null)
      {
        right = new NullOrEmptyUnawareString();
      }

      return string.Equals(left.Value, right.Value);
    }

    private bool Equals(NullOrEmptyUnawareString other)
    {
      // other is never null here, because the only caller checks the type first.
      return string.Equals(this.Value, other.Value);
    }

    /// <summary>Determines whether the specified <see cref="System.Object" />, is equal to this instance.</summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns><c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      // For two non-null instances this gives the same result as ==.
      return obj is NullOrEmptyUnawareString && this.Equals((NullOrEmptyUnawareString)obj);
    }

    /// <summary>Returns a hash code for this instance.</summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
    public override int GetHashCode()
    {
      // A null Value hashes to 0, which agrees with Equals treating two null Values as equal;
      // because Value is settable, changing it changes the hash code.
      if (this.Value == null)
      {
        return 0;
      }

      return this.Value.GetHashCode();
    }
  }
}
