/*
 * Typed cache enumerator. Current reads Item(cursor) with an as ICache cast, gives null for other
 * items and does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class CacheEnumerator : SaperionServerCollectionEnumerator
    {
        public CacheEnumerator(ICacheCollection coll) : base(coll)
        {
        }

        public ICache Current {
            get {
                return _collection.Item(_cursor) as ICache;
            }
        }
    }
}
