// Stand-in for Torderel.Framework (settings dialog): a node of the settings dialog's tree; a page
// node shows a smart part of a work item.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public interface ISettingsDialogItem
    {
        string Description { get; set; }

        ISettingsDialogItem AddItem(string key, string name, ISettingsDialogSmartPart smartPart, WorkItem workItem);
    }
}
