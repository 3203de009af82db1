/*
 * Reads and writes the clients of the DMS data model (N_MANDANT).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IClientPersistenceService
    {
        IClient GetClientById(string clientId);

        IClient GetClientByGuid(Guid clientGuid);

        IClient GetAdvocateDefault();

        void InsertClient(IClient client);

        void UpdateClient(IClient client);

        /// <summary>
        /// Takes a whole batch of clients as one XML string rather than as IClient objects,
        /// together with the name of the modifying user.
        /// </summary>
        void SaveClients(string clientsXml, string modifyUser);

        void UpdateAllClientGuids(string guidIdMappingsXml, string modifyUser);

        /// <summary>
        /// Two forms: this one takes a single company, the parameterless one below takes no company
        /// at all.
        /// </summary>
        void RefreshRedundantRelationCompanyAndStructures(ICompany company);

        void RefreshRedundantRelationCompaniesAndStructures();
    }
}
