// Stand-in for Torderel.Framework (work-item model): builds a work item below a parent. The kind
// is a work item class, an interface or key under which the type catalog holds the class, or an
// interface that one work item class of the loaded assemblies implements.
using System;
using System.Linq;
using Torderel.Framework.Collections;

namespace Torderel.Framework.WorkItemModel
{
    public class WorkItemManager : IWorkItemManager
    {
        public WorkItem GetWorkItem(WorkItem parentWorkItem, Type workItemType)
        {
            var type = workItemType.IsAbstract ? new TypeCatalog().GetRegisteredType(workItemType) ?? Implementation(workItemType) : workItemType;
            return type == null ? null : parentWorkItem.WorkItems.AddNew(type);
        }

        public WorkItem GetWorkItem(WorkItem parentWorkItem, string key)
        {
            var type = new TypeCatalog().GetRegisteredType(key);
            return type == null ? null : parentWorkItem.WorkItems.AddNew(type);
        }

        public T GetWorkItem<T>(WorkItem parentWorkItem) where T : class
        {
            return GetWorkItem(parentWorkItem, typeof(T)) as T;
        }

        private static Type Implementation(Type workItemType)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
            }).FirstOrDefault(t => !t.IsAbstract && typeof(WorkItem).IsAssignableFrom(t) && workItemType.IsAssignableFrom(t));
        }
    }
}
