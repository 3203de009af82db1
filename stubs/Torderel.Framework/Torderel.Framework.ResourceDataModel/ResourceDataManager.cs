// Stand-in for Torderel.Framework (resource data): a resource set is the embedded .resources of
// that name in a loaded assembly; a key that no set holds yields the type's default (null), and
// the caller chooses its own fallback.
using System;
using System.Linq;
using System.Resources;

namespace Torderel.Framework.ResourceDataModel
{
    public class ResourceDataManager : IResourceDataManager
    {
        public T Get<T>(string key)
        {
            return Get<T>(key, null);
        }

        public T Get<T>(string key, string resourceSetName)
        {
            object value = null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".resources", StringComparison.Ordinal)
                    && (resourceSetName == null || n == resourceSetName + ".resources")))
                {
                    value = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly).GetObject(key);
                    if (value != null)
                        return (T)value;
                }
            }
            return default(T);
        }

        public T GetUsingFallback<T>(string key, string resourceSetName)
        {
            return Get<T>(key, resourceSetName);
        }
    }
}
