/*
 * Scope for settings writes, with User as zero; WriteString and SetConfigurationValue take it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum IniType
    {
        User = 0,
        Program,
        Workstation,
        WindowsIni
    };
}
