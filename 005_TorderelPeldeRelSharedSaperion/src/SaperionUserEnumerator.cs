/*
 * Typed user enumerator. Current reads Item(cursor) with an as IUser cast, so a non-user item
 * gives null, and it does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class SaperionUserEnumerator : SaperionCollectionEnumerator
    {
        public SaperionUserEnumerator(ISaperionUserCollection coll) : base(coll)
        {
        }

        public IUser Current
        {
            get
            {
                return _collection.Item(_cursor) as IUser;
            }
        }
    }
}
