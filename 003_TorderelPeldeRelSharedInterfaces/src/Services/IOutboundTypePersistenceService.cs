/*
 * Writes the outbound types of the DMS data model (N_PA_ART).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IOutboundTypePersistenceService
    {
        void InsertOutboundType(IOutboundType outboundType);

        void DeleteAllOutboundTypes();
    }
}
