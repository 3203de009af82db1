// Stand-in for Torderel.Framework (WinForms "Extended" controls): where a control's text sits.
namespace Torderel.Framework.Windows.Controls
{
    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
