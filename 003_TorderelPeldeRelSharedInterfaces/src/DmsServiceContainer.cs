/*
 * Caches service objects under string keys in a lazily created concurrent dictionary. Add keeps
 * the first instance stored for a key, Get returns null for unknown keys, and Remove ignores keys
 * that are not present.
 */
using System.Collections.Concurrent;
using System.Threading;

namespace Torderel.PeldeRel.Shared.Interfaces {
	/// <summary>
	/// Caches services.
	/// </summary>
	internal sealed class DmsServiceContainer {
		private ConcurrentDictionary<string, object> _serviceCache;

		/// <summary>
		/// Gets the service cache.
		/// </summary>
		/// <value>
		/// The service cache.
		/// </value>
		private ConcurrentDictionary<string, object> ServiceCache {
			get {
				// EnsureInitialized creates the dictionary on first access; when threads race,
				// only one instance is published and used.
				return LazyInitializer.EnsureInitialized(ref _serviceCache, () => 
					new ConcurrentDictionary<string, object>());
			}
		}
		/// <summary>
		/// Containses the service instance.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>true if instance in cache else false</returns>
		internal bool ContainsServiceInstance(string key) {
			bool tmpReturnValue = false;
			if (!string.IsNullOrEmpty(key)) {
				tmpReturnValue = ServiceCache.ContainsKey(key);
			}
			return tmpReturnValue;
		}

		/// <summary>
		/// Adds the service instance.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="serviceInstance">The service instance.</param>
		internal void AddServiceInstance(string key, object serviceInstance) {
			// Null or empty keys and null instances are ignored. TryAdd fails only when the key is
			// already present, and the retry after 10 ms succeeds only if that entry was removed
			// in between, so the existing instance normally stays.
			if (!string.IsNullOrEmpty(key) 
				&& serviceInstance != null
				&& !ServiceCache.TryAdd(key, serviceInstance)) {
				Thread.Sleep(10);
				ServiceCache.TryAdd(key, serviceInstance);
			}
		}

		/// <summary>
		/// Gets the service instance.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>The instance</returns>
		internal object GetServiceInstance(string key) {
			object tmpReturnValue = null;
			// Null, empty or unknown keys return null instead of throwing.
			if (!string.IsNullOrEmpty(key)) {
				ServiceCache.TryGetValue(key, out tmpReturnValue);
			}
			return tmpReturnValue;
		}

		/// <summary>
		/// Removes the service instance.
		/// </summary>
		/// <param name="key">The key.</param>
		internal void RemoveServiceInstance(string key) {
			object tmpDummy;
			// A missing key is not an error; the retry removes only an entry added in the
			// meantime.
			if (!string.IsNullOrEmpty(key) && !ServiceCache.TryRemove(key, out tmpDummy)) {
				Thread.Sleep(10);
				ServiceCache.TryRemove(key, out tmpDummy);
			}
		}
	}
}
