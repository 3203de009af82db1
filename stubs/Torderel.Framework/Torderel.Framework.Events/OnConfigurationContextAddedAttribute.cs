// Stand-in for Torderel.Framework (events): marks the handler called when a configuration context
// is added to the configuration manager.
using System;

namespace Torderel.Framework.Events
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OnConfigurationContextAddedAttribute : Attribute
    {
    }
}
