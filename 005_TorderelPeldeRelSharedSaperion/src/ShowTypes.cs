/*
 * Window show states whose numbers match the Win32 SW show commands from 0 to 11;
 * ISaperionApplication.WindowState returns one.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum ShowTypes
    {
        SwHide = 0,
        SwShowNormal = 1,
        SwShowMinimized = 2,
        SwMaximize = 3,
        SwShowNoActivate = 4,
        SwShow = 5,
        SwMinimize = 6,
        SwShowMinNoActive = 7,
        SwShowNotActive = 8,
        SwRestore = 9,
        SwShowDefault = 10,
        SwForceMinimize = 11
    }
}
