/*
 * Keeps the client values that the employees (N_PERSONAL) carry equal to the clients.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IEmployeePersistenceService. Both methods pass the employee table access
    /// to DmsDataModelRelations, which rewrites the columns of every employee property that is of
    /// type IClient and marked as related.
    /// </summary>
    [DmsService(typeof(IEmployeePersistenceService))]
    public sealed class EmployeePersistenceService : IEmployeePersistenceService
    {
        private readonly DmsDataModelAccess<IEmployee> _employees = new DmsDataModelAccess<IEmployee>();

        /// <summary>
        /// Rewrites only this client's values. RefreshRedundantRelationClients does the same for
        /// every client read from the client table.
        /// </summary>
        public void RefreshRedundantRelationClient(IClient client)
        {
            DmsDataModelRelations.Refresh(_employees, typeof(IClient), new object[] { client });
        }

        public void RefreshRedundantRelationClients()
        {
            DmsDataModelRelations.RefreshClients(_employees);
        }
    }
}
