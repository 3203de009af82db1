// Stand-in for Torderel.Framework (workspaces): creates workspaces of a registered kind for a work item.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IWorkspaceManager
    {
        IWorkspace AddNewWorkspace(string id, string workspaceType, WorkItem workItem);

        void RemoveWorkspace(IWorkspace workspace, WorkItem workItem);
    }
}
