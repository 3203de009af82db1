/*
 * Transfers the outbound types.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for the outbound-type transfer; it takes only a wait dialog, no options, and
    /// returns a TransferResult.
    /// </summary>
    public interface IOutboundTypeMasterDataTransferManager
    {
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog);
    }
}
