// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): where the viewer puts a tab strip.
namespace Torderel.DocumentViewer.Contracts.Controls.Enums
{
    public enum TabPlacement
    {
        Top,
        Bottom
    }
}
