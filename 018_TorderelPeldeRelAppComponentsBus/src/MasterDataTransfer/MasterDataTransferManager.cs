/*
 * Coordinates the master-data transfer. A set of check methods inspects the stored install
 * scenario, the configured master-data system and the installed environment, and
 * ExecuteMasterDataTransfer runs the per-area transfer managers in a fixed order. Every
 * collaborator is resolved lazily from the work item's service collection and kept in a private
 * field. The checks share one pattern: they build a TransferResult, hand each failure and its
 * message text to the protocol manager, and throw a business exception only when the caller asks
 * for it. ExecuteMasterDataTransfer first runs all checks in throwing mode plus a GUID-assignment
 * check, then runs the stages, and always clears the transfer cache at the end.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
	using System;
	using Torderel.Framework.WorkItemModel;
	using Torderel.Framework.Diagnostics;
	using Torderel.Framework.Diagnostics.RealTimeTracing;
	using Torderel.Framework.Messages;
	using Torderel.Framework.PlugInModel;
	using Torderel.Framework.ServiceModel;
	using Torderel.PeldeRel.Shared.Interfaces;
	using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
	using Torderel.PeldeRel.AppComponents.PrivateInterface;
	using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
	using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
	using Torderel.PeldeRel.Shared.Interfaces.Services;
	using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;

	/// <summary>
	/// Provides services for execution of MasterData-Transfer.
	/// </summary>
	[Service(typeof(IMasterDataTransferManager))]
	public sealed class MasterDataTransferManager : IMasterDataTransferManager
	{
		#region Fields

		/// <summary>
		/// The only constructor input; every service used below is fetched from its Services
		/// collection on first use.
		/// </summary>
		private readonly WorkItem workItem;

		/// <summary>
		/// Backing fields for the lazy properties below. Each stays null until its property is
		/// first read, and _masterDataTransferCacheManager is reset to null after every transfer
		/// run.
		/// </summary>
		private IMessageManager _messageManager;
		private IConfigurationService _configurationService;
		private IEnvironmentService _environmentService;
		private IClientMasterDataTransferManager _clientMasterDataTransferManager;
		private ICompanyAndStructureMasterDataTransferManager _companyAndStructureMasterDataTransferManager;
		private IGuidAssignManager _guidAssignManager;
		private IInboundOutboundAddressorRecipientsMasterDataTransferManager _inboundOutboundAddressorRecipientsMasterDataTransferManager;
		private ILawyerMasterDataTransferManager _lawyerMasterDataTransferManager;
		private IOrderMasterDataTransferManager _orderMasterDataTransferManager;
		private IPropertyPersistenceService _propertyPersistenceService;
		private IMasterDataTransferCacheManager _masterDataTransferCacheManager;
		private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

		#endregion Fields

		#region Ctor

		/// <summary>
		/// MasterData Manager
		/// </summary>
		/// <param name="workItem">Item in work.</param>
		public MasterDataTransferManager([ServiceDependency] WorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion Ctor

		#region Properties

		/// <summary>
		/// Each of these properties resolves its service on first access and stores it in the
		/// matching field, so later reads return that instance without another lookup.
		/// </summary>
		private IConfigurationService ConfigurationService => _configurationService ?? (_configurationService = workItem.Services.Get<IConfigurationService>(true));

		private IEnvironmentService EnvironmentService => _environmentService ?? (_environmentService = workItem.Services.Get<IEnvironmentService>(true));

		private IMessageManager MessageManager => _messageManager ?? (_messageManager = workItem.Services.Get<IMessageManager>(true));

		private IClientMasterDataTransferManager ClientMasterDataTransferManager => _clientMasterDataTransferManager ?? (_clientMasterDataTransferManager = workItem.Services.Get<IClientMasterDataTransferManager>(true));

		private ICompanyAndStructureMasterDataTransferManager CompanyAndStructureMasterDataTransferManager => _companyAndStructureMasterDataTransferManager ?? (_companyAndStructureMasterDataTransferManager = workItem.Services.Get<ICompanyAndStructureMasterDataTransferManager>(true));

		private IInboundOutboundAddressorRecipientsMasterDataTransferManager InboundOutboundAddressorRecipientsMasterDataTransferManager => _inboundOutboundAddressorRecipientsMasterDataTransferManager ?? (_inboundOutboundAddressorRecipientsMasterDataTransferManager = workItem.Services.Get<IInboundOutboundAddressorRecipientsMasterDataTransferManager>(true));

		private ILawyerMasterDataTransferManager LawyerMasterDataTransferManager => _lawyerMasterDataTransferManager ?? (_lawyerMasterDataTransferManager = workItem.Services.Get<ILawyerMasterDataTransferManager>(true));

		private IGuidAssignManager GuidAssignManager => _guidAssignManager ?? (_guidAssignManager = workItem.Services.Get<IGuidAssignManager>(true));

		private IOrderMasterDataTransferManager OrderMasterDataTransferManager => _orderMasterDataTransferManager ?? (_orderMasterDataTransferManager = workItem.Services.Get<IOrderMasterDataTransferManager>(true));

		private IPropertyPersistenceService PropertyPersistenceService => _propertyPersistenceService ?? (_propertyPersistenceService = workItem.Services.Get<IPropertyPersistenceService>(true));

		private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager => _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true));

		private IMasterDataTransferCacheManager MasterDataTransferCacheManager => _masterDataTransferCacheManager ?? (_masterDataTransferCacheManager = workItem.Services.Get<IMasterDataTransferCacheManager>(true));

		#endregion Properties

		#region IMasterDataTransferManager methods

		/// <summary>
		/// Check valid install scenario for MasterData-Transfer.
		/// </summary>
		/// <returns>Returns TransferResult.</returns>
		/// <exception cref="DmsAppComponentsBusinessException">Throws DmsAppComponentsBusinessException.</exception>
		public TransferResult CheckValidInstallScenario(bool throwException)
		{
			// Reads the stored InstallScenario property, and only the values 5 to 8 produce the
			// DMS90008 error. Every other outcome, including a missing, blank or non-numeric
			// value, yields a result with ResultCode.Success.
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.MasterDataTransferManagerModule.CheckValidInstallScenario, null, Namespace.TraceCategory, this))
			{
				try
				{
					var transferResult = new TransferResult();
					// Starts as success. Only the 5-to-8 branch hands the result to
					// ProtcolAndResultError, so every early return below reports success.
					transferResult.ResultCode = ResultCode.Success;

					var property = this.PropertyPersistenceService.GetPropertyByName("InstallScenario");
					// A missing property or a blank value skips the check entirely and only
					// records an information entry; the caller still gets success.
					if (property != null && !string.IsNullOrWhiteSpace(property.Value))
					{
						int installScenarioValue;
						// Example: "6" parses to 6 and reaches the error case; "abc" fails to
						// parse, is recorded and returns success; "4" parses but matches no case
						// and also returns success.
						if (!int.TryParse(property.Value, out installScenarioValue))
						{
							recorderScope.RecordInformation("Value 'InstallScenario' from 'u_dms_eigenschaften' could not be converted to integer! No Check! Value: {0}", property.Value);
							return transferResult;
						}

						switch (installScenarioValue)
						{
							case 5:
							case 6:
							case 7:
							case 8:
								var msg = this.MessageManager.GetMessageObject("DMS90008");
								// GetMessageObject may return null; the message key itself then
								// serves as the text for the protocol entry and the exception.
								var messageText = msg != null ? msg.TextWithReplacedParameters : "DMS90008";
								transferResult.MessageObject = msg;
								this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
									OpCodes.MasterDataTransferManagerModule.CheckValidInstallScenario,
									Namespace.TraceCategory, transferResult, null, null, messageText);

								// Without throwException the method returns the result after
								// protocolling, so the caller can collect several failures instead
								// of stopping at the first.
								if (throwException)
								{
									// The thrown exception is a DmsAppComponentsBusinessException,
									// so the first catch below rethrows it unchanged rather than
									// wrapping it.
									throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
								}

								break;
						}
					}
					else
					{
						recorderScope.RecordInformation("Property 'InstallScenario' from 'u_dms_eigenschaften' not found! No Check!");
					}

					return transferResult;
				}
				catch (DmsAppComponentsBusinessException)
				{
					// Business exceptions pass through untouched and are not recorded again here;
					// only other exceptions reach the error record below.
					throw;
				}
				catch (Exception ex)
				{
					// Any other exception is recorded first. Exceptions the helper treats as
					// system exceptions or as business exceptions are then rethrown as they are,
					// and everything else is wrapped in a business exception with the original as
					// inner exception.
					DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.CheckValidInstallScenario, Namespace.TraceCategory, ex);

					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error while CheckValidInstallScenario.", ex);
				}
			}
		}

		/// <summary>
		/// Execute MasterData-Transfer.
		/// </summary>
		/// <param name="waitingDialog">Dialog box for progress indicator of MasterData-Transfer.</param>
		/// <param name="dataTransferOptions">Selected option for MasterData-Transfer.</param>
		/// <param name="dataTransferResult">Structure for all progress results.</param>
		/// <exception cref="DmsAppComponentsBusinessException">Throws DmsAppComponentsBusinessException.</exception>
		public void ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
		{
			// Runs the stages in a fixed order: companies and structures, clients,
			// inbound/outbound addressor recipients, orders, then case files. Each stage's result
			// is stored on dataTransferResult before the next stage starts.
			using (DmsRecorder.RecordScope(Reasons.Information, OpCodes.MasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
			{
			    // Only the options and the result holder are checked; waitingDialog is passed on
			    // to every stage as it is.
			    Guard.ArgumentNotNull(dataTransferOptions, "dataTransferOptions");
				Guard.ArgumentNotNull(dataTransferResult, "dataTransferResult");

				try
				{
					// Runs all environment checks in throwing mode plus the GUID-assignment check,
					// so a failed check aborts the call before any stage runs.
					this.CheckMasterDataTransferAllowed();

					dataTransferResult.CompanyAndStructuresResult = this.CompanyAndStructureMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);
					// CheckContinueWorkAllowed decides from the results gathered so far whether to
					// go on. On false the method returns and the later result properties are not
					// assigned, while the finally block still clears the cache.
					if (!dataTransferResult.CheckContinueWorkAllowed())
					{
						return;
					}

					dataTransferResult.ClientResult = this.ClientMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);
					if (!dataTransferResult.CheckContinueWorkAllowed())
					{
						return;
					}

					dataTransferResult.PfbResult = this.InboundOutboundAddressorRecipientsMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);
					if (!dataTransferResult.CheckContinueWorkAllowed())
					{
						return;
					}

					// The order and case-file stages also receive dataTransferResult, which at
					// this point already carries the results of the earlier stages.
					dataTransferResult.OrderResult = this.OrderMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult);
					if (!dataTransferResult.CheckContinueWorkAllowed())
					{
						return;
					}

					dataTransferResult.CaseFileResult = this.LawyerMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult);
				}
				catch (DmsAppComponentsBusinessException)
				{
					throw;
				}
				catch (Exception ex)
				{
					DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, ex);

					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error while ExecuteMasterDataTransfer.", ex);
				}
				finally
				{
					// Runs on success, early return and exception alike. Setting the field to null
					// makes the next access fetch the cache manager from the work item again
					// instead of reusing the one cleared here.
					this.MasterDataTransferCacheManager.ClearCache();
					_masterDataTransferCacheManager = null;
				}
			}
		}

		/// <summary>
		/// Check valid environment for MasterDataTransfer.
		/// </summary>
		/// <param name="throwException">Throws DmsAppComponentsBusinessException if true and invalid environment found.</param>
		/// <returns>Returns TransferResult.</returns>
		/// <exception cref="DmsAppComponentsBusinessException">Throws DmsAppComponentsBusinessException.</exception>
		public TransferResult CheckValidEnvironmentForMasterDataTransfer(bool throwException)
		{
			// Combines three checks into one result via AddSubResult. With throwException true the
			// first failing check throws and the later checks never run; with false all three run
			// and their outcomes are merged.
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.MasterDataTransferManagerModule.CheckValidEnvironmentForMasterDataTransfer, null, Namespace.TraceCategory, this))
			{
				// This method has no exception handler of its own, so exceptions from the
				// sub-checks propagate unchanged.
				var result = new TransferResult();
				// The application service may be absent; the install-scenario check then runs
				// without the DisableGuardNativeObject scope.
				var app = DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Saperion.ISaperionApplication>(null);

				if (app != null)
				{
					DmsRecorder.RecordInformation(Reasons.Information, OpCodes.MasterDataTransferManagerModule.CheckValidEnvironmentForMasterDataTransfer, Namespace.TraceCategory, "DisableGuardNativeObject.Guard(application) - START");
					// The scope from DisableGuardNativeObject.Guard is disposed as soon as the
					// install-scenario check returns. The two information records mark its start
					// and end in the trace.
					using (Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure.DisableGuardNativeObject.Guard(app))
					{
						result.AddSubResult(this.CheckValidInstallScenario(throwException));
					}

					DmsRecorder.RecordInformation(Reasons.Information, OpCodes.MasterDataTransferManagerModule.CheckValidEnvironmentForMasterDataTransfer, Namespace.TraceCategory, "DisableGuardNativeObject.Guard(application) - END");
				}
				else
				{
					result.AddSubResult(this.CheckValidInstallScenario(throwException));
				}

				// These two checks run outside that scope in either case.
				result.AddSubResult(this.CheckValidMasterDataSystem(throwException));
				result.AddSubResult(this.CheckMasterDataSystemAndInstalledEnvironment(throwException));

				// The combined result code is attached to the trace scope before returning.
				recorderScope.SetScopeReturnValue(result.ResultCode);
				return result;
			}
		}


		/// <summary>
		/// Check valid master data system for MasterDataTransfer.
		/// </summary>
		/// <param name="throwException">Throws DmsAppComponentsBusinessException if true and invalid environment found.</param>
		/// <returns>Returns TransferResult.</returns>
		/// <exception cref="DmsAppComponentsBusinessException">Throws DmsAppComponentsBusinessException.</exception>
		public TransferResult CheckValidMasterDataSystem(bool throwException)
		{
			using (DmsRecorder.RecordScope(Reasons.Information, OpCodes.MasterDataTransferManagerModule.CheckValidMasterDataSystem, null, Namespace.TraceCategory, this))
			{
				try
				{
					var transferResult = new TransferResult();

					// Either of the two systems, classic or comfort, counts as valid; any other
					// configuration produces the DMS90003 error.
					if (this.ConfigurationService.IsMasterDataSystemEoClassic() || this.ConfigurationService.IsMasterDataSystemEoComfort())
					{
						transferResult.ResultCode = ResultCode.Success;
					}
					else
					{
						var msg = this.MessageManager.GetMessageObject("DMS90003");
						var messageText = msg != null ? msg.TextWithReplacedParameters : "DMS90003";
						transferResult.MessageObject = msg;
						this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
							OpCodes.MasterDataTransferManagerModule.CheckValidMasterDataSystem,
							Namespace.TraceCategory, transferResult, null, null, messageText);

						if (throwException)
						{
							throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
						}
					}

					return transferResult;
				}
				catch (DmsAppComponentsBusinessException)
				{
					throw;
				}
				catch (Exception ex)
				{
					DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.CheckValidMasterDataSystem, Namespace.TraceCategory, ex);

					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error while CheckValidMasterDataSystem.", ex);
				}
			}
		}

		/// <summary>
		/// Check master data system and installed environment for MasterDataTransfer.
		/// </summary>
		/// <param name="throwException">Throws DmsAppComponentsBusinessException if true and invalid environment found.</param>
		/// <returns>Returns TransferResult.</returns>
		/// <exception cref="DmsAppComponentsBusinessException">Throws DmsAppComponentsBusinessException.</exception>
		public TransferResult CheckMasterDataSystemAndInstalledEnvironment(bool throwException)
		{
			using (DmsRecorder.RecordScope(Reasons.Information, OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, null, Namespace.TraceCategory, this))
			{
				try
				{
					var transferResult = new TransferResult();

					// Matches the configured system against what EnvironmentService reports. With
					// comfort configured, nothing installed gives DMS90009, comfort or comfort-pro
					// installed gives success, and anything else gives DMS90007 with the parameter
					// "classic".
					if (this.ConfigurationService.IsMasterDataSystemEoComfort())
					{
						if (!this.EnvironmentService.IsEoInstalled())
						{
							var msg = this.MessageManager.GetMessageObject("DMS90009");
							var messageText = msg != null ? msg.TextWithReplacedParameters : "DMS90009";

							transferResult.MessageObject = msg;
							this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
								OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment,
								Namespace.TraceCategory, transferResult, null, null, messageText);

							if (throwException)
							{
								throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
							}
						}
						else if (this.EnvironmentService.IsEoComfortOrEoComfortProInstalled())
						{
							transferResult.ResultCode = ResultCode.Success;
						}
						else
						{
							var msg = this.MessageManager.GetMessageObject("DMS90007");
							// SetTextParams fills the message parameter before
							// TextWithReplacedParameters is read, so the order of these two lines
							// matters. With a null message the bare key is used and the parameter
							// is dropped.
							msg?.SetTextParams("classic");
							var messageText = msg != null ? msg.TextWithReplacedParameters : "DMS90007";
							transferResult.MessageObject = msg;
							this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
								OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment,
								Namespace.TraceCategory, transferResult, null, null, messageText);

							if (throwException)
							{
								throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
							}
						}
					}
					else if (this.ConfigurationService.IsMasterDataSystemEoClassic())
					{
						// With classic configured, the same not-installed check comes first.
						// Success requires that neither comfort nor comfort-pro is installed;
						// otherwise DMS90007 is raised with the parameter "comfort".
						if (!this.EnvironmentService.IsEoInstalled())
						{
							var msg = this.MessageManager.GetMessageObject("DMS90009");
							var messageText = msg != null ? msg.TextWithReplacedParameters : "DMS90009";
							transferResult.MessageObject = msg;
							this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
								OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment,
								Namespace.TraceCategory, transferResult, null, null, messageText);
							if (throwException)
							{
								throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
							}
						}
						else if (!this.EnvironmentService.IsEoComfortOrEoComfortProInstalled())
						{
							transferResult.ResultCode = ResultCode.Success;
						}
						else
						{
							var msg = this.MessageManager.GetMessageObject("DMS90007");
							msg?.SetTextParams("comfort");
							var messageText = msg != null ? msg.TextWithReplacedParameters : "DMS90007";
							transferResult.MessageObject = msg;
							this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
								OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment,
								Namespace.TraceCategory, transferResult, null, null, messageText);

							if (throwException)
							{
								throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
							}
						}
					}

					// When neither system is configured, both branches are skipped and the fresh
					// result is returned without a ResultCode being set here;
					// CheckValidMasterDataSystem reports that case.
					return transferResult;
				}
				catch (DmsAppComponentsBusinessException)
				{
					throw;
				}
				catch (Exception ex)
				{
					DmsRecorder.RecordError(Reasons.Error, OpCodes.MasterDataTransferManagerModule.CheckMasterDataSystemAndInstalledEnvironment, Namespace.TraceCategory, ex);

					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error while CheckValidMasterDataSystem.", ex);
				}
			}
		}

		#endregion IMasterDataTransferManager methods

		#region Private methods

		/// <summary>
		/// Acts as the gate for ExecuteMasterDataTransfer. The environment result is not inspected,
		/// because in throwing mode every failure path of the three checks raises an exception.
		/// </summary>
		private void CheckMasterDataTransferAllowed()
		{
			this.CheckValidEnvironmentForMasterDataTransfer(true);
			// Even with a valid environment, the transfer is refused while
			// CheckNeedsGuidAssignment reports pending work. The exception carries a fixed message
			// and is raised before any stage runs.
			if (this.GuidAssignManager.CheckNeedsGuidAssignment())
			{
				throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(
					"Der Guid-Id-Abgleich wurde nicht durchgeführt! Die Stammdatenübernahme darf nicht durchgeführt werden!"));
			}
		}

		#endregion Private methods
	}
}
