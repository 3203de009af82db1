/*
 * An application adapter that files all selected items at once.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeBulkModeSupport
    {
        void ArchiveSelectedDocuments();

        void AddSelectedDocumentsToDocument();
    }
}
