// Stand-in for Torderel.Framework (work-item model): the life-cycle state of a work item.
namespace Torderel.Framework.WorkItemModel
{
    public enum WorkItemStatus
    {
        Inactive,
        Active,
        Terminated,
        Disposed
    }
}
