// Stand-in for Torderel.Framework (extenders): queries over the extenders of an extendable object.
using System.Collections.Generic;
using System.Linq;

namespace Torderel.Framework.Extenders
{
    public static class ExtendableExtensions
    {
        public static IEnumerable<T> GetActiveExtenders<T>(this IExtendable extendable)
        {
            return extendable.Extenders.Where(e => e.IsActive).OfType<T>();
        }
    }
}
