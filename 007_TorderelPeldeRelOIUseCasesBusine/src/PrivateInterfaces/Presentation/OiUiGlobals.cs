/*
 * Shared texts of the office-integration user interface.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using System.Globalization;

    public static class OiUiGlobals
    {
        public const string Title = "PELDEREL classic Office Integration";

        public static class Messages
        {
            /// <summary>The DMS message number as it heads a message, e.g. "DMS-OI-0051".</summary>
            public static string MakeMessageNumber(int number)
            {
                return string.Format(CultureInfo.InvariantCulture, "DMS-OI-{0:0000}", number);
            }
        }
    }
}
