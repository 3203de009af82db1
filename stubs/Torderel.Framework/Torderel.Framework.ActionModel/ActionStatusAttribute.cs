// Stand-in for Torderel.Framework (action model): marks the method that answers whether the action of the key can be executed.
using System;

namespace Torderel.Framework.ActionModel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ActionStatusAttribute : Attribute
    {
        public ActionStatusAttribute(string actionKey)
        {
            ActionKey = actionKey;
        }

        public string ActionKey { get; private set; }
    }
}
