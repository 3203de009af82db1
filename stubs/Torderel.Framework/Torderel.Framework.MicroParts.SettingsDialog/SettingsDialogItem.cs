// Stand-in for Torderel.Framework (settings dialog): a node of the settings dialog's tree with its
// child nodes, and the page (smart part and work item) it shows.
using System.Collections.Generic;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public class SettingsDialogItem : ISettingsDialogItem
    {
        public SettingsDialogItem(string key, string name, ISettingsDialogSmartPart smartPart, WorkItem workItem)
        {
            Key = key;
            Name = name;
            SmartPart = smartPart;
            WorkItem = workItem;
        }

        public string Key { get; private set; }

        public string Name { get; private set; }

        public string Description { get; set; }

        public ISettingsDialogSmartPart SmartPart { get; private set; }

        public WorkItem WorkItem { get; private set; }

        public IList<SettingsDialogItem> Items { get; } = new List<SettingsDialogItem>();

        public ISettingsDialogItem AddItem(string key, string name, ISettingsDialogSmartPart smartPart, WorkItem workItem)
        {
            var item = new SettingsDialogItem(key, name, smartPart, workItem);
            Items.Add(item);
            return item;
        }
    }
}
