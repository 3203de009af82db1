/*
 * Transfers the case files of the lawyer data.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    public interface ICaseFileMasterDataTransferManager
    {
        /// <summary>
        /// Besides the options, this manager also takes a DataTransferResult, so the caller
        /// supplies a result object in addition to the returned TransferResult.
        /// </summary>
        TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
        /// <summary>
        /// Turns a sequence of case files into a single XML string.
        /// </summary>
        string CaseFileListToXml(IEnumerable<ICaseFile> caseFileList);
    }
}
