/*
 * Keeps the client values copied into the employees of the DMS data model (N_PERSONAL) current.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IEmployeePersistenceService
    {
        void RefreshRedundantRelationClient(IClient client);

        void RefreshRedundantRelationClients();
    }
}
