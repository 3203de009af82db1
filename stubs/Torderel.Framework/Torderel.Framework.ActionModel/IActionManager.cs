// Stand-in for Torderel.Framework (action model): the host's action manager; QueryStatus asks an
// action context's status methods again, so the controls bound to its actions follow.
namespace Torderel.Framework.ActionModel
{
    public interface IActionManager
    {
        void QueryStatus(object actionContext);

        IActionSourceHost AddNewActionSourceHost(string id, WorkItemModel.WorkItem workItem);

        void RemoveActionSourceHost(IActionSourceHost actionSourceHost, WorkItemModel.WorkItem workItem);
    }
}
