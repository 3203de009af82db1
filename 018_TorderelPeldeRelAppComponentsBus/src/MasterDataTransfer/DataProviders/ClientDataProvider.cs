/*
 * Reads clients (records "Client") and their client groups (records "ClientGroup", one per client
 * with ClientGuid and Name) from the master-data service. A client with PerformanceLawyer="1" has
 * a performance lawyer.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Registered as the IClientDataProvider service. Each call reads the master-data service again
    /// and builds new objects, so nothing is cached between calls.
    /// </summary>
    [Service(typeof(IClientDataProvider))]
    public sealed class ClientDataProvider : IClientDataProvider
    {
        public IClient GetClientByGuid(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clientGuid)
        {
            // The filter becomes WHERE Guid='...' with the guid in its default text form.
            // FirstOrDefault returns null when no record matches and the first record when several
            // do.
            return Clients(MasterDataSource.Filter("Guid", clientGuid)).FirstOrDefault();
        }

        public IClient GetClientByNumber(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string clientNumber)
        {
            // Filter sends the number as text and doubles any single quote in it, so a number such
            // as 12'3 goes out as '12''3'. Returns null when nothing matches.
            return Clients(MasterDataSource.Filter("Number", clientNumber)).FirstOrDefault();
        }

        public IEnumerable<IClient> GetAllClients(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, CancellationToken cancellationToken)
        {
            return Clients(null);
        }

        public IEnumerable<IClient> GetAllClientsHavingPerformanceLawyer(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, CancellationToken cancellationToken)
        {
            // Filter turns the integer 1 into the text '1', giving WHERE PerformanceLawyer='1'.
            return Clients(MasterDataSource.Filter("PerformanceLawyer", 1));
        }

        public IEnumerable<IClient> GetClientsHavingGuids(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, IEnumerable<Guid> clientGuids, CancellationToken cancellationToken)
        {
            // A null list is treated as empty, so the result is then empty, and duplicate guids
            // collapse in the set. Every client is read and matched in memory, with each client's
            // Guid text parsed by new Guid.
            var guids = new HashSet<Guid>(clientGuids ?? new Guid[0]);
            return Clients(null).Where(client => guids.Contains(new Guid(client.Guid))).ToList();
        }

        public IClientGroupForClient GetClientGroup(Guid clientGuid)
        {
            // The filter is on ClientGuid, not on a group id, so the result is the group of the
            // given client, or null if it has none.
            return ClientGroups(MasterDataSource.Filter("ClientGuid", clientGuid)).FirstOrDefault();
        }

        public IEnumerable<IClientGroupForClient> GetAllClientGroups(CancellationToken cancellationToken)
        {
            return ClientGroups(null);
        }

        public IEnumerable<IClientGroupForClient> GetClientGroupsHavingGuids(IEnumerable<Guid> clientGuids, CancellationToken cancellationToken)
        {
            var guids = new HashSet<Guid>(clientGuids ?? new Guid[0]);
            // A group's Guid holds its ClientGuid attribute (see ClientGroups), so the guids
            // passed here are client guids, not group ids.
            return ClientGroups(null).Where(group => guids.Contains(new Guid(group.Guid))).ToList();
        }

        private static IList<IClient> Clients(string filter)
        {
            // Each record becomes a DMS data object through MasterDataSource.Dto. The list is
            // fully built before it is returned, and an empty service answer gives an empty list.
            return MasterDataSource.Records("Client", filter).Select(MasterDataSource.Dto<IClient>).ToList();
        }

        private static IList<IClientGroupForClient> ClientGroups(string filter)
        {
            // Groups are built directly from the two attributes instead of through Dto. A missing
            // attribute leaves null in that property.
            return MasterDataSource.Records("ClientGroup", filter)
                .Select(record => (IClientGroupForClient)new ClientGroupForClient((string)record.Attribute("ClientGuid"), (string)record.Attribute("Name"))).ToList();
        }

        private sealed class ClientGroupForClient : IClientGroupForClient
        {
            public ClientGroupForClient(string guid, string name)
            {
                Guid = guid;
                Name = name;
            }

            public string Guid { get; private set; }

            public string Name { get; private set; }
        }
    }
}
