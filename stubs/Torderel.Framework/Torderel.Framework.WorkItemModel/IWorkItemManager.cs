// Stand-in for Torderel.Framework (work-item model): builds the registered work item of a kind below a parent.
using System;

namespace Torderel.Framework.WorkItemModel
{
    public interface IWorkItemManager
    {
        WorkItem GetWorkItem(WorkItem parentWorkItem, Type workItemType);

        WorkItem GetWorkItem(WorkItem parentWorkItem, string key);

        T GetWorkItem<T>(WorkItem parentWorkItem) where T : class;
    }
}
