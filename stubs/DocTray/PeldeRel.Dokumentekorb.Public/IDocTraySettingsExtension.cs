// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): a plug-in's pages in the
// tray's settings dialog: load them under a node, switch, save, reset, dispose.
using Torderel.Framework.MicroParts.SettingsDialog;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTraySettingsExtension
    {
        void LoadSettingsWorkItems(ISettingsDialogItem settingsDialogItem);

        void UpdateSettingsPage(string key);

        void SaveSettings();

        void ResetAllSettings();

        void DisposeSettingsWorkItems();
    }
}
