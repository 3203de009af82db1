// Stand-in for Torderel.Framework (collections): marks a class as an entry of the type catalog,
// registered under a key that is either a type (its full name) or a plain string.
using System;

namespace Torderel.Framework.Collections
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TypeCatalogEntryAttribute : Attribute
    {
        public TypeCatalogEntryAttribute(Type key)
            : this(key == null ? null : key.FullName)
        {
        }

        public TypeCatalogEntryAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
