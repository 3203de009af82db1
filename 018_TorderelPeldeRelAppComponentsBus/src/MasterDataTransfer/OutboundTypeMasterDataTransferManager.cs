/*
 * Replaces the outbound types in the Dms database with those read from the addressor/recipients
 * data provider. ExecuteMasterDataTransfer writes a protocol header and clears the existing
 * entries through Delete. It then reads all source entries and copies each into a fresh DTO
 * through SaveOutboundTypeToDms and SetRelevantData before inserting it. A single TransferResult
 * collects the errors, per-item warnings, cancellation and final counts that the protocol manager
 * records, and CheckContinueWorkAllowed decides after the delete and after the read whether to go
 * on. The wait dialog is optional, because every access to it is null-checked.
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
	/// Transfers the outbound types into the Dms database.
	/// </summary>
	[Service(typeof(IOutboundTypeMasterDataTransferManager))]
	public sealed class OutboundTypeMasterDataTransferManager : IOutboundTypeMasterDataTransferManager
	{
		#region Fields

		/// <summary>
		/// Service container set by the constructor. The four collaborators below are resolved from
		/// its Services only on first use.
		/// </summary>
		private readonly WorkItem workItem;
		private IResourceDataManager _resourceDataManager;
		private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;
		private IOutboundTypePersistenceService _outboundTypePersistenceService;
		private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="OutboundTypeMasterDataTransferManager" /> class.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		public OutboundTypeMasterDataTransferManager([ServiceDependency] WorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Each property resolves its service once and caches it in the matching backing field, so
		/// later calls reuse that instance.
		/// </summary>
		private IResourceDataManager ResourceDataManager => _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));

		private IOutboundTypePersistenceService OutboundTypePersistenceService => _outboundTypePersistenceService ?? (_outboundTypePersistenceService = workItem.Services.Get<IOutboundTypePersistenceService>(true));

		private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider => _inboundOutboundAddressorRecipientsDataProvider ?? (_inboundOutboundAddressorRecipientsDataProvider = workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true));

		private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager => _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));

		#endregion

		#region Public Methods

		/// <summary>
		/// Runs the transfer of outboundType.
		/// </summary>
		/// <param name="waitingDialog">The waiting dialog.</param>
		/// <returns>The result of the transfer</returns>
		public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
		{
			// The recorder scope is disposed on every exit path, including early returns and
			// rethrown exceptions.
			using (DmsRecorder.RecordScope(Reasons.EnterLeave, OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				TransferResult result = new TransferResult();
				try
				{
					// Sits inside the try block, so a failure writing the header is logged by the
					// catches below with the write error key.
					ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OutboundType_Header_All");

					// Read OutboundTypes from Dms-Datenbank
					string progressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					SetWaitingSubText(waitingDialog, progressText);
					// The result of Delete replaces the one created above, so all later errors,
					// warnings, cancellation and counts are recorded on the object Delete
					// returned. When the check rejects it, nothing is read or inserted.
					result = Delete();
					if (!result.CheckContinueWorkAllowed())
					{
						return result;
					}

					IEnumerable<IOutboundType> outboundTypes = null;

					try
					{
						outboundTypes = InboundOutboundAddressorRecipientsDataProvider.GetAllOutboundTypes();
					}
					catch (Exception exception)
					{
						// Only Dms exceptions are logged here, with the read error key, and left
						// to the check below. Any other exception is rethrown into the outer
						// handlers.
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Read_Result_Error");
						}
						else
						{
							throw;
						}
					}

					// Reached with outboundTypes still null when the read failed with a Dms
					// exception. The result decides whether to stop.
					if (!result.CheckContinueWorkAllowed())
					{
						return result;
					}

					// Save OutboundTypes in temporäre Dms-Datenbank
					OutboundTypeEqualityComparer outboundTypeEqualityComparer = new OutboundTypeEqualityComparer();
					int workItemCounter = 0;
					// Reuses an existing array or materializes the sequence once. A null sequence
					// becomes an empty array, so no item is processed and counts of 0 of 0 are
					// recorded.
					IOutboundType[] outboundTypeArray = outboundTypes as IOutboundType[] ?? outboundTypes?.ToArray() ?? new IOutboundType[0];
					int workItemCount = outboundTypeArray.Count();
					// Only successful inserts are counted here, while workItemCounter counts
					// attempts. For example, 6 items with one failed insert give 6 attempts and 5
					// saved items.
					int countSavedItems = 0;
					string progressDetailText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					// ReSharper disable PossibleMultipleEnumeration
					foreach (IOutboundType outboundType in outboundTypeArray)
					{
						try
						{
							// Checked before each item. Cancellation sets the result code to
							// Canceled and leaves the loop, and the counts are still recorded;
							// cancelling before the 3rd of 8 items records 2 of 8.
							if (CheckWaitingCanceled(waitingDialog, result))
							{
								break;
							}

							workItemCounter++;
							// Passes the 1-based position and the total as format arguments, for
							// example 2 and 8 for the second of eight items.
							SetWaitingSubText(waitingDialog, string.Format(progressDetailText, workItemCounter, workItemCount));

							SaveOutboundTypeToDms(outboundType, outboundTypeEqualityComparer);
							countSavedItems++;
						}
						catch (Exception exception)
						{
							if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
							{
								// A Dms exception for one item becomes a warning naming that item
								// through GetBez. The loop goes on, and the item is not counted as
								// saved.
								ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, outboundType.GetBez(ResourceDataManager));
							}
							else
							{
								throw;
							}
						}
					}
					// ReSharper restore PossibleMultipleEnumeration
					ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, countSavedItems, workItemCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOutboundType");
					// Normal exit. The return after the catch blocks is reached only when an
					// exception was logged and not rethrown.
					return result;
				}
				catch (DmsAppComponentsBusinessException exception)
				{
					// Business exceptions are logged with the write error key and swallowed, so
					// the caller receives a result carrying the error.
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Error");
				}
				catch (Exception exception)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Error");
					// Other exceptions, including non-Dms ones rethrown by the inner handlers, are
					// always logged. Only system exceptions are then rethrown.
					if (exception.IsSystemException())
					{
						throw;
					}
				}

				return result;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns true and sets the result to Canceled only when a dialog is present and its token
		/// has been signalled. With no dialog the loop always runs to the end.
		/// </summary>
		private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
		{
			if (waitingDialog != null)
			{
				if (waitingDialog.CancellationToken.IsCancellationRequested)
				{
					transferResult.ResultCode = ResultCode.Canceled;
					return true;
				}
			}

			return false;
		}

		private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
		{
			if (waitDialog == null)
			{
				return;
			}

			waitDialog.SubStatusText = subText;
		}

		/// <summary>
		/// Clears all existing outbound types before the read, so this run's inserts are not added
		/// alongside old entries. Returns its own result: Ok on success, or carrying the logged
		/// error for a Dms exception; any other exception propagates.
		/// </summary>
		private TransferResult Delete()
		{
			using (DmsRecorder.RecordScope(Reasons.Control, OpCodes.OutboundTypeMasterDataTransferManagerModule.Delete, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				TransferResult result = new TransferResult();
				try
				{
					OutboundTypePersistenceService.DeleteAllOutboundTypes();
					result.ResultCode = ResultCode.Success;
				}
				catch (Exception exception)
				{
					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
					{
						ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OutboundTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Delete_Error");
					}
					else
					{
						throw;
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Inserts a new DTO obtained from DmsServiceProvider rather than the source object, so
		/// only the fields copied by SetRelevantData are written.
		/// </summary>
		private void SaveOutboundTypeToDms(IOutboundType outboundType, OutboundTypeEqualityComparer outboundTypeEqualityComparer)
		{
			using (DmsRecorder.RecordScope(Reasons.Control, OpCodes.OutboundTypeMasterDataTransferManagerModule.SaveOutboundTypeToDms, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				Guard.ArgumentNotNull(outboundType, nameof(outboundType));
				Guard.ArgumentNotNull(outboundTypeEqualityComparer, nameof(outboundTypeEqualityComparer));

				IOutboundType outboundTypeForDms = DmsServiceProvider.GetDto<IOutboundType>();
				SetRelevantData(outboundTypeForDms, outboundType);

				OutboundTypePersistenceService.InsertOutboundType(outboundTypeForDms);
			}
		}

		/// <summary>
		/// Copies Name, Active and Guid from the source and marks the target as modified by
		/// "transfer" with SysIndexState 0. All other fields keep the values of the new DTO.
		/// </summary>
		private void SetRelevantData(IOutboundType target, IOutboundType source)
		{
			using (DmsRecorder.RecordScope(Reasons.Control, OpCodes.OutboundTypeMasterDataTransferManagerModule.SetRelevantData, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				Guard.ArgumentNotNull(target, nameof(target));
				Guard.ArgumentNotNull(source, nameof(source));

				target.SysModifyUser = "transfer";
				target.SysIndexState = 0;
				target.Name = source.Name;
                target.Active = source.Active;
                target.Guid = source.Guid;
			}
		}

		#endregion
	}
}
