// Stand-in for Torderel.Framework (WinForms "Extended" controls): the look of a group of collapsible panels.

namespace Torderel.Framework.Windows.Controls
{
    public enum ExtendedCollapsiblePanelGroupStyles
    {
        Default,
        Office,
        Office2010
    }
}
