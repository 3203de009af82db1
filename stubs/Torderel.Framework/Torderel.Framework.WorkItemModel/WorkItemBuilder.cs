// Stand-in for Torderel.Framework (object builder): creates objects and fills their marked
// constructor parameters and properties from a work item (services, dependencies, new objects,
// state), and joins their published and subscribed events and their [StateChanged] methods to the
// work item's state.
using System;
using System.Linq;
using Torderel.Framework.StateModel;
using System.Reflection;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceModel;

namespace Torderel.Framework.WorkItemModel
{
    internal static class WorkItemBuilder
    {
        public static object Create(WorkItem workItem, Type type, string id)
        {
            var constructors = type.GetConstructors();
            var constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                              ?? (constructors.Length == 1 ? constructors[0] : constructors.FirstOrDefault(c => c.GetParameters().Length == 0));
            if (constructor == null)
                throw new InvalidOperationException("No constructor to build " + type.FullName + ".");
            var arguments = constructor.GetParameters()
                .Select(p => Resolve(workItem, p.ParameterType, p.GetCustomAttributes(true), p.Name)).ToArray();
            object item;
            try
            {
                item = constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException ?? ex;
            }
            var child = item as WorkItem;
            if (child != null && !ReferenceEquals(child, workItem))
            {
                child.Parent = workItem;
                if (id != null)
                    child.ID = id;
            }
            return item;
        }

        public static void BuildUp(WorkItem workItem, object item, string id)
        {
            var child = item as WorkItem;
            if (child != null && !ReferenceEquals(child, workItem) && child.Parent == null)
            {
                child.Parent = workItem;
                if (id != null)
                    child.ID = id;
            }
            var context = child ?? workItem;
            foreach (var property in item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attributes = property.GetCustomAttributes(true);
                if (!property.CanWrite || !attributes.Any(IsInjection) || property.GetIndexParameters().Length > 0)
                    continue;
                var stateAttribute = attributes.OfType<StateAttribute>().FirstOrDefault();
                var value = stateAttribute != null ? context.State[stateAttribute.StateKey] : Resolve(context, property.PropertyType, attributes, property.Name);
                if (value != null)
                    property.SetValue(item, value, null);
            }
            foreach (var method in item.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (StateChangedAttribute stateChanged in method.GetCustomAttributes(typeof(StateChangedAttribute), true))
                {
                    var handler = method;
                    var key = stateChanged.StateKey;
                    context.State.StateChanged += (sender, e) =>
                    {
                        if (e.Key == key)
                            handler.Invoke(item, handler.GetParameters().Length == 0 ? new object[0] : new[] { sender, e });
                    };
                }
            }
            workItem.RootWorkItem.EventBroker.Register(item);
            if (child != null && !ReferenceEquals(child, workItem))
                child.InitializeBuiltUp();
            var builtUp = item as IBuilderAware;
            if (builtUp != null)
                builtUp.OnBuiltUp(id);
        }

        public static void TearDown(WorkItem workItem, object item)
        {
            workItem.RootWorkItem.EventBroker.Unregister(item);
            var builtUp = item as IBuilderAware;
            if (builtUp != null)
                builtUp.OnTearingDown();
        }

        private static bool IsInjection(object attribute)
        {
            return attribute is ServiceDependencyAttribute || attribute is DependencyAttribute || attribute is CreateNewAttribute || attribute is StateAttribute;
        }

        private static object Resolve(WorkItem workItem, Type type, object[] attributes, string name)
        {
            var service = attributes.OfType<ServiceDependencyAttribute>().FirstOrDefault();
            if (service != null)
                return workItem.Services.Get(service.Type ?? type, service.Required);
            if (attributes.OfType<CreateNewAttribute>().Any())
                return workItem.Items.AddNew(type);
            var state = attributes.OfType<StateAttribute>().FirstOrDefault();
            if (state != null)
                return workItem.State[state.StateKey];
            var dependency = attributes.OfType<DependencyAttribute>().FirstOrDefault();
            if (type.IsInstanceOfType(workItem))
                return workItem;
            for (var current = workItem; current != null; current = current.Parent)
            {
                var found = current.Items.FindDependency(type, dependency != null ? dependency.Name : null)
                            ?? (dependency != null && dependency.Name == null ? current.Items.FindByType<object>().FirstOrDefault(type.IsInstanceOfType) : null);
                if (found != null)
                    return found;
            }
            if (dependency != null && dependency.NotPresentBehavior == NotPresentBehavior.CreateNew)
                return workItem.Items.AddNew(type, dependency.Name);
            if (dependency != null && dependency.NotPresentBehavior == NotPresentBehavior.Throw)
                throw new InvalidOperationException("Dependency " + type.FullName + " " + dependency.Name + " not found.");
            return dependency == null ? workItem.Services.Get(type, false) : null;
        }
    }
}
