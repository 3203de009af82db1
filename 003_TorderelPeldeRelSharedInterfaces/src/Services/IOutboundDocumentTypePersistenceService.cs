/*
 * Writes the outbound document types of the DMS data model (N_PA_DOKUART).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IOutboundDocumentTypePersistenceService
    {
        void InsertOutboundDocumentType(IOutboundDocumentType outboundDocumentType);

        void DeleteAllOutboundDocumentTypes();
    }
}
