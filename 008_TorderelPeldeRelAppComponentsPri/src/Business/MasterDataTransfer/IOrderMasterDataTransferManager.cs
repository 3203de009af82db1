/*
 * Transfers the orders.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for the order transfer, plus a helper that renders orders as XML text.
    /// </summary>
    public interface IOrderMasterDataTransferManager
    {
        /// <summary>
        /// Like the lawyer transfer, this method takes the caller's DataTransferResult as well as
        /// returning a TransferResult.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
        string OrderListToXml(IEnumerable<IOrder> orderList);
    }
}
