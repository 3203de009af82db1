/*
 * Reads and writes the office-integration settings file and finds an application's component in it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOiSettingsService
    {
        OiSettings OiSettings { get; }

        OiSettings ReadOiSettings();

        void WriteOiSettings(OiSettings settings);

        OfficeComponent GetOfficeComponent(OiApplication application, OiSettings settings = null);
    }
}
