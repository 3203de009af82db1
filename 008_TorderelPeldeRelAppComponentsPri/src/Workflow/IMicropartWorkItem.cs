/*
 * A micropart's work item as seen by its service: the service starts and ends it as a work item.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts
{
    using Torderel.Framework.WorkItemModel;

    public interface IMicropartWorkItem
    {
        WorkItem AsWorkItem();
    }
}
