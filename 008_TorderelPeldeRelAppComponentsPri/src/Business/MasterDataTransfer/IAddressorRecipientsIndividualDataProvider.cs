/*
 * Reads the individually maintained addressor recipients from the master-data source.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IAddressorRecipientsIndividualDataProvider
    {
        IEnumerable<IAddressorRecipient> GetAllAddressorRecipientsIndividual();
    }
}
