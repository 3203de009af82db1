// Stand-in for Torderel.Framework (event model): a method called with (sender, args) when its topic is published.
using System;

namespace Torderel.Framework.EventModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic) : this(topic, ThreadOption.Publisher)
        {
        }

        public EventSubscriptionAttribute(string topic, ThreadOption thread)
        {
            Topic = topic;
            Thread = thread;
        }

        public string Topic { get; private set; }

        public ThreadOption Thread { get; private set; }
    }
}
