/*
 * Reads and writes the clients (N_MANDANT). The advocate default client is the placeholder client
 * that SYS_TORDEREL names. A saved list of serialized clients updates the clients with the same
 * GUID and adds the others; a list of id/GUID pairs sets the GUID of each client id.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IClientPersistenceService))]
    public sealed class ClientPersistenceService : IClientPersistenceService
    {
        private readonly DmsDataModelAccess<IClient> _clients = new DmsDataModelAccess<IClient>();

        public IClient GetClientById(string clientId)
        {
            return _clients.ReadWhere(_clients.Column("Identifier"), clientId).FirstOrDefault();
        }

        public IClient GetClientByGuid(Guid clientGuid)
        {
            return _clients.ReadByGuid(clientGuid);
        }

        public IClient GetAdvocateDefault()
        {
            ISysTorderel sysTorderel = DmsServiceProvider.GetService<ISysTorderelPersistenceService>().GetSysTorderel();
            // Returns null when there is no SYS_TORDEREL record or its placeholder client id is
            // null or empty; otherwise the client is looked up by that id, which can still give
            // null.
            return sysTorderel == null || string.IsNullOrEmpty(sysTorderel.PlaceholderClientIdentifier) ? null : GetClientById(sysTorderel.PlaceholderClientIdentifier);
        }

        public void InsertClient(IClient client)
        {
            _clients.Insert(client);
        }

        public void UpdateClient(IClient client)
        {
            _clients.Update(client);
        }

        public void SaveClients(string clientsXml, string modifyUser)
        {
            // Unlike case files, no element name map is passed, so the serialized clients are read
            // with their own names; Guid is the matching key.
            _clients.SaveXml(clientsXml, modifyUser, "Guid");
        }

        public void UpdateAllClientGuids(string guidIdMappingsXml, string modifyUser)
        {
            // The statement is built once and reused for every mapping: @p0 takes the GUID, @p1
            // the modify user and @p2 the client id, in the order of the arguments to Execute
            // below.
            string sql = string.Format("UPDATE {0} SET {1} = @p0, {2} = @p1 WHERE {3} = @p2", DmsDataModelMapping.Quote(_clients.TableName),
                DmsDataModelMapping.Quote(_clients.Column("Guid")), DmsDataModelMapping.Quote(_clients.Column("SysModifyUser")), DmsDataModelMapping.Quote(_clients.Column("Identifier")));
            // Each child of the root is one mapping; for example a child holding <Id>42</Id> and
            // <Guid>g</Guid> sets the GUID of client 42 to g.
            foreach (XElement mapping in XDocument.Parse(guidIdMappingsXml).Root.Elements())
            {
                // The id may come as Id or Identifier and is matched by local name only, while
                // Element("Guid") below matches only a Guid element with no namespace.
                XElement id = mapping.Elements().FirstOrDefault(element => element.Name.LocalName == "Id" || element.Name.LocalName == "Identifier");
                XElement guid = mapping.Element("Guid");
                // A mapping that lacks either element is skipped without an error.
                if (id != null && guid != null)
                {
                    _clients.Execute(sql, guid.Value, modifyUser, id.Value);
                }
            }
        }

        public void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            DmsDataModelRelations.RefreshCompanyAndStructures(_clients, company);
        }

        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            DmsDataModelRelations.RefreshCompaniesAndStructures(_clients);
        }
    }
}
