/*
 * Transfers the inbound document types.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    public interface IInboundDocumentTypeMasterDataTransferManager
    {
        /// <summary>
        /// Like the addressor-recipient transfer, this takes only the wait dialog and no options,
        /// and returns a TransferResult.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog);
    }
}
