/*
 * Reads and writes the client groups of the DMS data model (N_MANDANT_GRUPPE).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IClientGroupPersistenceService
    {
        bool ExistsClientGroupByName(string clientGroupName);

        void InsertClientGroup(IClientGroup clientGroup);
    }
}
