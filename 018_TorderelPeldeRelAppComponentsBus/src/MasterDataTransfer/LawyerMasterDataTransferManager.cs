/*
 * Runs the lawyer part of the master data transfer: it writes the protocol header, runs the unit
 * transfer and, only when that outcome still allows further work, runs the case-file transfer.
 * Both outcomes are collected in one TransferResult. The dependent managers are fetched lazily
 * from the work item and cached, and exceptions are recorded on the result, with only system
 * exceptions rethrown.
 */
using System;

using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [Service(typeof(ILawyerMasterDataTransferManager))]
    public sealed class LawyerMasterDataTransferManager : ILawyerMasterDataTransferManager
    {
        private readonly WorkItem workItem;

        private ICaseFileMasterDataTransferManager _caseFileMasterDataTransferManager;

        private IUnitMasterDataTransferManager _unitMasterDataTransferManager;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        public LawyerMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        private ICaseFileMasterDataTransferManager CaseFileMasterDataTransferManager
        {
            get { return _caseFileMasterDataTransferManager ?? (_caseFileMasterDataTransferManager = workItem.Services.Get<ICaseFileMasterDataTransferManager>(true)); }
        }

        private IUnitMasterDataTransferManager UnitMasterDataTransferManager
        {
            get { return _unitMasterDataTransferManager ?? (_unitMasterDataTransferManager = workItem.Services.Get<IUnitMasterDataTransferManager>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        /// <summary>
        /// Returns an empty result and does nothing when CaseFiles is false, or when a specific
        /// case file is requested but neither a SearchGuid nor a register number is given. Once
        /// CaseFiles is true, FilterCaseFiles is read without a null check.
        /// </summary>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.LawyerMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Business.Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");
                var transferResult = new TransferResult();
                try
                {
                    if ((dataTransferOptions.CaseFiles == false) || (dataTransferOptions.FilterCaseFiles.SpecificCaseFile && dataTransferOptions.FilterCaseFiles.SearchGuid == Guid.Empty && string.IsNullOrEmpty(dataTransferOptions.FilterCaseFiles.SearchRegisterNr)))
                    {
                        return transferResult;
                    }

                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Lawyer_Header_Main");
                    // The unit result is attached as a sub-result, and the check below then
                    // decides from it whether case files may be processed.
                    transferResult.AddSubResult(UnitMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions));
                    if (transferResult.CheckContinueWorkAllowed() == false)
                    {
                        return transferResult;
                    }
                    // The case-file result is merged with AddResult rather than as a sub-result.
                    // It is given the same dialog and options plus the caller's
                    // dataTransferResult.
                    transferResult.AddResult(CaseFileMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult));

  
                    return transferResult;
                }
                catch (DmsAppComponentsBusinessException ex)
                {
                    // Errors from either stage are logged under the case-file write error text and
                    // returned on the result instead of being thrown.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.LawyerMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Business.Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error", null);
                }
                catch (Exception ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.LawyerMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Business.Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error", null);
                    // Only exceptions classed as system exceptions leave this method, and they are
                    // logged before being rethrown.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        }
    }
}
