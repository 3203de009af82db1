/*
 * Typed drive enumerator. Current reads Item(cursor) with an as IDrive cast, gives null for other
 * items and does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class DrivesEnumerator : SaperionServerCollectionEnumerator
    {
        public DrivesEnumerator(IDrivesCollection coll) : base(coll)
        {
        }

        public IDrive Current {
            get {
                return _collection.Item(_cursor) as IDrive;
            }
        }
    }
}
