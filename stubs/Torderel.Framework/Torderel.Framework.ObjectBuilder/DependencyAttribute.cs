// Stand-in for Torderel.Framework (object builder): a parameter or property filled from the
// work item's registered dependencies (by type and name), or created when absent.
using System;

namespace Torderel.Framework.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute()
        {
            NotPresentBehavior = NotPresentBehavior.ReturnNull;
        }

        public string Name { get; set; }

        public NotPresentBehavior NotPresentBehavior { get; set; }
    }
}
