// Stand-in for Torderel.Framework (command bars): hands out the command bar host of a key.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.CommandBars
{
    public interface ICommandBarManager
    {
        ICommandBarHost GetHost(string hostKey, WorkItem workItem);
    }
}
