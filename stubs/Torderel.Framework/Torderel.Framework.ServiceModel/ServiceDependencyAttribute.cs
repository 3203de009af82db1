// Stand-in for Torderel.Framework (service model): a parameter or property filled with the
// service of its type from the work item.
using System;

namespace Torderel.Framework.ServiceModel
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        public ServiceDependencyAttribute()
        {
            Required = true;
        }

        public bool Required { get; set; }

        public Type Type { get; set; }
    }
}
