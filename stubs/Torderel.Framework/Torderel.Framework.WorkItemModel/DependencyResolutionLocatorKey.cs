// Stand-in for Torderel.Framework (work-item model): the type and name a dependency is registered under.
using System;

namespace Torderel.Framework.WorkItemModel
{
    public sealed class DependencyResolutionLocatorKey : IEquatable<DependencyResolutionLocatorKey>
    {
        public DependencyResolutionLocatorKey(Type type, string id)
        {
            Type = type;
            ID = id;
        }

        public Type Type { get; private set; }

        public string ID { get; private set; }

        public bool Equals(DependencyResolutionLocatorKey other)
        {
            return other != null && other.Type == Type && other.ID == ID;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DependencyResolutionLocatorKey);
        }

        public override int GetHashCode()
        {
            return (Type == null ? 0 : Type.GetHashCode()) ^ (ID ?? string.Empty).GetHashCode();
        }
    }
}
