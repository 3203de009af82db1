// Stand-in for Torderel.Framework (work-item model): the services of a work item, keyed by the
// type they are registered under; a lookup falls back to the parent work item's services. A service
// added on demand is built (with its dependencies from the owning work item) on its first request.
using System;
using System.Collections.Generic;

namespace Torderel.Framework.WorkItemModel
{
    public class ServiceCollection
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public ServiceCollection(ServiceCollection parent)
        {
            Parent = parent;
        }

        public ServiceCollection Parent { get; set; }

        public WorkItem Owner { get; set; }

        private sealed class OnDemand
        {
            public Type ImplementationType;
        }

        public void AddOnDemand(Type implementationType, Type serviceType)
        {
            Add(serviceType ?? implementationType, new OnDemand { ImplementationType = implementationType });
        }

        public void AddOnDemand<TService>()
        {
            AddOnDemand(typeof(TService), typeof(TService));
        }

        public void AddOnDemand<TImplementation, TService>()
        {
            AddOnDemand(typeof(TImplementation), typeof(TService));
        }

        public TService AddNew<TService>()
        {
            return AddNew<TService, TService>();
        }

        public TService AddNew<TImplementation, TService>()
        {
            AddOnDemand(typeof(TImplementation), typeof(TService));
            return Get<TService>(true);
        }

        private object Materialize(Type serviceType, object service)
        {
            var onDemand = service as OnDemand;
            if (onDemand == null)
                return service;
            lock (onDemand)
            {
                object current;
                lock (_services)
                    _services.TryGetValue(serviceType, out current);
                if (!(current is OnDemand))
                    return current;
                var built = WorkItemBuilder.Create(Owner, onDemand.ImplementationType, null);
                lock (_services)
                {
                    foreach (var key in new List<Type>(_services.Keys))
                        if (ReferenceEquals(_services[key], onDemand))
                            _services[key] = built;
                }
                WorkItemBuilder.BuildUp(Owner, built, null);
                return built;
            }
        }

        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof(TService), serviceInstance);
        }

        public void Add(Type serviceType, object serviceInstance)
        {
            if (serviceType == null) throw new ArgumentNullException("serviceType");
            if (serviceInstance == null) throw new ArgumentNullException("serviceInstance");
            lock (_services)
            {
                if (_services.ContainsKey(serviceType))
                    throw new ArgumentException("A service of type " + serviceType.FullName + " is already registered.");
                _services.Add(serviceType, serviceInstance);
            }
        }

        public void Remove<TService>()
        {
            lock (_services)
                _services.Remove(typeof(TService));
        }

        public bool Contains(Type serviceType)
        {
            lock (_services)
                if (_services.ContainsKey(serviceType))
                    return true;
            return Parent != null && Parent.Contains(serviceType);
        }

        public bool Contains<TService>()
        {
            return Get(typeof(TService), false) != null;
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        public object Get(Type serviceType, bool ensureExists)
        {
            object service;
            lock (_services)
                _services.TryGetValue(serviceType, out service);
            service = Materialize(serviceType, service);
            if (service == null && Owner != null && typeof(WorkItem).IsAssignableFrom(serviceType) && serviceType.IsInstanceOfType(Owner))
                service = Owner;
            if (service == null && Parent != null)
                service = Parent.Get(serviceType, false);
            if (service == null && ensureExists)
                throw new InvalidOperationException("Service " + serviceType.FullName + " is not registered.");
            return service;
        }
    }
}
