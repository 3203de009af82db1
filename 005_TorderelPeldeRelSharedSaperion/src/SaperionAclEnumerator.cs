/*
 * Typed access list enumerator. Current reads Item(cursor) with an as IAcl cast, so other items
 * give null, and it does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class SaperionAclEnumerator : SaperionCollectionEnumerator
    {
        public SaperionAclEnumerator(ISaperionAclCollection coll) : base(coll)
        {
        }

        public IAcl Current 
        {
            get
            {
                return _collection.Item(_cursor) as IAcl;
            }
        }
    }
}
