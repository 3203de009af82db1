// Stand-in for Torderel.Framework (work-item model): the workspaces of a work item by name; a
// lookup falls back to the parent work item's workspaces.
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.WorkItemModel
{
    public class WorkspaceCollection
    {
        private readonly Dictionary<string, IWorkspace> _workspaces = new Dictionary<string, IWorkspace>();
        private readonly WorkItem _owner;

        public WorkspaceCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public IWorkspace this[string name]
        {
            get { return Get(name); }
        }

        public IWorkspace Get(string name)
        {
            IWorkspace workspace;
            if (_workspaces.TryGetValue(name, out workspace))
                return workspace;
            return _owner.Parent == null ? null : _owner.Parent.Workspaces.Get(name);
        }

        public void Add(IWorkspace workspace, string name)
        {
            _workspaces[name] = workspace;
        }

        /// <summary>
        /// Registers a workspace as a dependency of the owning work item, so the objects built in it
        /// get it injected; the key drops it again.
        /// </summary>
        public DependencyResolutionLocatorKey RegisterDependency(System.Type type, string id, object dependency)
        {
            return _owner.Items.RegisterDependency(type, id, dependency);
        }

        public void UnregisterDependency(DependencyResolutionLocatorKey key)
        {
            _owner.Items.UnregisterDependency(key);
        }

        public IEnumerable<T> FindByType<T>()
        {
            return _workspaces.Values.OfType<T>();
        }
    }
}
