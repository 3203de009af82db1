/*
 * Transfers the inbound types.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for transferring the inbound types; one call runs the whole transfer and returns a
    /// TransferResult.
    /// </summary>
    public interface IInboundTypeMasterDataTransferManager
    {
        /// <summary>
        /// It takes no DataTransferOptions, so callers cannot narrow what it transfers.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog);
    }
}
