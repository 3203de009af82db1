/*
 * Transfers the outbound document types.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for the outbound-document-type transfer; it takes only a wait dialog and returns a
    /// TransferResult.
    /// </summary>
    public interface IOutboundDocumentTypeMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog);
    }
}
