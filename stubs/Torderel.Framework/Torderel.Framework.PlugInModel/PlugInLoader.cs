// Stand-in for Torderel.Framework (plug-in model): loads a plug-in assembly into a work item: each
// class marked [Service(typeof(I))] becomes the service I, built with its dependencies on its
// first request, and each IPlugIn class is built in the work item and returned for the host to
// connect. The work items a plug-in offers for an extension point ([WorkItem(typeof(T))]) are
// built in the work item on request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PlugInModel
{
    public static class PlugInLoader
    {
        public static void RegisterServices(WorkItem workItem, Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
            {
                foreach (ServiceAttribute service in type.GetCustomAttributes(typeof(ServiceAttribute), false))
                {
                    var serviceType = service.RegisterAs ?? type;
                    if (workItem.Services.Get(serviceType, false) == null)
                        workItem.Services.AddOnDemand(type, serviceType);
                }
            }
        }

        public static IList<IPlugIn> Load(WorkItem workItem, params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
                RegisterServices(workItem, assembly);
            return assemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IPlugIn).IsAssignableFrom(t))
                .Select(t => (IPlugIn)workItem.Items.AddNew(t))
                .ToList();
        }

        public static IList<T> GetExtensions<T>(WorkItem workItem, params Assembly[] assemblies) where T : class
        {
            return assemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && typeof(WorkItem).IsAssignableFrom(t)
                    && t.GetCustomAttributes(typeof(WorkItemAttribute), false).Cast<WorkItemAttribute>().Any(w => w.Extends == typeof(T)))
                .Select(t => (T)(object)workItem.WorkItems.AddNew(t))
                .ToList();
        }
    }
}
