// Stand-in for Torderel.Framework (action model): marks a class whose members serve actions, within a scope ("WorkItem").
using System;

namespace Torderel.Framework.ActionModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ActionContextAttribute : Attribute
    {
        public ActionContextAttribute(string scope)
        {
            Scope = scope;
        }

        public string Scope { get; private set; }
    }
}
