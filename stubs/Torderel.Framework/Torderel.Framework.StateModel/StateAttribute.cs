// Stand-in for Torderel.Framework (work-item model): a property bound to a named state entry of
// the work item that builds the object.
using System;

namespace Torderel.Framework.StateModel
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class StateAttribute : Attribute
    {
        public StateAttribute(string stateKey)
        {
            StateKey = stateKey;
        }

        public string StateKey { get; private set; }
    }
}
