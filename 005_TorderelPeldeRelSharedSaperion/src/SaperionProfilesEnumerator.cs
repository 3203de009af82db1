/*
 * Typed profile enumerator. Current reads Item(cursor) with an as IProfile cast, so other items
 * give null, and it does no bounds check.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class SaperionProfilesEnumerator : SaperionCollectionEnumerator
    {
        public SaperionProfilesEnumerator(ISaperionProfileCollection coll) : base(coll)
        {
        }

        public IProfile Current {
            get {
                return _collection.Item(_cursor) as IProfile;
            }
        }
    }
}
