/*
 * Transfers the addressor recipients.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// One call runs the whole transfer; unlike the client and company managers, it takes no
    /// DataTransferOptions.
    /// </summary>
    public interface IAddressorRecipientsMasterDataTransferManager
    {
        /// <summary>
        /// The caller passes the wait dialog to use during the run and gets the outcome as a
        /// TransferResult.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog);
    }
}
