// Stand-in for Torderel.Framework (smart parts): the smart part manager service.
using System;
using System.Linq;
using System.Reflection;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    /// <summary>
    /// Creates smart parts: by type, by the key of their [SmartPart] attribute, or by an interface
    /// that a [SmartPart(typeof(...))] class serves. The new view is added to the work item's items,
    /// which fills its dependencies; its data bindings follow their sources' change notices
    /// (BindingChangeNotices). A view that is no ISmartPart comes back in an adapter.
    /// </summary>
    public class SmartPartManager : ISmartPartManager
    {
        public ISmartPart AddNewSmartPart(string id, Type smartPartType, WorkItem workItem)
        {
            if (smartPartType == null)
                throw new ArgumentNullException(nameof(smartPartType));
            if (smartPartType.IsInterface || smartPartType.IsAbstract)
                smartPartType = FindType(a => a.SmartPartType == smartPartType, t => smartPartType.IsAssignableFrom(t));
            var view = workItem.Items.AddNew(smartPartType, id);
            Torderel.Framework.Windows.Forms.BindingChangeNotices.Follow(view as System.Windows.Forms.Control);
            return view as ISmartPart ?? new SmartPartAdapter(view);
        }

        public ISmartPart AddNewSmartPart(string id, string smartPartKey, WorkItem workItem)
        {
            var type = FindType(a => a.Key == smartPartKey, t => t.FullName == smartPartKey);
            return AddNewSmartPart(id, type, workItem);
        }

        public TSmartPart AddNewSmartPart<TSmartPart>(string id, WorkItem workItem)
        {
            var smartPart = AddNewSmartPart(id, typeof(TSmartPart), workItem);
            return (TSmartPart)(smartPart is TSmartPart ? smartPart : smartPart.PlatformObject);
        }

        /// <summary>
        /// Takes the view out of the work item's items and disposes it.
        /// </summary>
        public void RemoveSmartPart(ISmartPart smartPart, WorkItem workItem)
        {
            var view = smartPart.IsAdapter ? smartPart.PlatformObject : smartPart;
            workItem.Items.Remove(view);
            (view as IDisposable)?.Dispose();
        }

        private static Type FindType(Func<SmartPartAttribute, bool> byAttribute, Func<Type, bool> byType)
        {
            Type fallback = null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract))
                {
                    var attributes = type.GetCustomAttributes(typeof(SmartPartAttribute), false).Cast<SmartPartAttribute>().ToList();
                    if (attributes.Any(byAttribute))
                        return type;
                    if (fallback == null && attributes.Count > 0 && byType(type))
                        fallback = type;
                }
            }
            if (fallback == null)
                throw new InvalidOperationException("No smart part is registered for the request.");
            return fallback;
        }
    }
}
