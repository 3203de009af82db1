// Stand-in for Torderel.Framework (item selector micro part): the work item that runs an item
// selector (pick entries from a source list into a target list) in a workspace.
using System.Timers;
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    public interface IItemSelectorWorkItem
    {
        IItemSelectorData DataItem { get; }

        string SettingsKey { get; set; }

        ItemSelectorOptions Options { get; set; }

        Timer Timer { get; }

        void Run(IWorkspace workspace, ItemSelectorOptions options, string smartPartName);
    }
}
