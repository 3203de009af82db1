// Stand-in for Torderel.Framework (work-item model): the objects a work item owns, by id; adding
// one builds it up (dependencies, services, state, events) in the owning work item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.Framework.WorkItemModel
{
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem _owner;
        private readonly Dictionary<string, TItem> _items = new Dictionary<string, TItem>();
        private readonly Dictionary<DependencyResolutionLocatorKey, object> _dependencies = new Dictionary<DependencyResolutionLocatorKey, object>();

        public ManagedObjectCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public TItem this[string id]
        {
            get { return Get(id); }
        }

        public TItem Add(TItem item)
        {
            return Add(item, null);
        }

        public TItem Add(TItem item, string id)
        {
            if (item == null) throw new ArgumentNullException("item");
            id = id ?? Guid.NewGuid().ToString();
            if (_items.ContainsKey(id))
                throw new ArgumentException("An object with id " + id + " is already in the work item.");
            _items.Add(id, item);
            WorkItemBuilder.BuildUp(_owner, item, id);
            return item;
        }

        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
        {
            return AddNew<TTypeToBuild>(null);
        }

        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
        }

        public TItem AddNew(Type typeToBuild)
        {
            return AddNew(typeToBuild, null);
        }

        public TItem AddNew(Type typeToBuild, string id)
        {
            id = id ?? Guid.NewGuid().ToString();
            var item = (TItem)WorkItemBuilder.Create(_owner, typeToBuild, id);
            _items.Add(id, item);
            WorkItemBuilder.BuildUp(_owner, item, id);
            return item;
        }

        public TItem Get(string id)
        {
            TItem item;
            return id != null && _items.TryGetValue(id, out item) ? item : default(TItem);
        }

        public TTypeToGet Get<TTypeToGet>(string id) where TTypeToGet : TItem
        {
            return (TTypeToGet)Get(id);
        }

        public bool Contains(string id)
        {
            return id != null && _items.ContainsKey(id);
        }

        public bool Contains(TItem item)
        {
            return _items.Values.Contains(item);
        }

        public ICollection<TSearchType> FindByType<TSearchType>()
        {
            return _items.Values.OfType<TSearchType>().ToList();
        }

        public void Remove(TItem item)
        {
            foreach (var pair in _items.Where(p => Equals(p.Value, item)).ToList())
                _items.Remove(pair.Key);
            WorkItemBuilder.TearDown(_owner, item);
        }

        public DependencyResolutionLocatorKey RegisterDependency(Type type, string id, object dependency)
        {
            var key = new DependencyResolutionLocatorKey(type, id);
            _dependencies[key] = dependency;
            return key;
        }

        public void UnregisterDependency(DependencyResolutionLocatorKey key)
        {
            if (key != null)
                _dependencies.Remove(key);
        }

        internal object FindDependency(Type type, string id)
        {
            object dependency;
            if (_dependencies.TryGetValue(new DependencyResolutionLocatorKey(type, id), out dependency))
                return dependency;
            var item = Get(id);
            return item != null && type.IsInstanceOfType(item) ? (object)item : null;
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
