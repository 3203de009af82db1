// Stand-in for Torderel.Framework (settings dialog micro part): a page of the settings dialog.
using Torderel.Framework.SettingsModel;

namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public interface ISettingsDialogSmartPart
    {
        ISettings OptionsSettings { get; }

        void SaveSettings();

        void ResetSettings();

        void DiscardSettings();
    }
}
