// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): where a shown file comes from.
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum FileSourceType
    {
        Local
    }
}
