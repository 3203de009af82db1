// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): a user group and its role.
namespace TORDEREL.DMS.Saperion
{
    public interface IGroup
    {
        string Role { get; }
    }
}
