// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): the service the activated plug-in
// registers to create viewers and documents.
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Interface
{
    public interface IControlsManager
    {
        IDocumentViewerUC CreateDocumentViewer();
        IDocument createDocument(FileDefinition fileDefinition);
    }
}
