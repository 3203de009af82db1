/*
 * Runs a one-shot transfer through a single public entry point. It clears the target store, reads
 * every outbound document type from the source provider, and re-inserts each one as a fresh object
 * that carries only number, name and guid. Each stage can stop the run through the shared
 * TransferResult. Dependencies are resolved lazily from the injected WorkItem, so nothing is
 * looked up until the transfer actually runs. The wait dialog is optional throughout: a null
 * dialog means no progress text and no cancellation.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
    using Torderel.PeldeRel.AppComponents.PrivateInterface;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ResourceDataModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// DokumentarteUebertragungsmanager
    /// </summary>
    [Service(typeof(IOutboundDocumentTypeMasterDataTransferManager))]
    public sealed class OutboundDocumentTypeMasterDataTransferManager : IOutboundDocumentTypeMasterDataTransferManager
    {
        #region Fields

        /// <summary>
        /// Container used only by the lazy properties below to resolve services on first access.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Backing fields stay null until the matching property is first read, then keep the
        /// resolved service for the lifetime of this manager.
        /// </summary>
        private IResourceDataManager _resourceDataManager;
        private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;
        private IOutboundDocumentTypePersistenceService _outboundDocumentTypePersistenceService;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="OutboundDocumentTypeMasterDataTransferManager" />.
        /// </summary>
        /// <param name="workItem">
        ///     Private WorkItem for dependency injection.
        /// </param>
        public OutboundDocumentTypeMasterDataTransferManager(
            [ServiceDependency] WorkItem workItem)
        {
            // Only the WorkItem is stored here, so constructing the manager never touches the
            // services it will later use.
            this.workItem = workItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property below resolves its service from the WorkItem on first use and caches it in
        /// the backing field, so repeated calls reuse the same instance.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private IOutboundDocumentTypePersistenceService OutboundDocumentTypePersistenceService
        {
            get
            {
                return _outboundDocumentTypePersistenceService ??
                       (_outboundDocumentTypePersistenceService =
                           workItem.Services.Get<IOutboundDocumentTypePersistenceService>(true));
            }
        }

        private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider
        {
            get
            {
                return _inboundOutboundAddressorRecipientsDataProvider ?? (_inboundOutboundAddressorRecipientsDataProvider =
                           workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true));
            }
        }

        /// <summary>
        /// The protocol manager receives every header, warning, error and count written during a
        /// run, and it also updates the TransferResult passed to it.
        /// </summary>
        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get
            {
                return _protocolMasterDataTransferManager ??
                       (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));
            }
        }
        #endregion

        #region Methods
        /// <inheritdoc />
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
        {
            // The recording scope spans the whole run, including every early return, so the traced
            // call always covers delete, read and write.
            using (DmsRecorder.RecordScope(Reasons.InteractiveFunctionCall, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                try
                {
                    // The header is written before any work starts, so the protocol has a section
                    // even when the delete fails immediately.
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OutboundDocumentType_Header_All");

                    var progressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, progressText);
                    // The result of Delete replaces the local result, so a delete error recorded
                    // there decides whether the run continues at the next check.
                    transferResult = Delete();

                    // If the store could not be cleared, nothing is read or written; this avoids
                    // inserting on top of existing entries.
                    if (!transferResult.CheckContinueWorkAllowed()) return transferResult;

                    IEnumerable<IOutboundDocumentType> saobservices = null;

                    try
                    {
                        // A DMS-type read failure is logged as an error into transferResult and
                        // leaves saobservices null. Any other exception is rethrown to the outer
                        // handlers.
                        saobservices = InboundOutboundAddressorRecipientsDataProvider.GetAllOutboundDocumentTypes();
                    }
                    catch (Exception ex)
                    {
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Read_Result_Error");
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // Second gate: a recorded read error normally stops the run here, before any
                    // insert is attempted.
                    if (!transferResult.CheckContinueWorkAllowed()) return transferResult;

                    var equalityComparer = new OutboundDocumentTypeEqualityComparer();

                    var global = 0;

                    // Normalizes the read result to an array. An array is reused as is, a lazy
                    // sequence is materialized once, and null becomes an empty array, so counter
                    // is 0 and the loop does nothing.
                    var outboundDocumentTypes = saobservices as IOutboundDocumentType[] ??
                                                (saobservices != null ? saobservices.ToArray() : new IOutboundDocumentType[0]);

                    // The total is fixed before the loop, so the progress text and the final
                    // counts use the same denominator even if the loop stops early.
                    var counter = outboundDocumentTypes.Count();

                    var writeSuccess = 0;

                    var progressMaschinenbezogeneDatenSchreibenText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                    foreach (var saobservice in outboundDocumentTypes)
                    {
                        try
                        {
                            // Cancellation is checked before the counter is incremented. Example:
                            // cancelling while item 4 of 10 is due leaves global at 3, and the
                            // summary still reports against 10.
                            if (CheckWaitingCanceled(waitingDialog, transferResult))
                                break;
                            global++;

                            // global and counter are the first and second format arguments of the
                            // write-progress resource string, for example 5 and 12 for the fifth
                            // of twelve items.
                            SetWaitingSubText(waitingDialog, string.Format(progressMaschinenbezogeneDatenSchreibenText, global, counter));
                            SaveOutboundDocumentTypeToDms(saobservice, equalityComparer);
                            // Reached only when the insert did not throw. With 10 items and 2 DMS
                            // failures, writeSuccess ends at 8 while counter stays 10.
                            writeSuccess++;
                        }
                        catch (Exception ex)
                        {
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                            {
                                // A DMS-type failure on one item is logged as a warning named
                                // after that item, and the loop goes on with the next item.
                                // Non-DMS exceptions leave the loop through the rethrow below.
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, saobservice.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }

                    // Runs after a full loop and after a cancel break alike, recording how many
                    // items were written out of the total read.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, writeSuccess, counter, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOutboundDocumentType");
                }
                catch (DmsAppComponentsBusinessException ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Error");
                }
                catch (Exception ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Error");
                    // Non-system exceptions end here after being logged, and the caller gets the
                    // failed result. System exceptions are logged and then propagated.
                    if (ex.IsSystemException())
                        throw;
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Returns true and marks the result as cancelled only when a dialog exists and its token
        /// has been signalled. Without a dialog the run can never be cancelled.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested == true)
                {
                    transferResult.ResultCode = ResultCode.Canceled;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null dialog is ignored, so callers may pass null for headless runs.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            if (waitDialog == null)
                return;

            waitDialog.SubStatusText = subText;
        }

        /// <summary>
        ///     Löscht alle DokumentarteDokuments in der Metabasis.
        /// </summary>
        private TransferResult Delete()
        {
            // Uses its own TransferResult. Success is set only after the delete call returns, and
            // on a DMS failure the result carries the protocol error instead.
            using (DmsRecorder.RecordScope(Reasons.InteractiveServiceCall, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                try
                {
                    OutboundDocumentTypePersistenceService.DeleteAllOutboundDocumentTypes();
                    transferResult.ResultCode = ResultCode.Success;
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Delete_Error");
                    }
                    else
                    {
                        // Non-DMS failures are not protocolled here. Inside
                        // ExecuteMasterDataTransfer they reach the outer generic catch.
                        throw;
                    }
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Called once per source item. Any exception thrown here is classified by the per-item
        /// catch in the loop.
        /// </summary>
        private void SaveOutboundDocumentTypeToDms(IOutboundDocumentType outboundDocumentType,
            OutboundDocumentTypeEqualityComparer outboundDocumentTypeEqualityComparer)
        {
            using (DmsRecorder.RecordScope(Reasons.InteractiveServiceCall, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.SaveOutboundDocumentTypeToDms, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(outboundDocumentType, "outboundDocumentType");
                Guard.ArgumentNotNull(outboundDocumentTypeEqualityComparer, "outboundDocumentTypeEqualityComparer");

                // A new DTO is created instead of inserting the source object, so only the fields
                // set in SetRelevantData are written to the store.
                var outboundDocumentTypeNew = DmsServiceProvider.GetDto<IOutboundDocumentType>();
                SetRelevantData(outboundDocumentTypeNew, outboundDocumentType);

                OutboundDocumentTypePersistenceService.InsertOutboundDocumentType(outboundDocumentTypeNew);
            }
        }

        /// <summary>
        /// Overwrites target with the fixed modify user and index state, and copies only Number,
        /// Name and Guid from source. Any other source properties are not carried over.
        /// </summary>
        private void SetRelevantData(IOutboundDocumentType target, IOutboundDocumentType source)
        {
            using (DmsRecorder.RecordScope(Reasons.InteractiveServiceCall, OpCodes.OutboundDocumentTypeMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");
                target.SysModifyUser = "transfer";
                target.SysIndexState = 0;
                target.Number = source.Number;
                target.Name = source.Name;
                target.Guid = source.Guid;
            }
        }
        #endregion
    }
}
