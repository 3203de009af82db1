// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): an archive user.
namespace TORDEREL.DMS.Saperion
{
    public interface IUser
    {
        string Fullname { get; }
        string Groups { get; }
    }
}
