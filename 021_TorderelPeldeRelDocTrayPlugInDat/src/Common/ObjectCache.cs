/*
 * Keeps single objects by key, so an object read once is not read again.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Common
{
    public class ObjectCache<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> elements = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Returns the cached object for the key, or the default value if none is cached.
        /// </summary>
        public TValue TryGetElement(TKey key)
        {
            TValue value;
            lock (this.elements)
            {
                return this.elements.TryGetValue(key, out value) ? value : default(TValue);
            }
        }

        /// <summary>
        /// Stores the object under the key, replacing an earlier one.
        /// </summary>
        public void AddElement(TKey key, TValue value)
        {
            lock (this.elements)
            {
                this.elements[key] = value;
            }
        }
    }
}
