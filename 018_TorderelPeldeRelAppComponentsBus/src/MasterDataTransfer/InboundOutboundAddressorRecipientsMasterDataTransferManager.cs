/*
 * Runs the complete transfer of inbound types, outbound types, inbound document types, outbound
 * document types and addressor/recipient data as one chained operation. ExecuteMasterDataTransfer
 * calls each sub-manager in that fixed order with the same wait dialog and folds every sub-result
 * into one combined TransferResult. After each step it checks whether work may continue, so a stop
 * in one step skips all later ones. Sub-managers are resolved lazily from the work item. Nothing
 * runs unless the Pfb option is set.
 */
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
    /// <summary>
    /// Der InboundOutboundAddressorRecipientsMasterDataTransfer ist das zentrale Schreibmodul für die Eingangsarten,
    /// die Ausgangsarten sowie die Absender/Empfänger-Daten.
    /// </summary>
    [Service(typeof(IInboundOutboundAddressorRecipientsMasterDataTransferManager))]
    public sealed class InboundOutboundAddressorRecipientsMasterDataTransferManager : IInboundOutboundAddressorRecipientsMasterDataTransferManager
    {
        #region Fields

        /// <summary>
        /// Only the work item is set at construction; the other fields stay null until their
        /// property is first read.
        /// </summary>
        private readonly WorkItem workItem;
        private IAddressorRecipientsMasterDataTransferManager _addressorRecipientsMasterDataTransferManager;
        private IInboundTypeMasterDataTransferManager _inboundTypeMasterDataTransferManager;
        private IInboundDocumentTypeMasterDataTransferManager _inboundDocumentTypeMasterDataTransferManager;
        private IOutboundTypeMasterDataTransferManager _outboundTypeMasterDataTransferManager;
        private IOutboundDocumentTypeMasterDataTransferManager _outboundDocumentTypeMasterDataTransferManager;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        #endregion

        #region Constructor + Destructor

        public InboundOutboundAddressorRecipientsMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property resolves its manager from the work item on first use and caches it, so a
        /// sub-manager is never resolved for a run that stops before reaching it.
        /// </summary>
        private IAddressorRecipientsMasterDataTransferManager AddressorRecipientsMasterDataTransferManager
        {
            get
            {
                return _addressorRecipientsMasterDataTransferManager ?? (_addressorRecipientsMasterDataTransferManager = workItem.Services.Get<IAddressorRecipientsMasterDataTransferManager>(true));
            }
        }

        private IInboundTypeMasterDataTransferManager InboundTypeMasterDataTransferManager
        {
            get { return _inboundTypeMasterDataTransferManager ?? (_inboundTypeMasterDataTransferManager = workItem.Services.Get<IInboundTypeMasterDataTransferManager>(true)); }
        }

        private IInboundDocumentTypeMasterDataTransferManager InboundDocumentTypeMasterDataTransferManager
        {
            get
            {
                return _inboundDocumentTypeMasterDataTransferManager ?? (_inboundDocumentTypeMasterDataTransferManager = workItem.Services.Get<IInboundDocumentTypeMasterDataTransferManager>(true));
            }
        }

        private IOutboundDocumentTypeMasterDataTransferManager OutboundDocumentTypeMasterDataTransferManager
        {
            get
            {
                return _outboundDocumentTypeMasterDataTransferManager ?? (_outboundDocumentTypeMasterDataTransferManager = workItem.Services.Get<IOutboundDocumentTypeMasterDataTransferManager>(true));
            }
        }

        private IOutboundTypeMasterDataTransferManager OutboundTypeMasterDataTransferManager
        {
            get { return _outboundTypeMasterDataTransferManager ?? (_outboundTypeMasterDataTransferManager = workItem.Services.Get<IOutboundTypeMasterDataTransferManager>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        #endregion

        #region IMasterDataTransferManager Members

        /// <inheritdoc />
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.ServiceCall, OpCodes.InboundOutboundAddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                // A null options object throws before the try block, so it is not protocolled as a
                // transfer error.
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");
                var result = new TransferResult();
                try
                {
                    // With Pfb off, the fresh result is returned without a protocol header or any
                    // sub-transfer.
                    if (dataTransferOptions.Pfb == false)
                        return result;

                    // This main header comes before the section headers each sub-manager writes,
                    // such as the inbound type header.
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_PfB_Header_Main", 0);
                    // Inbound types go first. AddSubResult merges each step's outcome into result,
                    // and CheckContinueWorkAllowed on the combined result decides whether the next
                    // step runs. The same dialog is passed on, so a cancel is seen by whichever
                    // step is running.
                    result.AddSubResult(InboundTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!result.CheckContinueWorkAllowed())
                        return result;

                    result.AddSubResult(OutboundTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!result.CheckContinueWorkAllowed())
                        return result;

                    result.AddSubResult(InboundDocumentTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!result.CheckContinueWorkAllowed())
                        return result;

                    result.AddSubResult(OutboundDocumentTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!result.CheckContinueWorkAllowed())
                        return result;

                    // Last step, so its sub-result is added and returned without a continue check.
                    result.AddSubResult(AddressorRecipientsMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    return result;
                }
                catch (DmsAppComponentsBusinessException exception)
                {
                    // Only exceptions that escape a sub-manager land here. They are protocolled
                    // against the combined result, which already holds the sub-results added
                    // before the failure.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundOutboundAddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundOutboundAddressorRecipients_Transfer_Error");
                }
                catch (System.Exception exception)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundOutboundAddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundOutboundAddressorRecipients_Transfer_Error");

                    // System exceptions are rethrown after protocolling; others fall through to
                    // return the partial result.
                    if (exception.IsSystemException())
                        throw;
                }
                return result;
            }
        }

        #endregion
    }
}
