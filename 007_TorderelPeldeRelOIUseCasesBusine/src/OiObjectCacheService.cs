/*
 * Holds a single shared MemoryCache for the add-in, created on the first read of Cache and reused
 * after that.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System.Runtime.Caching;
   using System.Threading;

   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
   using Torderel.PeldeRel.Shared.Interfaces;

   /// <summary>
   /// This service is the in-memory object cache for OI related objects.
   /// The cache is created on demand.
   /// We use the system object cache in this case.
   /// </summary>
   [DmsService(typeof(IOiObjectCacheService))]
   public sealed class OiObjectCacheService : IOiObjectCacheService
   {
      /// <summary>
      /// Null until Cache is first read; LazyInitializer stores only one instance even if threads
      /// race, and later reads take the field directly.
      /// </summary>
      private MemoryCache _inMemoryCache;

      /// <summary>
      /// The in-memory cache instance.
      /// </summary>
      public MemoryCache Cache => _inMemoryCache ?? (LazyInitializer.EnsureInitialized(ref _inMemoryCache, () => new MemoryCache("DMS_Classic_OI")));
   }
}
