/*
 * One settings key for the tray content grid, distinct from the other TrayContent keys.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class GridSettingsKeys
    {
        public const string TrayContent = "GridSettings.TrayContent";
    }
}
