// Stand-in for Torderel.Framework (settings dialog micro part): a node of the settings dialog's tree.
namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public interface ISettingsDialogItem
    {
        string Description { get; set; }
    }
}
