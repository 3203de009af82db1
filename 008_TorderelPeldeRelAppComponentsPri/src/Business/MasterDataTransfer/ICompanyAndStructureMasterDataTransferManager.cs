/*
 * Transfers companies and their structures.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    public interface ICompanyAndStructureMasterDataTransferManager
    {
        /// <summary>
        /// Runs companies and their structures as one transfer, steered by the options the caller
        /// passes, and reports the outcome as a TransferResult.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
    }
}
