// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): hands on to a Saperion.User.
namespace TORDEREL.DMS.Saperion
{
    internal class UserFace : IUser
    {
        private readonly global::Saperion.User _item;

        public UserFace(global::Saperion.User item)
        {
            _item = item;
        }

        public string Fullname { get { return _item.Fullname; } }
        public string Groups { get { return _item.Groups; } }
    }
}
