/*
 * Typed access to the server's server-pool collection. Its three Add overloads pass two, three or
 * four arguments to the server's Add and wrap the result as a server pool. Item and GetEnumerator
 * hide the base versions and return server-pool types.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    internal class ServerPoolCollection : SaperionServerCollection, IServerPoolCollection
    {
        public ServerPoolCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }
        public IServerPool Add(string name, string media)
        {
            // The Add overloads keep no scope variable, so only the call text is traced, with no
            // success or failure. The as cast yields null for a missing result or one of the wrong
            // type.
            using (DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("ServerPools.Add('{0}','{1}')", name, media)))
                return CreateItem(Invoke("Add", name, media)) as IServerPool;
        }

        public IServerPool Add(string name, string media, int max)
        {
            using (DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("ServerPools.Add('{0}','{1}',{2})", name, media, max)))
                return CreateItem(Invoke("Add", name, media, max)) as IServerPool;
        }

        public IServerPool Add(string name, string media, int max, bool inPercent)
        {
            // string.Format writes the bool as True or False, so Add("P1", "M2", 80, true) is
            // traced as ServerPools.Add('P1','M2',80,True).
            using (DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Add, string.Format("ServerPools.Add('{0}','{1}',{2},{3})", name, media, max, inPercent)))
                return CreateItem(Invoke("Add", name, media, max, inPercent)) as IServerPool;
        }

        public new IServerPool Item(int index)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.Item, string.Format("ServerPools.Item({0})", index)))
            {
                // The hard cast throws on an object that is not a server pool. A null item, which
                // ServerPool.CreateObject returns for null input, is traced as fail.
                IServerPool result = (IServerPool)CreateItem(Invoke("Item", index));
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }

        public new ServerPoolEnumerator GetEnumerator()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.SaperionCollectionsModule.GetEnumerator))
                return new ServerPoolEnumerator(this);
        }
    }
}
