/*
 * Reads the PfB lists from the master-data service: records "InboundType", "OutboundType",
 * "InboundDocumentType", "OutboundDocumentType" and "AddressorRecipient" (the common list) or
 * "AddressorRecipientIndividual" (the individually maintained one).
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System.Collections.Generic;
    using System.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// A single class answers both the common PfB lists and the individually maintained
    /// addressor/recipient list, so it is registered under both service interfaces.
    /// </summary>
    [Service(typeof(IInboundOutboundAddressorRecipientsDataProvider))]
    [Service(typeof(IAddressorRecipientsIndividualDataProvider))]
    public sealed class InboundOutboundAddressorRecipientsDataProvider : IInboundOutboundAddressorRecipientsDataProvider, IAddressorRecipientsIndividualDataProvider
    {
        public IEnumerable<IInboundType> GetAllInboundTypes()
        {
            return Read<IInboundType>("InboundType");
        }

        public IEnumerable<IOutboundType> GetAllOutboundTypes()
        {
            return Read<IOutboundType>("OutboundType");
        }

        public IEnumerable<IInboundDocumentType> GetAllInboundDocumentTypes()
        {
            return Read<IInboundDocumentType>("InboundDocumentType");
        }

        public IEnumerable<IOutboundDocumentType> GetAllOutboundDocumentTypes()
        {
            return Read<IOutboundDocumentType>("OutboundDocumentType");
        }

        public IEnumerable<IAddressorRecipient> GetAllAddressorRecipients()
        {
            return Read<IAddressorRecipient>("AddressorRecipient");
        }

        public IEnumerable<IAddressorRecipient> GetAllAddressorRecipientsIndividual()
        {
            // It returns the same item type as GetAllAddressorRecipients; only the record name
            // that is read differs.
            return Read<IAddressorRecipient>("AddressorRecipientIndividual");
        }

        private static IList<T> Read<T>(string element) where T : class
        {
            // Reads every record with the given element name, with no filter, and turns each into
            // a T via Dto. The list is built before it is returned, so an empty or missing answer
            // from the service gives an empty list rather than null.
            return MasterDataSource.Records(element).Select(MasterDataSource.Dto<T>).ToList();
        }
    }
}
