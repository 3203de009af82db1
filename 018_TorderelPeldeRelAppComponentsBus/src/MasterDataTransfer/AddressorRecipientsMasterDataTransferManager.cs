/*
 * Runs a three-step transfer driven by ExecuteMasterDataTransfer: Delete clears the persisted
 * entries, TransferAllAddressorRecipients copies the entries read from the inbound/outbound
 * provider, and TransferAllAddressorRecipientsIndividual copies those from the individual provider
 * when the environment allows it. Each step builds its own TransferResult, and the entry method
 * adds the later two to the delete result as sub-results. It stops as soon as a result no longer
 * allows work to continue. Both copy steps share SaveAdressorRecipientToDms, which looks up each
 * entry by number and then inserts it, updates it or leaves it unchanged. Per-item DMS failures
 * become protocol warnings, while read or step failures become protocol errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer;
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
	[Service(typeof(IAddressorRecipientsMasterDataTransferManager))]
	public sealed class AddressorRecipientsMasterDataTransferManager : IAddressorRecipientsMasterDataTransferManager
	{
        #region private variables

        /// <summary>
        /// The only injected dependency; every other service below is resolved from its Services
        /// collection on first use.
        /// </summary>
        private readonly WorkItem workItem;
		/// <summary>
		/// Backing fields for the lazily resolved properties below; each stays null until its
		/// property is first read.
		/// </summary>
		private IInboundOutboundAddressorRecipientsDataProvider inboundOutboundAddressorRecipientsDataProvider;
		private IAddressorRecipientsIndividualDataProvider addressorRecipientsIndividualDataProvider;
		private IAddressorRecipientPersistenceService addressorRecipientPersistenceService;
		private IResourceDataManager resourceDataManager;
		private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
		private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;

		#endregion

        #region constructors and destructors

        /// <summary>
        /// Only stores the work item, so the services this class uses need not be available until a
        /// transfer actually runs.
        /// </summary>
        public AddressorRecipientsMasterDataTransferManager(
			[ServiceDependency] WorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion

        #region private properties

        /// <summary>
        /// Resolves the service from the work item on the first read and caches it in the backing
        /// field, so later reads return the same instance. The other properties in this region
        /// follow the same pattern.
        /// </summary>
        private IResourceDataManager ResourceDataManager =>
	        this.resourceDataManager ?? (this.resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));
		
		private IAddressorRecipientPersistenceService AddressorRecipientPersistenceService => this.addressorRecipientPersistenceService ?? (this.addressorRecipientPersistenceService = workItem.Services.Get<IAddressorRecipientPersistenceService>(true));
		
		private IInboundOutboundAddressorRecipientsDataProvider InboundOutboundAddressorRecipientsDataProvider => this.inboundOutboundAddressorRecipientsDataProvider ?? (this.inboundOutboundAddressorRecipientsDataProvider = workItem.Services.Get<IInboundOutboundAddressorRecipientsDataProvider>(true));
		
		private IAddressorRecipientsIndividualDataProvider AddressorRecipientsIndividualDataProvider => this.addressorRecipientsIndividualDataProvider ?? (this.addressorRecipientsIndividualDataProvider = workItem.Services.Get<IAddressorRecipientsIndividualDataProvider>(true));

		private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager =>
			this._protocolMasterDataTransferManager
			?? (this._protocolMasterDataTransferManager = this.workItem.Services.Get<IProtocolMasterDataTransferManager>(true));

		private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService =>
			this._masterDataTransferEnvironmentService
			?? (this._masterDataTransferEnvironmentService = this.workItem.Services.Get<IMasterDataTransferEnvironmentService>(true));

		#endregion

		/// <summary>
		/// Returns the delete step's result with the two copy results attached as sub-results. If a
		/// step's result does not allow continuing, the remaining steps are skipped and the partial
		/// result is returned.
		/// </summary>
		public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog)
		{
			using (DmsRecorder.RecordScope(
				Reasons.Exiting,
				OpCodes.AddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
				null,
				Namespace.TraceCategory,
				this))
			{
				var transferResult = new TransferResult();

				try
				{
					// Replaces the empty result created above, so the delete result becomes the
					// container for the later sub-results.
					transferResult = this.Delete();
					if (!transferResult.CheckContinueWorkAllowed())
					{
						return transferResult;
					}

					transferResult.AddSubResult(this.TransferAllAddressorRecipients(waitingDialog));
					if (!transferResult.CheckContinueWorkAllowed())
					{
						return transferResult;
					}

					// The individual pass runs even when the standard pass had per-item warnings,
					// as long as CheckContinueWorkAllowed passed.
					transferResult.AddSubResult(this.TransferAllAddressorRecipientsIndividual(waitingDialog));
					return transferResult;
				}
				catch (DmsAppComponentsBusinessException e)
				{
					// Records the failure as an error on whichever result transferResult currently
					// holds, then falls through and returns it.
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
						Namespace.TraceCategory,
						transferResult,
						e,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Error");
				}
				catch (Exception exception)
				{
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
						Namespace.TraceCategory,
						transferResult,
						exception,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Error");

					// Only system exceptions are rethrown after being protocolled; every other
					// exception is swallowed, and the caller sees the error only through the
					// returned result.
					if (DmsExceptionHelper.IsSystemException(exception))
					{
						throw;
					}
				}

				return transferResult;
			}
		}

        /// <summary>
        /// Any DMS exception from the delete is recorded as an error on the returned result. Any
        /// other exception propagates to ExecuteMasterDataTransfer, whose general catch protocols
        /// it.
        /// </summary>
        private TransferResult Delete()
		{
			using (DmsRecorder.RecordScope(
				Reasons.Migrating,
				OpCodes.AddressorRecipientsMasterDataTransferManagerModule.Delete,
				null,
				Namespace.TraceCategory,
				this))
			{
				var transferResult = new TransferResult();

				try
				{
					this.AddressorRecipientPersistenceService.DeleteAllAddressorRecipients();
					// Set only after the delete call returns without throwing; on a DMS failure
					// the result keeps whatever the error protocol sets.
					transferResult.ResultCode = ResultCode.Success;
				}
				catch (Exception exception)
				{
					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
					{
						this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
							OpCodes.AddressorRecipientsMasterDataTransferManagerModule.Delete,
							Namespace.TraceCategory,
							transferResult,
							exception,
							"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Delete_Error");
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
        /// Returns a result with either a read error, per-item warnings plus final counts, or an
        /// error for a failure outside the loop.
        /// </summary>
        private TransferResult TransferAllAddressorRecipients(IWaitDialog waitingDialog)
		{
			using (DmsRecorder.RecordScope(
				Reasons.Exiting,
				OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
				null,
				Namespace.TraceCategory,
				this))
			{
				var transferResult = new TransferResult();

				try
				{
					// The protocol header is written before the read, so even a failed read
					// appears under this section.
					this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_AddressorRecipient_Header_All");

					IEnumerable<IAddressorRecipient> addressorRecipients;
					// One comparer instance serves every entry in the loop.
					var addressorRecipientEqualityComparer = new AddressorRecipientEqualityComparer();

					try
					{
						var actualTransferInProgressMessage = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
						this.SetWaitingSubText(waitingDialog, actualTransferInProgressMessage);

						// A DMS failure here returns early with only the read error, so no counts
						// are protocolled for this pass. A non-DMS failure reaches the outer catch
						// below.
						addressorRecipients = this.InboundOutboundAddressorRecipientsDataProvider.GetAllAddressorRecipients();
					}
					catch (Exception exception)
					{
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
						{
							this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
								OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
								Namespace.TraceCategory,
								transferResult,
								exception,
								"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Read_Result_Error");
						}
						else
						{
							throw;
						}

						return transferResult;
					}

					var actualItemNo = 0;
					// Materialises the sequence once, so the count and the loop do not enumerate
					// the provider's result twice; an existing array is reused as is.
					var addressorRecipientsArray = addressorRecipients as IAddressorRecipient[] ?? addressorRecipients.ToArray();
					var actualItemNoMaximum = addressorRecipientsArray.Count();
					var actualItemTransfered = 0;
					var actualTransferAllInProgressMessage = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					
					foreach (var addressorRecipient in addressorRecipientsArray)
					{
						try
						{
							// Cancellation is checked before each item, so the current item is
							// never interrupted. The loop then ends with CancelError on the
							// result, and the counts below are still written.
							if (this.CheckWaitingCanceled(waitingDialog, transferResult))
							{
								break;
							}

							// The position advances before the save, so a failing item still moves
							// the progress on but is not counted as transferred. For example, with
							// 10 entries where the 4th throws a DMS exception, the progress
							// reaches 10 of 10 while the counts report 9 of 10.
							actualItemNo++;
							// The write-progress text is formatted with the current position and
							// the total as arguments 0 and 1.
							this.SetWaitingSubText(waitingDialog, string.Format(actualTransferAllInProgressMessage, actualItemNo, actualItemNoMaximum));

							this.SaveAdressorRecipientToDms(addressorRecipient, addressorRecipientEqualityComparer);
							actualItemTransfered++;
						}
						catch (Exception exception)
						{
							// A DMS failure for one entry becomes a warning naming that entry, and
							// the loop carries on with the next one. Any other exception leaves
							// the loop and reaches the outer catch.
							if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
							{
								this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
									OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
									Namespace.TraceCategory,
									transferResult,
									exception,
									this.GetBez(addressorRecipient));
							}
							else
							{
								throw;
							}
						}
					}

					// Reports how many entries were saved against how many were read. After a
					// cancellation after 3 of 10 entries, this reports 3 of 10.
					this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
						Namespace.TraceCategory,
						transferResult,
						actualItemTransfered,
						actualItemNoMaximum,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleAddressorOrRecipient");
				}
				catch (DmsAppComponentsBusinessException e)
				{
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
						Namespace.TraceCategory,
						transferResult,
						e,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Error");
				}
				catch (Exception exception)
				{
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
						Namespace.TraceCategory,
						transferResult,
						exception,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Error");

					if (DmsExceptionHelper.IsSystemException(exception))
					{
						throw;
					}
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Gives the entry's display text for warnings: the single-item resource text formatted
		/// with its Number, or an empty string for a null entry.
		/// </summary>
		private string GetBez(IAddressorRecipient dto)
		{
			if (dto == null)
			{
				return string.Empty;
			}
			return string.Format(this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleAddressorOrRecipient", "Torderel.PeldeRel.AppComponents.Resources"), dto.Number);
		}

		/// <summary>
		/// Same as GetBez, but uses the resource text for individual entries.
		/// </summary>
		private string GetBezIndiv(IAddressorRecipient dto)
		{
			if (dto == null)
			{
				return string.Empty;
			}
			return string.Format(this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleAddressorOrRecipientIndiv", "Torderel.PeldeRel.AppComponents.Resources"), dto.Number);
		}

        /// <summary>
        /// Returns true and marks the passed result with CancelError once cancellation was
        /// requested. Without a dialog, this never reports a cancellation.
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

        /// <summary>
        /// Lets the whole transfer run without a dialog; with a null dialog, progress texts are
        /// simply dropped.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
		{
			if (waitDialog == null)
			{
				return;
			}

			waitDialog.SubStatusText = subText;
		}

        /// <summary>
        /// Looks up the target by the source's Number. Lookups see entries left after the delete
        /// step, including ones written earlier in this run, so a repeated number, whether in one
        /// list or across the standard and individual lists, updates the earlier entry instead of
        /// adding a second one.
        /// </summary>
        private void SaveAdressorRecipientToDms(IAddressorRecipient addressorRecipient, AddressorRecipientEqualityComparer addressorRecipientEqualityComparer)
		{
			using (DmsRecorder.RecordScope(
				Reasons.Migrating,
				OpCodes.AddressorRecipientsMasterDataTransferManagerModule.SaveAdressorRecipientToDms,
				null,
				Namespace.TraceCategory,
				this))
			{
				Guard.ArgumentNotNull(addressorRecipient, nameof(addressorRecipient));
				Guard.ArgumentNotNull(addressorRecipientEqualityComparer, nameof(addressorRecipientEqualityComparer));

				int number = addressorRecipient.Number;
				IAddressorRecipient dto = this.AddressorRecipientPersistenceService.GetAddressorRecipientByNumber(number);
				if (dto != null)
				{
					// When the comparer reports equality, nothing is written, so unchanged entries
					// cost no update.
					if (!dto.EqualsTo(addressorRecipient, addressorRecipientEqualityComparer))
					{
						// The loaded entry is modified in place, so fields that SetRelevantData
						// does not touch keep their stored values.
						this.SetRelevantData(dto, addressorRecipient);

						this.AddressorRecipientPersistenceService.UpdateAddressorRecipient(dto);
					}
				}
				else
				{
					// A new entry comes from the service provider, and only the fields set by
					// SetRelevantData are filled before the insert.
					dto = DmsServiceProvider.GetDto<IAddressorRecipient>(null);
					this.SetRelevantData(dto, addressorRecipient);

					this.AddressorRecipientPersistenceService.InsertAddressorRecipient(dto);
                }
			}
		}

		/// <summary>
		/// Copies only Number and Name from the source. It also stamps the target with the literal
		/// "transfer" as modifying user and sets SysIndexState to 0, on both inserts and updates.
		/// </summary>
		private void SetRelevantData(IAddressorRecipient target, IAddressorRecipient source)
		{
			using (DmsRecorder.RecordScope(
				Reasons.Migrating,
				OpCodes.AddressorRecipientsMasterDataTransferManagerModule.SetRelevantData,
				null,
				Namespace.TraceCategory,
				this))
			{
				Guard.ArgumentNotNull(target, nameof(target));
				Guard.ArgumentNotNull(source, nameof(source));

				target.SysModifyUser = "transfer";
				target.SysIndexState = 0;
				target.Number = source.Number;
				target.Name = source.Name;
            }
		}

		/// <summary>
		/// Mirrors TransferAllAddressorRecipients, but first checks the environment service, reads
		/// from the individual provider and names failed entries with GetBezIndiv.
		/// </summary>
		private TransferResult TransferAllAddressorRecipientsIndividual(IWaitDialog waitingDialog)
		{
			using (DmsRecorder.RecordScope(
				Reasons.Exiting,
				OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
				null,
				Namespace.TraceCategory,
				this))
			{
				var transferResult = new TransferResult();

				try
				{
					this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_AddressorRecipient_Individual_Header_All");

					// When the individual transfer is not possible, only an information line is
					// protocolled and a fresh result is returned, with no error, warning or count.
					if (!this.MasterDataTransferEnvironmentService.IsAddressorRecipientsIndividualTransferPossible())
					{
						this.ProtocolMasterDataTransferManager.WriteLine(
							OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
							Namespace.TraceCategory,
							"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_IndivTabellen_Not_Installed_Info_Text");
						return transferResult;
					}

					IEnumerable<IAddressorRecipient> addressorRecipients;
					var addressorRecipientEqualityComparer = new AddressorRecipientEqualityComparer();

					try
					{
						var actualTransferInProgressMessage = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
						this.SetWaitingSubText(waitingDialog, actualTransferInProgressMessage);

						// Read failures are handled as in the standard pass: a DMS failure is
						// recorded as an error and returns early, and any other failure goes to
						// the outer catch.
						addressorRecipients = this.AddressorRecipientsIndividualDataProvider.GetAllAddressorRecipientsIndividual();
					}
					catch (Exception exception)
					{
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
						{
							this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
								OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
								Namespace.TraceCategory,
								transferResult,
								exception,
								"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Read_Result_Error");
						}
						else
						{
							throw;
						}

						return transferResult;
					}

					var actualItemNo = 0;
					var addressorRecipientsArray = addressorRecipients as IAddressorRecipient[] ?? addressorRecipients.ToArray();
					var actualItemNoMaximum = addressorRecipientsArray.Count();
					var actualItemTransfered = 0;
					// Uses the same write-progress text as the standard pass, so both passes show
					// the same progress format.
					var actualTransferAllInProgressMessage = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

					foreach (var addressorRecipient in addressorRecipientsArray)
					{
						try
						{
							// Cancellation during the individual pass sets CancelError on this
							// pass's result, just as in the standard pass.
							if (this.CheckWaitingCanceled(waitingDialog, transferResult))
							{
								break;
							}

							actualItemNo++;
							this.SetWaitingSubText(waitingDialog, string.Format(actualTransferAllInProgressMessage, actualItemNo, actualItemNoMaximum));

							this.SaveAdressorRecipientToDms(addressorRecipient, addressorRecipientEqualityComparer);
							actualItemTransfered++;
						}
						catch (Exception exception)
						{
							if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
							{
								this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
									OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
									Namespace.TraceCategory,
									transferResult,
									exception,
									this.GetBezIndiv(addressorRecipient));
							}
							else
							{
								throw;
							}
						}
					}

					// Counts saved against read entries for the individual list, under the
					// individual list's item name.
					this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipientsIndividual,
						Namespace.TraceCategory,
						transferResult,
						actualItemTransfered,
						actualItemNoMaximum,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleAddressorOrRecipientIndiv");
				}
				catch (DmsAppComponentsBusinessException e)
				{
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
						Namespace.TraceCategory,
						transferResult,
						e,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Write_Error");
				}
				catch (Exception exception)
				{
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
						OpCodes.AddressorRecipientsMasterDataTransferManagerModule.TransferAllAddressorRecipients,
						Namespace.TraceCategory,
						transferResult,
						exception,
						"Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Write_Error");

					// As in the standard pass, only system exceptions are rethrown; others stay as
					// an error on the returned result.
					if (DmsExceptionHelper.IsSystemException(exception))
					{
						throw;
					}
				}

				return transferResult;
			}
		}
	}
}
