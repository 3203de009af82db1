// Stand-in for Torderel.Framework (WinForms "Extended" controls): the frame of a collapsible panel.

namespace Torderel.Framework.Windows.Controls
{
    public enum ExtendedCollapsiblePanelStyle
    {
        Default,
        RoundedCorners
    }
}
