/*
 * Typed global pool enumerator. Current reads Item(cursor) with an as IGlobalPool cast, gives null
 * for other items, and does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class GlobalPoolEnumerator : SaperionServerCollectionEnumerator
    {
        public GlobalPoolEnumerator(IGlobalPoolCollection coll) : base(coll)
        {
        }

        public IGlobalPool Current {
            get {
                return _collection.Item(_cursor) as IGlobalPool;
            }
        }
    }
}
