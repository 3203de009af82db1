/*
 * Transfers the clients and client groups.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    public interface IClientMasterDataTransferManager
    {
        /// <summary>
        /// Takes the same wait dialog and options as the company transfer.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions);
        /// <summary>
        /// Serializes a sequence of clients to one XML string, the client counterpart of
        /// CaseFileListToXml.
        /// </summary>
        string ClientListToXml(IEnumerable<IClient> clientList);
    }
}
