// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): a role profile; Commands holds
// one '0'/'1' flag per command.
namespace TORDEREL.DMS.Saperion
{
    public interface IProfile
    {
        string Commands { get; }
    }
}
