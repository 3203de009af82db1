// Stand-in for Torderel.Framework (work-item model): marks a work-item class that a plug-in offers
// to its host, registered under a type (an extension point such as IIndexMaskProvider, given
// directly or as Extends) or under an id.
using System;

namespace Torderel.Framework.WorkItemModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class WorkItemAttribute : Attribute
    {
        public WorkItemAttribute()
        {
        }

        public WorkItemAttribute(Type registerAs)
        {
            Extends = registerAs;
        }

        public WorkItemAttribute(string id)
        {
            Id = id;
        }

        public Type Extends { get; set; }

        public string Id { get; private set; }
    }
}
