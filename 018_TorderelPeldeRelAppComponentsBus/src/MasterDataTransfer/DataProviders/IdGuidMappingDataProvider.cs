/*
 * Reads for the GUID assignment which GUID the master-data service gives to each company and
 * client. Clients come from the records "Client" (Identifier and Guid); the SDV and ZMSD client
 * lists are the clients whose Source attribute names that system. ToXml writes the pairs as
 * <GuidIdMappings><GuidIdMapping><Id>identifier</Id><Guid>guid</Guid></GuidIdMapping>...
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    [Service(typeof(IIdGuidMappingDataProvider))]
    public sealed class IdGuidMappingDataProvider : IIdGuidMappingDataProvider
    {
        public IEnumerable<ICompany> GetCompanies()
        {
            return CompanyDataProvider.Companies(null);
        }

        public IEnumerable<IGuidIdMapping> GetGuidIdMappingsforSdvClients(CancellationToken cancellationToken)
        {
            return Mappings("SDV");
        }

        public IEnumerable<IGuidIdMapping> GetGuidIdMappingsforZmsdClients(CancellationToken cancellationToken)
        {
            return Mappings("ZMSD");
        }

        public string ToXml(IEnumerable<IGuidIdMapping> guidIdMappings)
        {
            return new XElement("GuidIdMappings", guidIdMappings.Select(mapping => new XElement("GuidIdMapping", new XElement("Id", mapping.Id), new XElement("Guid", mapping.Guid)))).ToString(SaveOptions.DisableFormatting);
        }

        private static IList<IGuidIdMapping> Mappings(string source)
        {
            return MasterDataSource.Records("Client", MasterDataSource.Filter("Source", source))
                .Select(record => (IGuidIdMapping)new GuidIdMapping((string)record.Attribute("Identifier"), (string)record.Attribute("Guid"))).ToList();
        }

        private sealed class GuidIdMapping : IGuidIdMapping
        {
            public GuidIdMapping(string id, string guid)
            {
                Id = id;
                Guid = guid;
            }

            public string Id { get; private set; }

            public string Guid { get; private set; }
        }
    }
}
