// Stand-in for Torderel.Framework (presentation model): a work item that belongs to a user interface.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public class UIWorkItem : WorkItem
    {
    }
}
