/*
 * Provides two extension comparisons that treat null and empty strings as the same value. One is
 * culture-aware and case-insensitive, the other ordinal and case-insensitive. As extension methods
 * they are static calls, so a null receiver does not throw.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer
{
    using System;

    /// <summary>
    ///     Hilfsklasse für String-Vergleiche.
    /// </summary>
    static class StringExtensions
    {
        /// <summary>
        ///     Vergleich von Zeichenfolgen mit der Eigenschaft InvariantCultureIgnoreCase
        ///     Zur Vermeidung von Fehlern bei der Umwandlung
        ///     Leere oder NULL-Werte werden gleich gesetzt
        /// </summary>
        /// <param name="a">Zeichenfolge A</param>
        /// <param name="b">Zeichenfolge B</param>
        static public bool EqualsEmptyAsNull(this string a, string b)
        {
            // Folding empty to null makes "" and null compare equal. Whitespace is not folded, so
            // " " against null gives false.
            if (string.IsNullOrEmpty(a))
            {
                a = null;
            }
            if (string.IsNullOrEmpty(b))
            {
                b = null;
            }
            // string.Compare returns 0 for two nulls and nonzero when only one side is null, so
            // null against "abc" gives false, while "abc" against "ABC" gives true.
            return string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        /// <summary>
        ///     Vergleich von Guid-Zeichenfolgen mit der Eigenschaft OrdinalIgnoreCase.
        ///     Zum Kompatitviltät der WEB-API.
        ///     Leere oder NULL-Werte werden gleich gesetzt.
        /// </summary>
        /// <param name="a">Zeichenfolge A</param>
        /// <param name="b">Zeichenfolge B</param>
        static public bool GuidEquals(this string a, string b)
        {
            // The same folding as above: "" and null become equal, but a string of spaces does
            // not.
            if (string.IsNullOrEmpty(a))
            {
                a = null;
            }
            if (string.IsNullOrEmpty(b))
            {
                b = null;
            }
            // Ordinal comparison ignores culture and compares characters after case folding, so
            // "6F2a" equals "6f2A", and two nulls are equal.
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
