// Stand-in for Torderel.Framework (WinForms "Extended" controls): the look of the grid's menus.
namespace Torderel.Framework.Windows.Controls
{
    public enum MenuStyle
    {
        XP2003Rounded
    }
}
