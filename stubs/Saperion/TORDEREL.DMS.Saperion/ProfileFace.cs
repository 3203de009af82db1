// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): hands on to a Saperion.Profile.
namespace TORDEREL.DMS.Saperion
{
    internal class ProfileFace : IProfile
    {
        private readonly global::Saperion.Profile _item;

        public ProfileFace(global::Saperion.Profile item)
        {
            _item = item;
        }

        public string Commands { get { return _item.Commands; } }
    }
}
