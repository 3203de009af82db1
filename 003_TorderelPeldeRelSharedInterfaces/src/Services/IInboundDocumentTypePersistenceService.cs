/*
 * Writes the inbound document types of the DMS data model (N_PE_DOKUART).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IInboundDocumentTypePersistenceService
    {
        void InsertInboundDocumentType(IInboundDocumentType inboundDocumentType);

        void DeleteAllInboundDocumentTypes();
    }
}
