// Stand-in for Torderel.Framework (WinForms "Extended" controls): whether a collapsible panel is open.

namespace Torderel.Framework.Windows.Controls
{
    public enum ExtendedCollapsiblePanelState
    {
        Expanded,
        Collapsed,
        Expand = Expanded
    }
}
