/*
 * Transfers the PfB lists: inbound/outbound types, document types and addressor recipients.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    public interface IInboundOutboundAddressorRecipientsMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
    }
}
