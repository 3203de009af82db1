/*
 * Keeps the last full list read for each element type, so later reads of the same type are
 * answered from memory; a read may filter the cached list with a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Common
{
    public class ListCache
    {
        private readonly Dictionary<Type, object> lists = new Dictionary<Type, object>();

        /// <summary>
        /// Returns the cached list of T (filtered when a predicate is given), or null if none is cached.
        /// </summary>
        public IList<T> TryGetList<T>(Func<T, bool> predicate = null)
        {
            object list;
            lock (this.lists)
            {
                if (!this.lists.TryGetValue(typeof(T), out list))
                {
                    return null;
                }
            }

            var items = (IList<T>)list;
            return predicate == null ? items.ToList() : items.Where(predicate).ToList();
        }

        /// <summary>
        /// Replaces the cached list of T.
        /// </summary>
        public void RefreshCache<T>(IList<T> list)
        {
            lock (this.lists)
            {
                this.lists[typeof(T)] = list.ToList();
            }
        }
    }
}
