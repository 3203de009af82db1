/*
 * Transfers the lawyer data (case files).
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for the case-file transfer: the options pick what to transfer, and the wait dialog
    /// shows progress.
    /// </summary>
    public interface ILawyerMasterDataTransferManager
    {
        /// <summary>
        /// The caller supplies the DataTransferResult, so one object can collect results across
        /// several transfer calls.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
    }
}
