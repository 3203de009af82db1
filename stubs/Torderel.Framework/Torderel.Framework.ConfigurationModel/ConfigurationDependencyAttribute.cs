// Stand-in for Torderel.Framework (configuration model): marks a property that takes the
// configuration of the given type, and says what happens when none is stored.
using System;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.Framework.ConfigurationModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ConfigurationDependencyAttribute : Attribute
    {
        public ConfigurationDependencyAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }

        public NotPresentBehavior NotPresentBehavior { get; set; }
    }
}
