/*
 * Typed server pool enumerator. Current reads Item(cursor) with an as IServerPool cast, gives null
 * for other items, and does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class ServerPoolEnumerator : SaperionServerCollectionEnumerator
    {
        public ServerPoolEnumerator(IServerPoolCollection coll) : base(coll)
        {
        }

        public IServerPool Current {
            get {
                return _collection.Item(_cursor) as IServerPool;
            }
        }
    }
}
