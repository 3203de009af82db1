/*
 * Reads clients and their client groups from the master-data source.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// All five client reads take a FormatTypeResponsibleEmployeeOrPartner argument; the three
    /// client-group reads do not. Reads that return a sequence take a CancellationToken so a long
    /// read can be stopped, while single lookups take none.
    /// </summary>
    public interface IClientDataProvider
    {
        IClient GetClientByGuid(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clientGuid);

        /// <summary>
        /// Finds a client by its number string rather than its GUID; it returns one IClient like
        /// the GUID lookup.
        /// </summary>
        IClient GetClientByNumber(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string clientNumber);

        IEnumerable<IClient> GetAllClients(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, CancellationToken cancellationToken);

        /// <summary>
        /// Works like GetAllClients, but returns only the clients that have a performance lawyer.
        /// </summary>
        IEnumerable<IClient> GetAllClientsHavingPerformanceLawyer(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, CancellationToken cancellationToken);

        /// <summary>
        /// Restricts the read to the clients whose GUIDs are passed in, instead of reading them
        /// all.
        /// </summary>
        IEnumerable<IClient> GetClientsHavingGuids(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, IEnumerable<Guid> clientGuids, CancellationToken cancellationToken);

        IClientGroupForClient GetClientGroup(Guid clientGuid);

        IEnumerable<IClientGroupForClient> GetAllClientGroups(CancellationToken cancellationToken);

        /// <summary>
        /// The group counterpart of GetClientsHavingGuids: it is also keyed by client GUIDs.
        /// </summary>
        IEnumerable<IClientGroupForClient> GetClientGroupsHavingGuids(IEnumerable<Guid> clientGuids, CancellationToken cancellationToken);
    }
}
