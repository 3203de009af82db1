// Stand-in for Torderel.Framework (WinForms "Extended" controls): where a control's text sits vertically.
namespace Torderel.Framework.Windows.Controls
{
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
