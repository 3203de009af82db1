// Stand-in for Torderel.Framework (plug-in model): marks a class that the plug-in loader registers
// as a service of the given type, built on its first request.
using System;

namespace Torderel.Framework.PlugInModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute()
        {
        }

        public ServiceAttribute(Type registerAs)
        {
            RegisterAs = registerAs;
        }

        public Type RegisterAs { get; private set; }

        public bool AddOnDemand { get; set; }
    }
}
