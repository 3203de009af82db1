/*
 * Reads the PfB lists from the master-data source: inbound and outbound types, document types and
 * addressor recipients.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IInboundOutboundAddressorRecipientsDataProvider
    {
        IEnumerable<IInboundType> GetAllInboundTypes();

        IEnumerable<IOutboundType> GetAllOutboundTypes();

        IEnumerable<IInboundDocumentType> GetAllInboundDocumentTypes();

        IEnumerable<IOutboundDocumentType> GetAllOutboundDocumentTypes();

        IEnumerable<IAddressorRecipient> GetAllAddressorRecipients();
    }
}
