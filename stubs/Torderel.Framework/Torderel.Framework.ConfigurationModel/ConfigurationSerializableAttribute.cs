// Stand-in for Torderel.Framework (configuration model): names the type that a configuration
// context is read into for the marked class.
using System;

namespace Torderel.Framework.ConfigurationModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationSerializableAttribute : Attribute
    {
        public ConfigurationSerializableAttribute(Type serializableType)
        {
            SerializableType = serializableType;
        }

        public Type SerializableType { get; private set; }
    }
}
