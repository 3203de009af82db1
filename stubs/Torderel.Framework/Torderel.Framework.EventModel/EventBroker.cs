// Stand-in for Torderel.Framework (event model): joins published events to subscriber methods by
// topic within one root work item. Subscribers are called on the publishing thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torderel.Framework.EventModel
{
    public class EventBroker
    {
        private sealed class Relay
        {
            public EventBroker Broker;
            public string Topic;

            public void Raise(object sender, EventArgs e)
            {
                Broker.Fire(Topic, sender, e);
            }
        }

        private readonly Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>> _subscribers =
            new Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>>(StringComparer.OrdinalIgnoreCase);

        public void Register(object item)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var eventInfo in item.GetType().GetEvents(flags))
            {
                foreach (EventPublicationAttribute publication in eventInfo.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                {
                    var relay = new Relay { Broker = this, Topic = publication.Topic };
                    var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, relay, typeof(Relay).GetMethod("Raise"));
                    eventInfo.GetAddMethod(true).Invoke(item, new object[] { handler });
                }
            }
            foreach (var method in item.GetType().GetMethods(flags))
            {
                foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                {
                    lock (_subscribers)
                    {
                        List<KeyValuePair<WeakReference, MethodInfo>> list;
                        if (!_subscribers.TryGetValue(subscription.Topic, out list))
                            _subscribers.Add(subscription.Topic, list = new List<KeyValuePair<WeakReference, MethodInfo>>());
                        list.Add(new KeyValuePair<WeakReference, MethodInfo>(new WeakReference(item), method));
                    }
                }
            }
        }

        public void Unregister(object item)
        {
            lock (_subscribers)
                foreach (var list in _subscribers.Values)
                    list.RemoveAll(p => !p.Key.IsAlive || ReferenceEquals(p.Key.Target, item));
        }

        public void Fire(string topic, object sender, EventArgs e)
        {
            List<KeyValuePair<WeakReference, MethodInfo>> targets;
            lock (_subscribers)
            {
                List<KeyValuePair<WeakReference, MethodInfo>> list;
                targets = _subscribers.TryGetValue(topic, out list) ? list.ToList() : new List<KeyValuePair<WeakReference, MethodInfo>>();
            }
            foreach (var target in targets)
            {
                var subscriber = target.Key.Target;
                if (subscriber == null)
                    continue;
                try
                {
                    target.Value.Invoke(subscriber, target.Value.GetParameters().Length == 0 ? new object[0] : new[] { sender, e });
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException ?? ex;
                }
            }
        }
    }
}
