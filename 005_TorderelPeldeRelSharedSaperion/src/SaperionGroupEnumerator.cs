/*
 * Typed group enumerator. Current reads Item(cursor) with an as IGroup cast, so a non-group item
 * gives null, and it does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class SaperionGroupEnumerator : SaperionCollectionEnumerator
    {
        public SaperionGroupEnumerator(ISaperionGroupCollection coll) : base(coll)
        {
        }

        public IGroup Current
        {
            get
            {
                return _collection.Item(_cursor) as IGroup;
            }
        }
    }
}
