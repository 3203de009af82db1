// Stand-in for Torderel.Framework (event model): the exceptions that the subscribers of one event
// topic threw while it was fired.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Torderel.Framework.EventModel
{
    [Serializable]
    public class EventTopicException : Exception
    {
        public EventTopicException(string topic, IList<Exception> exceptions)
            : base("One or more subscribers of the event topic " + topic + " threw an exception.")
        {
            Exceptions = new ReadOnlyCollection<Exception>(exceptions ?? new List<Exception>());
        }

        public ReadOnlyCollection<Exception> Exceptions { get; private set; }
    }
}
