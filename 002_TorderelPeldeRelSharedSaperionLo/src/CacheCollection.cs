/*
 * Typed access to the server's cache collection. Callers can create a cache from a name and a
 * directory, fetch a cache by index and enumerate caches. The factory turns each raw item into a
 * cache wrapper.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using System.Diagnostics.CodeAnalysis;
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    internal class CacheCollection : SaperionServerCollection, ICacheCollection
    {
        public CacheCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }

        public ICache Add(string name, string dir)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("Caches.Add('{0}', '{1}')", name, dir)))
            {
                ICache result = CreateItem(Invoke("Add", name, dir)) as ICache;
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }

        public new ICache Item(int index)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Item, string.Format("Caches.Item({0})", index)))
            {
                // Calls the server directly instead of base.Item, so only one trace scope opens.
                // The hard cast throws InvalidCastException for an object that is not a cache,
                // while a null item passes through and is traced as fail.
                ICache result = (ICache)CreateItem(Invoke("Item", index));
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }

        /// <summary>
        /// The new modifier hides the untyped base method, so code that holds this class directly
        /// enumerates cache wrappers.
        /// </summary>
        public new CacheEnumerator GetEnumerator()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.GetEnumerator))
                return new CacheEnumerator(this);
        }

    }
}
