/*
 * Typed access to the server's global-pool collection. A global pool is added by name together
 * with the name of a server pool and, optionally, a condition string. Pools are fetched by index
 * or enumerated as global-pool wrappers.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    internal class GlobalPoolCollection : SaperionServerCollection, IGlobalPoolCollection
    {
        public GlobalPoolCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }
        public IGlobalPool Add(string name, string serverPool)
        {
            // As with the server-pool Add methods, only the call text reaches the trace, and a
            // null result or one of the wrong type comes back as null.
            using (DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("GlobalPools.Add('{0}','{1}')", name, serverPool)))
                return CreateItem(Invoke("Add", name, serverPool)) as IGlobalPool;
        }

        public IGlobalPool Add(string name, string serverPool, string condition)
        {
            // The condition text goes into the trace unchanged between single quotes, as in
            // GlobalPools.Add('G1','P1','x').
            using (DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("GlobalPools.Add('{0}','{1}','{2}')", name, serverPool, condition)))
                return CreateItem(Invoke("Add", name, serverPool, condition)) as IGlobalPool;
        }

        public new IGlobalPool Item(int index)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Item, string.Format("GlobalPools.Item({0})", index)))
            {
                // A hard cast, so an object that is not a global pool throws rather than being
                // traced as fail.
                IGlobalPool result = (IGlobalPool)CreateItem(Invoke("Item", index));
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }

        public new GlobalPoolEnumerator GetEnumerator()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.GetEnumerator))
                return new GlobalPoolEnumerator(this);
        }
    }
}
