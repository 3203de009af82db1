// Stand-in for Torderel.Framework (collections): the types registered for an interface or key.
using System;

namespace Torderel.Framework.Collections
{
    public interface ITypeCatalog
    {
        Type GetRegisteredType(Type key);

        Type GetRegisteredType(string key);

        System.Collections.Generic.IEnumerable<Type> GetRegisteredTypes();
    }
}
