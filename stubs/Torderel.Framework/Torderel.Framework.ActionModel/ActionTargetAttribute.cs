// Stand-in for Torderel.Framework (action model): marks the method that executes the action of the key.
using System;

namespace Torderel.Framework.ActionModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ActionTargetAttribute : Attribute
    {
        public ActionTargetAttribute(string actionKey)
        {
            ActionKey = actionKey;
        }

        public string ActionKey { get; private set; }
    }
}
