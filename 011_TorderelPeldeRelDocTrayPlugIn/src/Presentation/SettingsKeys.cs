/*
 * Keys for stored settings; the grid key uses a GridSettings prefix, unlike the two
 * PeldeRel.Settings keys.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class SettingsKeys
    {
        public const string GlobalSettings = "PeldeRel.Settings.GlobalSettings";

        public const string DataQualityMessageList = "GridSettings.DataQualityMessageList";

        public const string FilterFieldItemSelector = "PeldeRel.Settings.FilterFieldItemSelector";
    }
}
