/*
 * Opens a DMS document of an archive by its XHDOC, read-only or for change, and saves or closes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IDmsDocumentPersistenceService
    {
        IDmsDocument GetReadonlyDocumentByXhDoc(string xhDoc, string archiveReference);

        IDmsDocument GetModifiableDocumentByXhDoc(string xhDoc, string archiveReference);

        void SaveModifiedDocument(IDmsDocument document);

        void CloseModifiableDocument(IDmsDocument document);
    }
}
