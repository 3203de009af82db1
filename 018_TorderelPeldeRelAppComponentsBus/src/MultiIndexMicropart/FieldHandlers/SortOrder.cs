/*
 * Sort keys for numbers kept as text (client and cost centre numbers): whole numbers sort by
 * value (2 before 10), ahead of any other text, which sorts as it is.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    using System.Globalization;

    internal static class SortOrder
    {
        public static string OrderByNumbering(string number)
        {
            long value;
            return long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out value)
                ? value.ToString("D20", CultureInfo.InvariantCulture)
                : "~" + number;
        }
    }
}
