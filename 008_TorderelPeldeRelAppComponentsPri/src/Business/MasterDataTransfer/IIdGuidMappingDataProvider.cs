/*
 * Reads from the master-data source which GUID belongs to which legacy id, for the GUID
 * assignment run.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System.Collections.Generic;
    using System.Threading;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IIdGuidMappingDataProvider
    {
        IEnumerable<ICompany> GetCompanies();

        IEnumerable<IGuidIdMapping> GetGuidIdMappingsforSdvClients(CancellationToken cancellationToken);

        IEnumerable<IGuidIdMapping> GetGuidIdMappingsforZmsdClients(CancellationToken cancellationToken);

        string ToXml(IEnumerable<IGuidIdMapping> guidIdMappings);
    }
}
