// Stand-in for Torderel.Framework (WinForms "Extended" controls): where a control shows its caption.

namespace Torderel.Framework.Windows.Controls
{
    public enum CaptionAlignment
    {
        None,
        Left,
        Top,
        UpperLeft,
        Right
    }
}
