/*
 * Gives a work item what the application components resolve through it: the framework's
 * configuration, plug-ins, messages, resources, work items and type catalog, the [Service] classes of this assembly and the
 * [DmsService] classes of the DMS data layer (Torderel.PeldeRel.Shared.Base), each built on its
 * first request.
 */
namespace Torderel.PeldeRel.AppComponents.Business
{
    using System.Linq;
    using System.Reflection;
    using Torderel.Framework.Collections;
    using Torderel.Framework.ConfigurationModel;
    using Torderel.Framework.Messages;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ResourceDataModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces;

    /// <summary>
    /// AddTo only fills gaps. Each registration is skipped when the work item already holds a
    /// service of that type, so a second call, or a work item that already has some services, keeps
    /// the existing instances. The framework managers are created at once. The classes found by
    /// scanning are registered to be created on demand. The same work item is returned, so calls
    /// can be chained.
    /// </summary>
    public static class AppComponentsServices
    {
        public static WorkItem AddTo(WorkItem workItem)
        {
            if (!workItem.Services.Contains(typeof(IMessageManager)))
            {
                workItem.Services.Add<IMessageManager>(new MessageManager());
            }

            if (!workItem.Services.Contains(typeof(IResourceDataManager)))
            {
                workItem.Services.Add<IResourceDataManager>(new ResourceDataManager());
            }

            if (!workItem.Services.Contains(typeof(IConfigurationManager)))
            {
                workItem.Services.Add<IConfigurationManager>(new ConfigurationManager());
            }

            if (!workItem.Services.Contains(typeof(IPlugInManager)))
            {
                workItem.Services.Add<IPlugInManager>(new PlugInManager());
            }

            if (!workItem.Services.Contains(typeof(IWorkItemManager)))
            {
                workItem.Services.Add<IWorkItemManager>(new WorkItemManager());
            }

            if (!workItem.Services.Contains(typeof(ITypeCatalog)))
            {
                workItem.Services.Add<ITypeCatalog>(new TypeCatalog());
            }

            // Scans the assembly that holds MasterDataTransferManager; a class with several
            // [Service] attributes is looked at once per attribute.
            foreach (var type in typeof(MasterDataTransferManager).Assembly.GetTypes())
            {
                foreach (ServiceAttribute service in type.GetCustomAttributes(typeof(ServiceAttribute), false))
                {
                    // A null RegisterAs registers the class under its own type; the same key is
                    // checked first so that an existing service is kept.
                    if (!workItem.Services.Contains(service.RegisterAs ?? type))
                    {
                        workItem.Services.AddOnDemand(type, service.RegisterAs);
                    }
                }
            }

            // Loads the data layer assembly by name; if it cannot be loaded, AddTo throws after
            // the framework managers and this assembly's services have already been added.
            foreach (var type in Assembly.Load("Torderel.PeldeRel.Shared.Base").GetTypes())
            {
                foreach (DmsServiceAttribute service in type.GetCustomAttributes(typeof(DmsServiceAttribute), false))
                {
                    // The attribute's Key is the full name of the interface to register under; a
                    // class with no interface of that name is skipped.
                    var serviceType = type.GetInterfaces().FirstOrDefault(i => i.FullName == service.Key);
                    if (serviceType != null && !workItem.Services.Contains(serviceType))
                    {
                        workItem.Services.AddOnDemand(type, serviceType);
                    }
                }
            }

            return workItem;
        }
    }
}
