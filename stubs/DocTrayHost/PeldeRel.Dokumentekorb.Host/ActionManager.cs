// Stand-in for the document-tray host's action manager: keeps the action contexts that work items
// publish, and executes an action by key through the context's [ActionStatus]/[ActionTarget]
// methods, as the host's buttons do; the views bind their controls to its actions by key.
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;

namespace PeldeRel.Dokumentekorb.Host
{
    public sealed class ActionManager : IActionSourceHost, IActionManager
    {
        private readonly List<object> contexts = new List<object>();
        private readonly List<Action> statusBindings = new List<Action>();

        [EventSubscription("topic://IActionManager/ActivateActionContext")]
        public void OnActivateActionContext(object sender, ActionContextEventArgs e)
        {
            if (e.ActionContext != null && !contexts.Contains(e.ActionContext))
                contexts.Add(e.ActionContext);
        }

        [EventSubscription("topic://IActionManager/RemoveActionContext")]
        public void OnRemoveActionContext(object sender, ActionContextEventArgs e)
        {
            contexts.Remove(e.ActionContext);
        }

        public void QueryStatus(object actionContext)
        {
            foreach (var binding in statusBindings.ToList())
                binding();
        }

        public IActionSource GetActionSource(string actionKey)
        {
            return new ActionSource(this, actionKey);
        }

        public bool IsActive { get; set; } = true;

        private readonly Dictionary<string, IActionSourceHost> sourceHosts = new Dictionary<string, IActionSourceHost>();

        /// <summary>
        /// A work item's own action source host by id; its actions run through this manager's contexts.
        /// </summary>
        public IActionSourceHost AddNewActionSourceHost(string id, Torderel.Framework.WorkItemModel.WorkItem workItem)
        {
            var host = new SourceHost(this);
            sourceHosts[id] = host;
            return host;
        }

        public void RemoveActionSourceHost(IActionSourceHost actionSourceHost, Torderel.Framework.WorkItemModel.WorkItem workItem)
        {
            foreach (var pair in sourceHosts.Where(p => p.Value == actionSourceHost).ToList())
                sourceHosts.Remove(pair.Key);
        }

        private sealed class SourceHost : IActionSourceHost
        {
            private readonly ActionManager manager;

            public SourceHost(ActionManager manager)
            {
                this.manager = manager;
            }

            public bool IsActive { get; set; }

            public IActionSource GetActionSource(string actionKey)
            {
                return manager.GetActionSource(actionKey);
            }
        }

        /// <summary>
        /// The status of the action: executable when a context serves it and its status methods say so.
        /// </summary>
        public CommandStatusQueryResult QueryStatus(string actionKey)
        {
            var status = new CommandStatusQueryResult();
            foreach (var context in contexts.ToList())
            {
                var methods = context.GetType().GetMethods();
                if (!methods.Any(m => m.GetCustomAttributes(typeof(ActionTargetAttribute), true).Cast<ActionTargetAttribute>().Any(a => a.ActionKey == actionKey)))
                    continue;
                foreach (var statusMethod in methods.Where(m => m.GetCustomAttributes(typeof(ActionStatusAttribute), true).Cast<ActionStatusAttribute>().Any(a => a.ActionKey == actionKey)))
                    statusMethod.Invoke(context, new object[] { status });
                break;
            }
            return status;
        }

        /// <summary>
        /// Executes the action when a context serves it and its status says it is executable.
        /// </summary>
        public bool Execute(string actionKey)
        {
            foreach (var context in contexts.ToList())
            {
                var methods = context.GetType().GetMethods();
                var target = methods.FirstOrDefault(m => m.GetCustomAttributes(typeof(ActionTargetAttribute), true).Cast<ActionTargetAttribute>().Any(a => a.ActionKey == actionKey));
                if (target == null)
                    continue;
                if (!QueryStatus(actionKey).Executable)
                    return false;
                target.Invoke(context, new object[0]);
                return true;
            }
            return false;
        }
    
        private sealed class ActionSource : IActionSource
        {
            private readonly ActionManager manager;
            private readonly string actionKey;

            public ActionSource(ActionManager manager, string actionKey)
            {
                this.manager = manager;
                this.actionKey = actionKey;
            }

            public void AddNewActionStatusBinding(object target, string targetProperty, string statusProperty)
            {
                Action apply = () => target.GetType().GetProperty(targetProperty).SetValue(target, typeof(CommandStatusQueryResult).GetProperty(statusProperty).GetValue(manager.QueryStatus(actionKey)));
                manager.statusBindings.Add(apply);
                apply();
            }

            public void AddNewActionTargetBinding(object target, string eventName)
            {
                var eventInfo = target.GetType().GetEvent(eventName);
                EventHandler handler = (sender, e) => manager.Execute(actionKey);
                eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, handler.Target, handler.Method));
            }
        }
    }
}
