// Stand-in for Torderel.Framework (object builder): marks the constructor the builder calls.
using System;

namespace Torderel.Framework.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }
}
