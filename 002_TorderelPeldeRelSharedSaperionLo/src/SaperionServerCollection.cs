/*
 * Shared core of the typed collection wrappers: it wraps a server collection object and counts,
 * fetches and removes its items by index. Each raw item is turned into a typed wrapper by a
 * factory that the subclass supplies. Subclasses hide Item and GetEnumerator with typed versions
 * and add their own Add methods, which reuse the same factory.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    internal class SaperionServerCollection : LateBoundComObject, ISaperionServerCollection
    {
        public delegate object CreateItemDelegate(object o);
        /// <summary>
        /// Set once by the constructor and used by Item here and by every subclass Add and Item; a
        /// factory that returns null for a missing item lets Item record fail instead of throwing.
        /// </summary>
        protected readonly CreateItemDelegate CreateItem;

        protected SaperionServerCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o)
        {
            CreateItem = createItemDelegate;
        }

        #region ISaperionServerCollection Members

        public int Count
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Count))
                {
                    int result = (int)this["Count"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public object Item(int index)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Count, string.Format("Item({0})", index)))
            {
                // The index goes to the server unchanged, and the result is whatever the factory
                // makes of the raw item, typed only as object.
                object result = CreateItem(Invoke("Item", index));
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }


        public void Remove(int index)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Remove, string.Format("Remove({0})", index)))
                Invoke("Remove", index);
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // The recorder scope ends as soon as the enumerator is built, so only its creation is
            // traced, not the walk over the items.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.GetEnumerator))
                return new SaperionServerCollectionEnumerator(this);
        }
        #endregion
    }
}
