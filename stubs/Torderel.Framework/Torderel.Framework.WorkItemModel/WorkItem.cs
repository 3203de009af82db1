// Stand-in for Torderel.Framework (work-item model): a container of services shared by the parts
// of an application; child work items see the services of their parents. It also owns objects
// (Items), child work items (WorkItems) and named state, and builds the objects added to it.
using System;
using Torderel.Framework.EventModel;

namespace Torderel.Framework.WorkItemModel
{
    public class WorkItem : IDisposable
    {
        private WorkItem _parent;
        private EventBroker _eventBroker;

        public WorkItem()
        {
            Services = new ServiceCollection(null);
            Services.Owner = this;
            Items = new ManagedObjectCollection<object>(this);
            WorkItems = new ManagedObjectCollection<WorkItem>(this);
            State = new State();
            Workspaces = new WorkspaceCollection(this);
            ID = Guid.NewGuid().ToString();
        }

        public WorkItem Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                Services.Parent = value == null ? null : value.Services;
            }
        }

        public ServiceCollection Services { get; }
        public Torderel.Framework.RemoteServiceModel.RemoteServiceCollection RemoteServices { get; } = new Torderel.Framework.RemoteServiceModel.RemoteServiceCollection();

        public string ID { get; set; }

        public WorkItem RootWorkItem
        {
            get { return _parent == null ? this : _parent.RootWorkItem; }
        }

        public ManagedObjectCollection<object> Items { get; private set; }

        public ManagedObjectCollection<WorkItem> WorkItems { get; private set; }

        /// <summary>
        /// The views among the work item's objects, by id.
        /// </summary>
        public ManagedObjectCollection<object> SmartParts
        {
            get { return Items; }
        }

        public State State { get; private set; }

        public WorkspaceCollection Workspaces { get; private set; }

        public WorkItemStatus Status { get; private set; }

        public EventBroker EventBroker
        {
            get { return _parent == null ? (_eventBroker ?? (_eventBroker = new EventBroker())) : RootWorkItem.EventBroker; }
        }

        public void Run()
        {
            OnRunStarted();
        }

        protected virtual void OnRunStarted()
        {
        }

        // Called once the builder has injected the work item's dependencies.
        internal void InitializeBuiltUp()
        {
            OnInitialized();
        }

        protected virtual void OnInitialized()
        {
        }

        public void Activate()
        {
            Status = WorkItemStatus.Active;
            OnActivated();
        }

        protected virtual void OnActivated()
        {
        }

        public void Deactivate()
        {
            Status = WorkItemStatus.Inactive;
            OnDeactivated();
        }

        protected virtual void OnDeactivated()
        {
        }

        public void Terminate()
        {
            if (Status == WorkItemStatus.Terminated)
                return;
            var terminating = new System.ComponentModel.CancelEventArgs();
            OnTerminating(terminating);
            if (terminating.Cancel)
                return;
            OnTerminating();
            foreach (var child in WorkItems)
                child.Value.Terminate();
            foreach (var item in Items)
                WorkItemBuilder.TearDown(this, item.Value);
            Status = WorkItemStatus.Terminated;
            if (_parent != null && _parent.WorkItems.Contains(this))
                _parent.WorkItems.Remove(this);
            OnTerminated();
        }

        /// <summary>
        /// Called first when the work item is to end; setting Cancel keeps it running.
        /// </summary>
        protected virtual void OnTerminating(System.ComponentModel.CancelEventArgs e)
        {
        }

        protected virtual void OnTerminating()
        {
        }

        protected virtual void OnTerminated()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Terminate();
        }
    }
}
