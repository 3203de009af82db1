// Stand-in for Torderel.Framework (collections): the type catalog is every class of the loaded
// assemblies that carries a TypeCatalogEntryAttribute, found by the attribute's key (a type's full
// name or a plain string); a smart part is also found by the key of its SmartPartAttribute.
using System;
using System.Linq;

namespace Torderel.Framework.Collections
{
    public class TypeCatalog : ITypeCatalog
    {
        public Type GetRegisteredType(Type key)
        {
            return key == null ? null : GetRegisteredType(key.FullName);
        }

        public Type GetRegisteredType(string key)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                .FirstOrDefault(t => t.GetCustomAttributes(typeof(TypeCatalogEntryAttribute), false).Cast<TypeCatalogEntryAttribute>().Any(e => e.Key == key)
                    || t.GetCustomAttributes(typeof(PresentationModel.SmartParts.SmartPartAttribute), false).Cast<PresentationModel.SmartParts.SmartPartAttribute>().Any(e => e.Key == key));
        }

        public System.Collections.Generic.IEnumerable<Type> GetRegisteredTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                .Where(t => t.GetCustomAttributes(typeof(TypeCatalogEntryAttribute), false).Length > 0).ToList();
        }

        private static Type[] Types(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
