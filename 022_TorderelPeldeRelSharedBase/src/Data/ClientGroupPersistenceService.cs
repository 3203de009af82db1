/*
 * Reads and writes the client groups (N_MANDANT_GRUPPE).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IClientGroupPersistenceService))]
    public sealed class ClientGroupPersistenceService : IClientGroupPersistenceService
    {
        private readonly DmsDataModelAccess<IClientGroup> _clientGroups = new DmsDataModelAccess<IClientGroup>();

        public bool ExistsClientGroupByName(string clientGroupName)
        {
            // Only existence matters here: Any is true for one or more rows with that name and
            // false for none.
            return _clientGroups.ReadWhere(_clientGroups.Column("Name"), clientGroupName).Any();
        }

        public void InsertClientGroup(IClientGroup clientGroup)
        {
            _clientGroups.Insert(clientGroup);
        }
    }
}
