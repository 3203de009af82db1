// Stand-in for Torderel.Framework (state model): a handler of a changed state entry.
using System;
using Torderel.Framework.EventModel;

namespace Torderel.Framework.StateModel
{
    /// <summary>
    /// Marks a method (object sender, StateChangedEventArgs e) that runs when the state entry of
    /// the key changes in the work item that built the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class StateChangedAttribute : Attribute
    {
        public StateChangedAttribute(string stateKey)
            : this(stateKey, ThreadOption.Publisher)
        {
        }

        public StateChangedAttribute(string stateKey, ThreadOption thread)
        {
            StateKey = stateKey;
            ThreadOption = thread;
        }

        public string StateKey { get; private set; }

        public ThreadOption ThreadOption { get; set; }
    }
}
