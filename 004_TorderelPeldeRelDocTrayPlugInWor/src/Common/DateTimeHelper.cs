/*
 * Writes dates of the index data as German date text and reads them back.
 */
using System;
using System.Globalization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    public static class DateTimeHelper
    {
        private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");

        /// <summary>
        /// A missing date is written as null.
        /// </summary>
        public static string ToDeString(this DateTime? value)
        {
            return value.HasValue ? value.Value.ToString("dd.MM.yyyy", German) : null;
        }

        public static string ToDeShortDateString(this DateTime value)
        {
            return value.ToString("d", German);
        }

        /// <summary>
        /// Leaves the date as it was when the text is no date.
        /// </summary>
        public static bool TryParse(string value, ref DateTime result)
        {
            DateTime parsed;
            if (!TryParse(value, out parsed))
                return false;
            result = parsed;
            return true;
        }

        public static bool TryParse(string value, out DateTime result, DateTimeStyles styles = DateTimeStyles.None)
        {
            return DateTime.TryParse(value, German, styles, out result);
        }
    }
}
