/*
 * Writes the inbound types of the DMS data model (N_PE_ART).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IInboundTypePersistenceService
    {
        void InsertInboundType(IInboundType inboundType);

        void DeleteAllInboundTypes();
    }
}
