/*
 * Replaces the inbound document types in the Dms database with those read from the
 * addressor/recipients data provider. ExecuteMasterDataTransfer writes a protocol header and
 * clears the existing entries through Delete. It then reads all source entries and copies each
 * into a fresh DTO through SaveInboundDocumentTypeToDms and SetRelevantData before inserting it. A
 * single TransferResult collects the errors, per-item warnings, cancellation and final counts that
 * the protocol manager records, and CheckContinueWorkAllowed decides after the delete and after
 * the read whether to go on. The wait dialog is optional, because every access to it is
 * null-checked.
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
	/// Transfers the inbound document types into the Dms database.
	/// </summary>
	[Service(typeof(IInboundDocumentTypeMasterDataTransferManager))]
	public sealed class InboundDocumentTypeMasterDataTransferManager : IInboundDocumentTypeMasterDataTransferManager
	{
		#region Fields

		/// <summary>
		/// Service container set by the constructor. The four collaborators below are resolved from
		/// its Services only when first needed.
		/// </summary>
		private readonly WorkItem workItem;
		private IResourceDataManager _resourceDataManager;
		private IInboundOutboundAddressorRecipientsDataProvider _inboundOutboundAddressorRecipientsDataProvider;
		private IInboundDocumentTypePersistenceService _inboundDocumentTypePersistenceService;
		private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="InboundDocumentTypeMasterDataTransferManager" /> class.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		public InboundDocumentTypeMasterDataTransferManager([ServiceDependency] WorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Each property resolves its service on first access and caches it in the matching backing
		/// field, so later calls reuse the same instance.
		/// </summary>
		private IResourceDataManager ResourceDataManager => _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));

		private IInboundDocumentTypePersistenceService InboundDocumentTypePersistenceService => _inboundDocumentTypePersistenceService ?? (_inboundDocumentTypePersistenceService = workItem.Services.Get<IInboundDocumentTypePersistenceService>(true));

		private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider => _inboundOutboundAddressorRecipientsDataProvider ?? (_inboundOutboundAddressorRecipientsDataProvider = workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true));

		private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager => _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));

		#endregion

		#region Public Methods

		/// <summary>
		/// Runs the transfer of InboundDocumentTypes.
		/// </summary>
		/// <param name="waitingDialog">The waiting dialog.</param>
		/// <returns>The result of the transfer</returns>
		public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
		{
			// The recorder scope is disposed on every exit path, including the early returns and a
			// rethrown exception.
			using (DmsRecorder.RecordScope(Reasons.EnterLeave, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				TransferResult result = new TransferResult();
				// This call sits outside the try block, so a failure here is not logged by the
				// handlers below and propagates straight to the caller.
				ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_InboundDocumentType_Header_All");

				try
				{
					// Read InboundDocumentTypes from Dms-Datenbank
					string progressText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					SetWaitingSubText(waitingDialog, progressText);
					// The result of Delete replaces the one created above, so all later errors,
					// warnings, cancellation and counts land on the object Delete returned. When
					// the check rejects it, nothing is read or inserted.
					result = Delete();
					if (!result.CheckContinueWorkAllowed())
					{
						return result;
					}

					IEnumerable<IInboundDocumentType> inboundDocumentTypes = null;

					try
					{
						inboundDocumentTypes = InboundOutboundAddressorRecipientsDataProvider.GetAllInboundDocumentTypes();
					}
					catch (Exception exception)
					{
						// Only Dms exceptions are logged here, with the read error key, and left
						// to the check below. Any other exception is rethrown into the outer
						// handlers, which log it with the write error key.
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Read_Result_Error");
						}
						else
						{
							throw;
						}
					}

					// Reached with inboundDocumentTypes still null when the read failed with a Dms
					// exception. The check on the result decides whether to stop.
					if (!result.CheckContinueWorkAllowed())
					{
						return result;
					}

					// Save InboundDocumentTypes in temporäre Dms-Datenbank
					InboundDocumentTypeEqualityComparer inboundDocumentTypeEqualityComparer = new InboundDocumentTypeEqualityComparer();
					int workItemCounter = 0;
					// Reuses the sequence if it is already an array and otherwise materializes it
					// once. A null sequence becomes an empty array, so the loop is skipped and
					// counts of 0 of 0 are recorded.
					IInboundDocumentType[] inboundDocumentTypeArray = inboundDocumentTypes as IInboundDocumentType[] ?? inboundDocumentTypes?.ToArray() ?? new IInboundDocumentType[0];
					int workItemCount = inboundDocumentTypeArray.Count();
					// Counts only inserts that returned without an exception, while
					// workItemCounter counts attempted items. For example, 5 items where the 2nd
					// insert fails give a counter of 5 and 4 saved items.
					int countSavedItems = 0;
					string progressDetailText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					// ReSharper disable PossibleMultipleEnumeration
					foreach (IInboundDocumentType inboundDocumentType in inboundDocumentTypeArray)
					{
						try
						{
							// Checked before each item. On cancel the result code becomes Canceled
							// and the loop stops, but the counts below are still recorded;
							// cancelling before the 4th of 10 items records 3 of 10.
							if (CheckWaitingCanceled(waitingDialog, result))
							{
								break;
							}

							workItemCounter++;
							// Passes the 1-based position and the total as format arguments, for
							// example 3 and 10 for the third of ten items.
							SetWaitingSubText(waitingDialog, string.Format(progressDetailText, workItemCounter, workItemCount));

							SaveInboundDocumentTypeToDms(inboundDocumentType, inboundDocumentTypeEqualityComparer);
							countSavedItems++;
						}
						catch (Exception exception)
						{
							if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
							{
								// A Dms exception for one item is logged as a warning naming that
								// item through GetBez, and the loop continues with the next item
								// without counting it as saved.
								ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, inboundDocumentType.GetBez(ResourceDataManager));
							}
							else
							{
								throw;
							}
						}
					}
					// ReSharper restore PossibleMultipleEnumeration
					ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, countSavedItems, workItemCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleInboundDocumentType");
				}
				catch (DmsAppComponentsBusinessException exception)
				{
					// Business exceptions are logged with the write error key and swallowed. The
					// method then returns the result carrying that error.
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Error");
				}
				catch (Exception exception)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Error");
					// Other exceptions, including non-Dms ones rethrown by the inner handlers, are
					// always logged, but only system exceptions propagate to the caller
					// afterwards.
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
		/// Returns true and marks the result Canceled only when a dialog exists and its token has
		/// been signalled. Without a dialog the transfer is never cancelled.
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
		/// Removes all existing inbound document types before anything is read, so entries inserted
		/// by this run are not added alongside old ones. Returns its own result: Ok on success, or
		/// carrying the logged error for a Dms exception; other exceptions propagate.
		/// </summary>
		private TransferResult Delete()
		{
			using (DmsRecorder.RecordScope(Reasons.Control, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.Delete, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				TransferResult result = new TransferResult();
				try
				{
					InboundDocumentTypePersistenceService.DeleteAllInboundDocumentTypes();
					result.ResultCode = ResultCode.Success;
				}
				catch (Exception exception)
				{
					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
					{
						ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.Delete, Namespace.TraceCategory, result, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Delete_Error");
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
		/// only the fields copied by SetRelevantData reach the database.
		/// </summary>
		private void SaveInboundDocumentTypeToDms(IInboundDocumentType inboundDocumentType, InboundDocumentTypeEqualityComparer inboundDocumentTypeEqualityComparer)
		{
			using (DmsRecorder.RecordScope(Reasons.Control, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.SaveInboundDocumentTypeToDms, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				Guard.ArgumentNotNull(inboundDocumentType, nameof(inboundDocumentType));
				Guard.ArgumentNotNull(inboundDocumentTypeEqualityComparer, nameof(inboundDocumentTypeEqualityComparer));

				IInboundDocumentType inboundDocumentTypeForDms = DmsServiceProvider.GetDto<IInboundDocumentType>();
				SetRelevantData(inboundDocumentTypeForDms, inboundDocumentType);

                InboundDocumentTypePersistenceService.InsertInboundDocumentType(inboundDocumentTypeForDms);
			}
		}

		/// <summary>
		/// Copies FriCheck, Number, Name and Guid from the source and marks the target as modified
		/// by "transfer" with SysIndexState 0. Any other field keeps the value the new DTO came
		/// with.
		/// </summary>
		private void SetRelevantData(IInboundDocumentType target, IInboundDocumentType source)
		{
			using (DmsRecorder.RecordScope(Reasons.Control, OpCodes.InboundDocumentTypeMasterDataTransferManagerModule.SetRelevantData, traceCategory: Namespace.TraceCategory, uiObject: this))
			{
				Guard.ArgumentNotNull(target, nameof(target));
				Guard.ArgumentNotNull(source, nameof(source));

				target.SysModifyUser = "transfer";
				target.SysIndexState = 0;
				target.FriCheck = source.FriCheck;
				target.Number = source.Number;
				target.Name = source.Name;
				target.Guid = source.Guid;
			}
		}

		#endregion
	}
}
