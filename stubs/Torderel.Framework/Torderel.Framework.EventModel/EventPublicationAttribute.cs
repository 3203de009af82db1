// Stand-in for Torderel.Framework (event model): an event whose raising is published under a topic.
using System;

namespace Torderel.Framework.EventModel
{
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic) : this(topic, PublicationScope.Global)
        {
        }

        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
            Scope = scope;
        }

        public string Topic { get; private set; }

        public PublicationScope Scope { get; private set; }
    }
}
