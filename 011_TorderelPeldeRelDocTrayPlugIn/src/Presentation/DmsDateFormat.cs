/*
 * Custom .NET date formats: dd.MM.yyyy, the same plus 24-hour time, and the six-digit ddMMyy for
 * accounting.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class DmsDateFormat
    {
        public const string Standard = "dd.MM.yyyy";

        public const string HoursAndMinutes = "dd.MM.yyyy, HH:mm";

        public const string Accounting = "ddMMyy";
    }
}
