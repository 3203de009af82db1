// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): a document loaded into the viewer.
namespace Torderel.DocumentViewer.Contracts.Interfaces
{
    public interface IDocument
    {
    }
}
