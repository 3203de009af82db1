// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): where an INI setting is
// written, the archive's INI for all users or the current user's INI.
namespace TORDEREL.DMS.Saperion
{
    public enum IniType
    {
        Normal,
        User
    }
}
