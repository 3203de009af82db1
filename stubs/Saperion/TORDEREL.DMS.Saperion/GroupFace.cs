// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): hands on to a Saperion.Group.
namespace TORDEREL.DMS.Saperion
{
    internal class GroupFace : IGroup
    {
        private readonly global::Saperion.Group _item;

        public GroupFace(global::Saperion.Group item)
        {
            _item = item;
        }

        public string Role { get { return _item.Role; } }
    }
}
