/*
 * Replaces the stored inbound types with those read from the addressor/recipients data provider.
 * It first deletes all stored inbound types, then reads the source list and inserts one new DTO
 * per source item, copying only a few fields. ExecuteMasterDataTransfer drives the run, and
 * Delete, SaveInboundTypeToDms and SetRelevantData are its steps. Each step writes its outcome
 * into a TransferResult and into the shared protocol manager. Collaborating services are looked up
 * lazily from the work item and cached in fields. The wait dialog is optional throughout; when one
 * is given, it shows per-item progress and is polled for cancellation before each item.
 */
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

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Dieser MasterDataTransferManager überträgt die Eingangsarten.
    /// </summary>
    [Service(typeof(IInboundTypeMasterDataTransferManager))]
    public sealed class InboundTypeMasterDataTransferManager : IInboundTypeMasterDataTransferManager
    {
        #region Fields

        /// <summary>
        /// Service container for the lazy lookups below; the constructor only stores it, so no
        /// service is resolved until a property is first read.
        /// </summary>
        private readonly WorkItem workItem;
        private IResourceDataManager _resourceDataManager;
        private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;
        private IInboundTypePersistenceService _inboundTypePersistenceService;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        #endregion

        #region Constructor + Destructor

        public InboundTypeMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property resolves its service from the work item on first access and caches it in
        /// the backing field, so later reads reuse the same instance.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private IInboundTypePersistenceService InboundTypePersistenceService
        {
            get { return _inboundTypePersistenceService ?? (_inboundTypePersistenceService = workItem.Services.Get<IInboundTypePersistenceService>(true)); }
        }

        private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider
        {
            get
            {
                return _inboundOutboundAddressorRecipientsDataProvider ??
                       (_inboundOutboundAddressorRecipientsDataProvider = workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true));
            }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        #endregion

        #region IMasterDataTransferManager Members

        /// <inheritdoc />
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
        {
            // The recorder scope wraps the whole run, including every early return, so the trace
            // covers delete, read and write.
            using (DmsRecorder.RecordScope(Reasons.ServiceCall, OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                var result = new TransferResult();

                // Written before the try block, so the protocol section header appears even when
                // deleting or reading fails.
                ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_InboundType_Header_All", 0);

                try
                {
                    var progress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, progress);

                    // The result from Delete replaces the fresh one created above, and its errors
                    // and result code carry through the rest of the run. Deleting happens before
                    // reading, so a failed read returns with the stored inbound types already
                    // removed.
                    result = Delete();

                    // Stops here, before anything is read, when the delete result does not allow
                    // further work.
                    if (!result.CheckContinueWorkAllowed())
                        return result;

                    IEnumerable<IInboundType> inboundTypes;
                    try
                    {
                        inboundTypes = InboundOutboundAddressorRecipientsDataProvider.GetAllInboundTypes();
                    }
                    catch (Exception exception)
                    {
                        // Only DMS exceptions become a protocolled read error and an early return;
                        // any other exception is rethrown to the outer handlers below.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception,
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Read_Result_Error");

                            return result;
                        }

                        throw;
                    }

                    var inboundTypeEqualityComparer = new InboundTypeEqualityComparer();

                    // transferedItemsCount counts attempts and feeds the 1-based progress text,
                    // while countTransferedItems counts only successful inserts. With ten items
                    // where the fourth fails with a DMS exception, progress runs from 1 to 10 and
                    // 9 is reported as transferred.
                    var transferedItemsCount = 0;
                    // Materialises the sequence once, so Count and the loop do not enumerate the
                    // provider result twice; an array is reused as is. A null sequence makes
                    // ToArray throw, and the outer catch protocols that.
                    var inboundTypeArray = inboundTypes as IInboundType[] ?? inboundTypes.ToArray();
                    var allItemsCount = inboundTypeArray.Count();
                    var countTransferedItems = 0;

                    var writeProgress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                    foreach (var inboundType in inboundTypeArray)
                    {
                        try
                        {
                            // Checked before each item, so a cancel stops the loop before the next
                            // insert; items already inserted stay, and the counts below reflect
                            // the partial run.
                            if (CheckWaitingCanceled(waitingDialog, result))
                                break;

                            transferedItemsCount++;
                            // Formatted with the current position and the total, e.g. 3 and 10 for
                            // the third of ten items.
                            SetWaitingSubText(waitingDialog, string.Format(writeProgress, transferedItemsCount, allItemsCount));

                            SaveInboundTypeToDms(inboundType, inboundTypeEqualityComparer);
                            countTransferedItems++;
                        }
                        catch (Exception exception)
                        {
                            // A DMS failure on one item is logged as a warning naming that item,
                            // and the loop goes on. Any other exception leaves the loop, skips the
                            // remaining items and reaches the outer handlers.
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result,
                                    exception, inboundType.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                    // Reached after a full loop or a cancel break; records how many of all items
                    // were inserted.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result,
                        countTransferedItems, allItemsCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleInboundType");

                    return result;
                }
                catch (DmsAppComponentsBusinessException exception)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Error");
                }
                catch (Exception exception)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Error");

                    // Non-DMS exceptions are protocolled first and then rethrown only when classed
                    // as system exceptions; otherwise the error result is returned.
                    if (exception.IsSystemException())
                        throw;
                }

                return result;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null dialog means no cancellation is possible. On cancel, the result code is set to
        /// CancelledByUser, so callers can tell it apart from a failure.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if ((waitingDialog != null) && waitingDialog.CancellationToken.IsCancellationRequested)
            {
                transferResult.ResultCode = ResultCode.Canceled;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ignores a null dialog, so every progress update can be called unconditionally.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            if (waitDialog == null)
                return;

            waitDialog.SubStatusText = subText;
        }

        /// <summary>
        /// Delete.
        /// </summary>
        private TransferResult Delete()
        {
            // Returns its own TransferResult: Success when DeleteAllInboundTypes completes, or the
            // protocolled error when it throws a DMS exception. Any other exception propagates to
            // ExecuteMasterDataTransfer.
            using (DmsRecorder.RecordScope(Reasons.CommandAction, OpCodes.InboundTypeMasterDataTransferManagerModule.Delete, null, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();
                try
                {
                    InboundTypePersistenceService.DeleteAllInboundTypes();
                    transferResult.ResultCode = ResultCode.Success;
                }
                catch (Exception exception)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, transferResult, exception,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Delete_Error");
                    }
                    else
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        }

        /// <summary>
        /// SaveInboundTypeToDms.
        /// </summary>
        private void SaveInboundTypeToDms(IInboundType inboundType, InboundTypeEqualityComparer inboundTypeEqualityComparer)
        {
            using (DmsRecorder.RecordScope(Reasons.CommandAction, OpCodes.InboundTypeMasterDataTransferManagerModule.SaveInboundTypeToDms, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(inboundType, "inboundType");
                Guard.ArgumentNotNull(inboundTypeEqualityComparer, "inboundTypeEqualityComparer");

                // A new DTO from the service provider is filled instead of inserting the source
                // object, so only the fields copied in SetRelevantData reach the store.
                var target = DmsServiceProvider.GetDto<IInboundType>();

                SetRelevantData(target, inboundType);

                InboundTypePersistenceService.InsertInboundType(target);
            }
        }

        /// <summary>
        /// Takes over Name, Active and Guid from the source and marks the target as transferred.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="source"></param>
        private void SetRelevantData(IInboundType target, IInboundType source)
        {
            using (DmsRecorder.RecordScope(Reasons.CommandAction, OpCodes.InboundTypeMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // These system fields are set the same way on every transferred record, whatever
                // the source holds.
                target.SysModifyUser = "transfer";
                target.SysIndexState = 0;
                target.Name = source.Name;
                target.Active = source.Active;
                // Copying the Guid keeps the source identity on the inserted record.
                target.Guid = source.Guid;
            }
        }

        #endregion
    }
}
