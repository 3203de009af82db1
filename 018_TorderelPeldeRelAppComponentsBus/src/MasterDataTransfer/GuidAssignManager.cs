/*
 * Runs a one-time assignment of global identifiers (GUIDs) to local master data and records
 * success so later runs are skipped. ExecuteAssignGuid is the only public entry that changes data.
 * It first asks CheckNeedsGuidAssignment, then CheckGuidAssignmentAllowed and the environment
 * check, and then branches on the configured master-data system kind. It imports companies with
 * their branches, cost centres and subject groups, cleans branch data, and pushes client GUID
 * mappings. Every step collects its outcome in a TransferResult, writes it to the protocol and
 * updates the wait dialog's sub text. Only a fully successful run sets the GuidIdMapping flag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using OpCodes = Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Manager für die GUID-ID-Zuordnung
    /// </summary>
    [Service(typeof(IGuidAssignManager))]
    public sealed class GuidAssignManager : IGuidAssignManager
    {
        /// <summary>
        /// Service container from which every dependency below is resolved on first use; it is the
        /// only state set at construction.
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// These cache fields stay null until the matching property below is first read, and after
        /// that they hold the resolved service for the lifetime of this instance.
        /// </summary>
        private IMessageManager _messageManager;

        private IResourceDataManager resourceDataManager;

        private IBranchPersistenceService __branchPersistenceService;

        private IClientPersistenceService _clientPersistenceService;

        private ICompanyPersistenceService _companyPersistenceService;

        private ICostCentrePersistenceService _costCentrePersistenceService;

        private ISubjectGroupPersistenceService _subjectGroupPersistenceService;

        private ISysTorderelPersistenceService _sysTorderelPersistenceService;

        private IConfigurationService _configurationService;

        private IEnvironmentService _environmentService;

        private IIdGuidMappingDataProvider _idGuidMappingDataProvider;

        private IMasterDataTransferManager _masterDataTransferManager;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="workItem">Enthält die ServiceProvider und AddIn-Informationen. Kann auch implizit über den Service respektive die Interface-Eigenschaft injiziert werden</param>
        public GuidAssignManager([ServiceDependency] WorkItem workItem)
        {
            // Only stores the container, so no service lookup happens at construction, and a
            // missing service shows up only when the first method that needs it runs.
            this.workItem = workItem;
        }

        #region Services

        /// <summary>
        /// Each property below has the same shape: a null-coalescing assignment resolves the
        /// service once from the work item and reuses the cached instance afterwards. All of them
        /// pass true to Get, unlike GetCountNMandant, which calls Get without that argument and
        /// checks the result for null itself.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get
            {
                return resourceDataManager ?? 
                       (resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));
            }
        }

        private IEnvironmentService EnvironmentService
        {
            get
            {
                return _environmentService ?? 
                       (_environmentService = workItem.Services.Get<IEnvironmentService>(true));
            }
        }

        private IConfigurationService ConfigurationService
        {
            get
            {
                return _configurationService ?? 
                    (_configurationService = workItem.Services.Get<IConfigurationService>(true));
            }
        }

        private ICompanyPersistenceService CompanyPersistenceService
        {
            get
            {
                return _companyPersistenceService ?? 
                    (_companyPersistenceService = workItem.Services.Get<ICompanyPersistenceService>(true));
            }
        }

        private IBranchPersistenceService BranchPersistenceService
        {
            get
            {
                return __branchPersistenceService ?? 
                    (__branchPersistenceService = workItem.Services.Get<IBranchPersistenceService>(true));
            }
        }

        private ISubjectGroupPersistenceService SubjectGroupPersistenceService
        {
            get
            {
                return _subjectGroupPersistenceService ?? 
                    (_subjectGroupPersistenceService = workItem.Services.Get<ISubjectGroupPersistenceService>(true));
            }
        }

        private ICostCentrePersistenceService CostCentrePersistenceService
        {
            get
            {
                return _costCentrePersistenceService ?? 
                    (_costCentrePersistenceService = workItem.Services.Get<ICostCentrePersistenceService>(true));
            }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get
            {
                return _clientPersistenceService ??
                       (_clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true));
            }
        }

        private IMessageManager MessageManager
        {
            get
            {
                return _messageManager ??
                       (_messageManager = workItem.Services.Get<IMessageManager>(true));
            }
        }

        private ISysTorderelPersistenceService SysTorderelPersistenceService
        {
            get
            {
                return _sysTorderelPersistenceService ??
                    (_sysTorderelPersistenceService = workItem.Services.Get<ISysTorderelPersistenceService>(true));
            }
        }

        private IIdGuidMappingDataProvider IdGuidMappingDataProvider
        {
            get
            {
                return _idGuidMappingDataProvider ??
                    (_idGuidMappingDataProvider = workItem.Services.Get<IIdGuidMappingDataProvider>(true));
            }
        }

        private IMasterDataTransferManager MasterDataTransferManager
        {
            get
            {
                return _masterDataTransferManager ??
                    (_masterDataTransferManager = workItem.Services.Get<IMasterDataTransferManager>(true));
            }
        }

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

        /// <summary>
        /// Überprüft, ob die GUID-ID-Zuordnung durchgeführt werden soll.
        /// </summary>
        /// <returns>true, wenn die Zuordnung durchgeführt werden soll, sonst false</returns>
        public bool CheckNeedsGuidAssignment()
        {
            // The recorder scope is disposed on every exit path, including the early returns and
            // rethrows inside, so the trace always closes the method bracket.
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment,
                null, Namespace.TraceCategory, this))
            {
                try
                {
                    // The flag is read through the configuration service.
                    // UpdateGuidAssignmentSuccess sets it only after a run that ends in Success,
                    // so false means no run has succeeded yet and the assignment is still needed.
                    // The answer is therefore the inverse of the flag.
                    if (!this.ConfigurationService.GetSysTorderel().GuidIdMapping)
                    {
                        DmsRecorder.RecordInformation(Reasons.METHOD_START_END, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment,
                            Namespace.TraceCategory, "NeedsGuidAssignment:True");
                        return true;
                    }

                    DmsRecorder.RecordInformation(Reasons.METHOD_START_END, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment,
                            Namespace.TraceCategory, "NeedsGuidAssignment:False");
                    return false;
                }
                catch (DmsAppComponentsBusinessException)
                {
                    // Business exceptions pass up unchanged and without an error record, so an
                    // exception that has already been wrapped is neither logged twice nor wrapped
                    // again.
                    throw;
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(Reasons.ERRORS, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment,
                        Namespace.TraceCategory, exception);

                    // Exceptions classed as system exceptions are rethrown as they are, after
                    // being recorded. Any other exception is wrapped as a business exception with
                    // the original kept as inner exception, so callers only need to catch that one
                    // type.
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }
                   
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(exception))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException(
                        "Error while CheckNeedsGuidAssignment.", exception);
                }
            } 
        }

        /// <summary>
        /// Überprüft, ob die GUID-ID-Zuordnung ausgeführt werden kann unter Verwendung der übergebenen Configuration.
        /// </summary>
        /// <param name="throwException">Gibt an, ob eine Exception bei Warnung geworfen werden soll</param>
        /// <returns>TransferResult mit ResultCode Success wenn die Überprüfung erfolgreich war, ansonsten mit Warning</returns>
        public TransferResult CheckGuidAssignmentAllowed(bool throwException)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
                null, Namespace.TraceCategory, this))
            {
                try
                {
                    // The result starts with the default code. The two success paths set Success
                    // explicitly, while the denial path hands the same object to
                    // ProtcolAndResultWarning and returns whatever code that call leaves on it.
                    TransferResult transferResult = new TransferResult();
                    // A role check applies only when NukoActive reports true. Without it the
                    // assignment is always allowed, and the only thing recorded is a trace line.
                    if (EnvironmentService.NukoActive())
                    {
                        DmsRecorder.RecordInformation(Reasons.METHOD_START_END, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
                            Namespace.TraceCategory, "NucaActive:True");
                        if (this.EnvironmentService.IsNukoAdminOrSuperAdmin())
                        {
                            DmsRecorder.RecordInformation(Reasons.METHOD_START_END, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
                                Namespace.TraceCategory, "IsNukoAdminOrSuperAdmin:True");
                            transferResult.ResultCode = ResultCode.Success;
                            return transferResult;
                        }
                        // The text is looked up by message key. When no message object is found,
                        // the raw key itself becomes the warning text, so the protocol never
                        // receives a null message.
                        var messageObject = this.MessageManager.GetMessageObject("DMS90002");
                        var warningMessage = messageObject != null ? messageObject.TextWithReplacedParameters : "DMS90002";
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
                            Namespace.TraceCategory, transferResult, warningMessage);
                        // ExecuteAssignGuid calls this with true, so a denied user aborts the run.
                        // The thrown business exception passes through the catch below unchanged
                        // and ends in ExecuteAssignGuid's business-exception handler, after the
                        // warning has already been protocolled.
                        if (throwException)
                        {
                            throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(warningMessage));
                        }
                        return transferResult;
                    }
                    
                    DmsRecorder.RecordInformation(Reasons.METHOD_START_END, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
                        Namespace.TraceCategory, "NucaActive:False");
                    transferResult.ResultCode = ResultCode.Success;
                    return transferResult;
                }
                catch (DmsAppComponentsBusinessException)
                {
                    throw;
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(Reasons.ERRORS, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
                        Namespace.TraceCategory, exception);

                    // Only unexpected failures from the environment or message services reach this
                    // point. Unlike CheckNeedsGuidAssignment, system exceptions are also wrapped
                    // here rather than rethrown as they are.
                    throw new DmsAppComponentsBusinessException(
                        "Error while CheckGuidAssignmentAllowed.", exception);
                }
            }
        }

        /// <summary>
        /// Führt die GUID-ID-Zuordnung durch.
        /// </summary>
        /// <param name="waitingDialog">IWaitDialog</param>
        /// <returns>TransferResult mit ResultCode Success wenn die Zuordnung erfolgreich war, ansonsten mit Error</returns>
        public TransferResult ExecuteAssignGuid(IWaitDialog waitingDialog)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.ExecuteAssignGuid,
                null, Namespace.TraceCategory, this))
            {
                // The overall result starts as Success, and each step's sub result is merged into
                // it with AddSubResult. The Canceled check right after the company step relies on
                // that merge carrying a sub result's code up to this object.
                TransferResult transferResult = new TransferResult(ResultCode.Success);
                try
                {
                    // The assignment has already succeeded once, so the method returns Success
                    // without touching data and without writing anything to the protocol.
                    if (!this.CheckNeedsGuidAssignment())
                    {
                        return transferResult;
                    }
                   
                    // The returned result is ignored on purpose. With throwException set to true a
                    // denial arrives as a business exception, which the catch below protocols as
                    // the overall error.
                    this.CheckGuidAssignmentAllowed(true);
                    
                    // This uses the same pattern as the check above: an unsuitable environment
                    // throws and stops the run before any data is written.
                    this.MasterDataTransferManager.CheckValidEnvironmentForMasterDataTransfer(true);

                    // Only this system kind imports companies and their structures, and it does so
                    // before the clients. When the user cancels during the company loop, the
                    // method returns at once and the client step never starts.
                    if (this.ConfigurationService.IsMasterDataSystemEoComfort())
                    {
                        TransferResult companyAndStructureResult = this.AssignCompaniesAndStructures(waitingDialog);
                        transferResult.AddSubResult(companyAndStructureResult);
                        if (transferResult.ResultCode == ResultCode.Canceled)
                        {
                            return transferResult;
                        }
                    }

                    // The classic kind imports no companies. Its only structure step is the branch
                    // cleanup, whose failures become warnings in a separate sub result rather than
                    // aborting the run.
                    if (this.ConfigurationService.IsMasterDataSystemEoClassic())
                    {
                        TransferResult branchDatatransferResult = new TransferResult(ResultCode.Success);
                        this.BranchDataConsistency(branchDatatransferResult);
                        transferResult.AddSubResult(branchDatatransferResult);
                    }

                    // Clients are assigned for both system kinds. When neither kind is configured,
                    // no step runs, the result stays Success, and the success flag below is still
                    // set.
                    if (this.ConfigurationService.IsMasterDataSystemEoClassic() || 
                        this.ConfigurationService.IsMasterDataSystemEoComfort())
                    {
                        TransferResult clientTransferResult = this.AssignGuidForClients(waitingDialog);
                        transferResult.AddSubResult(clientTransferResult);
                    }

                    // A cancel requested during the client step is detected here. The result
                    // becomes Canceled, so neither the success flag nor a protocol summary is
                    // written.
                    if (CheckWaitingCanceled(waitingDialog, transferResult))
                    {
                        return transferResult;
                    }

                    // Only a clean Success marks the assignment as done, which makes
                    // CheckNeedsGuidAssignment return false on the next start. Warning or Error
                    // leaves the flag unset, so the whole assignment runs again next time. Any
                    // other code, such as Canceled, produces no summary entry at all.
                    if (transferResult.ResultCode == ResultCode.Success)
                    {
                        UpdateGuidAssignmentSuccess();
                        ProtocolMasterDataTransferManager.Result(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid,
                            Namespace.TraceCategory, transferResult);
                    }
                    else if (transferResult.ResultCode == ResultCode.Warning ||
                             transferResult.ResultCode == ResultCode.Error)
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid,
                            Namespace.TraceCategory, transferResult,
                            stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error");
                    }

                    return transferResult;
                }
                catch (DmsAppComponentsBusinessException exception)
                {
                    // Business exceptions, including denials from the checks above, are
                    // protocolled as an error and swallowed. The method then returns the result
                    // through the final return instead of throwing.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid,
                        Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error");
                }
                catch (Exception exception)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid,
                        Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error");
                    // System exceptions are protocolled first and then rethrown. All other
                    // exceptions end like business exceptions, with a returned error result.
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Removes GUIDs from branches whose company is missing. A recognised application exception
        /// from that call is downgraded to a warning in the passed result, and its protocol header
        /// is written only in that failure case. Any other exception propagates to
        /// ExecuteAssignGuid.
        /// </summary>
        private void BranchDataConsistency(TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.BranchDataConsistency,
                null, Namespace.TraceCategory, this))
            {
                try
                {
                    this.BranchPersistenceService.DeleteGuidForBranchMissingCompany();
                }
                catch (Exception exception)
                {
                    // System exceptions are checked first, so they are rethrown even if they would
                    // also count as application exceptions.
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }

                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignCompaniesAndStructuresBranchDataConsistency_Header");
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.GuidAssignManagerModule.BranchDataConsistency,
                            Namespace.TraceCategory, transferResult,
                            stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_BranchDataConsistency_Result_Warning", exception: exception);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// A null dialog never counts as cancelled. When a cancel is requested, the method also
        /// sets the passed result to Canceled, so calling it changes the result and does not only
        /// query the token.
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
        /// Tolerates a null dialog, so every step can also run without a visible progress window.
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
        /// Aktualisiert den Status bei erfolgreicher durchführug im Torderel Manager
        /// </summary>
        private void UpdateGuidAssignmentSuccess()
        {
            // The flag is read and written through the persistence service instead of the
            // configuration service used in CheckNeedsGuidAssignment. The update is issued only
            // when the flag is still false, so a repeated success causes no extra write.
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL,
                OpCodes.GuidAssignManagerModule.UpdateGuidAssignmentSuccess, null, Namespace.TraceCategory, this))
            {
                ISysTorderel sysTorderel = this.SysTorderelPersistenceService.GetSysTorderel();
                if (!sysTorderel.GuidIdMapping)
                {
                    sysTorderel.GuidIdMapping = true;
                    this.SysTorderelPersistenceService.UpdateSysTorderel(sysTorderel);
                }
            }
        }

        /// <summary>
        /// Führt die GUID-ID-Zuordnung von Unternehmen und Organisationsstrukturen durch
        /// </summary>
        /// <returns>TransferResult der beinhaltet, ob die Zuordnung erfolgreich war, ansonsten mit Error</returns>
        private TransferResult AssignCompaniesAndStructures(IWaitDialog waitingDialog)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL,
                OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, null, Namespace.TraceCategory, this))
            {
                // This local result gathers all company and structure outcomes. Handled failures
                // are recorded in it rather than thrown, so one bad record does not stop the other
                // companies.
                TransferResult transferResult = new TransferResult(ResultCode.Success);
                try
                {
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignCompaniesAndStructures_Header");
                    string subText = this.ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Read_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, subText);
                    IEnumerable<ICompany> sdvCompanies = null;
                    // A failed read is turned into an Error on the result only for recognised
                    // application exceptions. Any other exception leaves this inner block and is
                    // handled by the outer catches, which protocol it as the general company
                    // error.
                    try
                    {
                        sdvCompanies = IdGuidMappingDataProvider.GetCompanies();
                    }
                    catch (Exception exception)
                    {
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures,
                            Namespace.TraceCategory, transferResult,
                            stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Read_Error", exception: exception);
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // After a handled read error this stops before the loop. Because the return
                    // happens inside try, the finally block still writes the result to the
                    // protocol.
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    var progress = 0;
                    // The source is materialised once so that counting and looping do not
                    // enumerate it twice, and a null source becomes an empty array, so the loop
                    // simply does not run. Example: with 3 companies, progressMaximum is 3, and
                    // the sub text is formatted with 1 and 3, then 2 and 3, then 3 and 3.
                    var companies = sdvCompanies as ICompany[] ?? sdvCompanies?.ToArray() ?? new ICompany[0];
                    var progressMaximum = companies.Count();
                    var subTextFormat = this.ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");

                    foreach (var company in companies)
                    {
                        // Cancellation is checked before each company. The first cancelled check
                        // sets Canceled and leaves the loop, and companies saved earlier stay in
                        // the database.
                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                        {
                            break;
                        }

                        // Progress is incremented before the text is shown, so the first company
                        // already displays 1 rather than 0.
                        progress++;

                        SetWaitingSubText(waitingDialog, string.Format(subTextFormat, progress, progressMaximum));
                    
                        #region process companies
                        // A null return means the company was skipped because its GUID was
                        // invalid, or its save failed in a handled way. Its branches, cost centres
                        // and subject groups are then not processed either.
                        var savedCompany = this.SaveCompany(company, transferResult);
                        if (savedCompany != null)
                        {
                            // The children are linked to the locally saved company record, while
                            // their data comes from the source company's lists. A branch therefore
                            // receives the local company identifier even when that identifier
                            // differs from the source's.
                            this.SaveBranches(savedCompany, company.Branches, transferResult);
                            this.SaveCostCentres(savedCompany, company.CostCentres, transferResult);
                            this.SaveSubjectGroupes(savedCompany, company.SubjectGroups, transferResult);
                        }
                        #endregion
                    }
                }
                catch (DmsAppComponentsBusinessException exception)
                {
                    // A business exception thrown anywhere in the block above ends the remaining
                    // loop. It is protocolled as the general company error, and the partial result
                    // is returned.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures,
                        Namespace.TraceCategory, transferResult, exception,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Error");
                }
                catch (Exception exception)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures,
                       Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Error");
                    // System exceptions are rethrown only after being protocolled. The finally
                    // block still writes the result on the way out.
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }
                }
                finally
                {
                    // The result is written to the protocol on every exit, including the early
                    // return, cancellation, a handled error and a rethrow.
                    ProtocolMasterDataTransferManager.Result(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, Namespace.TraceCategory,
                        transferResult);
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Matches a source company to a local one in a fixed order: first by GUID, then by
        /// identifier, and otherwise it inserts a new one. Example: the source has an unknown GUID
        /// and identifier 7, and a local company 7 exists. That company is updated and receives the
        /// source GUID, so the next run finds it by GUID.
        /// </summary>
        private ICompany SaveCompany(ICompany company, TransferResult transferResult)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveCompany,
                null, Namespace.TraceCategory, this))
            {
                // Identifier and number are captured before the try block so that the catch can
                // still pass them to the protocol as parameters.
                int companyId = company.Identifier;
                string companyNumber = company.Number;
                ICompany afterSaveCompany;
                try
                {
                    #region process companies
                    //Process Company
                    string guid = company.Guid;
                    // An empty, whitespace-only or unparsable GUID, such as one with too few
                    // characters, is only traced. Nothing is protocolled and the result code is
                    // unchanged, so the skipped company and its children do not turn the run into
                    // a warning or an error.
                    if (string.IsNullOrWhiteSpace(guid) || !Guid.TryParse(guid, out Guid guidTmp))
                    {
                        DmsRecorder.RecordError(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveCompany,
                            Namespace.TraceCategory, "Invalid guid '{0}' for company: Number: {1}", guid, companyNumber);
                        // The scope's return value is set explicitly only on this path. The other
                        // paths return without setting it.
                        scope.SetScopeReturnValue(null);
                        return null;
                    }

                    //search for guid
                    afterSaveCompany = this.CompanyPersistenceService.GetCompanyByGuid(guidTmp);
                    if (afterSaveCompany != null)
                    {
                        // The true argument keeps the local identifier on an update. Only the
                        // GUID, number and name are taken over from the source.
                        SetRelevantCompanyData(afterSaveCompany, company, true);
                        this.CompanyPersistenceService.UpdateCompany(afterSaveCompany);
                        DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                            OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory,
                            "Update company by guid: '{0}', number: {1}", guid, companyNumber);
                        return afterSaveCompany;
                    }

                    //search by id
                    afterSaveCompany = this.CompanyPersistenceService.GetCompanyById(companyId);
                    // This fallback by identifier lets existing local companies that have no GUID
                    // yet be linked instead of duplicated.
                    if (afterSaveCompany != null)
                    {
                        SetRelevantCompanyData(afterSaveCompany, company, true);
                        this.CompanyPersistenceService.UpdateCompany(afterSaveCompany);
                        DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                            OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory,
                            "Update company by id: '{0}', number: {1}", companyId, companyNumber);
                        return afterSaveCompany;
                    }

                    //new company
                    afterSaveCompany = DmsServiceProvider.GetDto<ICompany>();
                    SetRelevantCompanyData(afterSaveCompany, company, false);
                    this.CompanyPersistenceService.InsertCompany(afterSaveCompany);
                    DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                        OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory,
                        "Insert company - Number: '{0}'", companyNumber);
                    #endregion
                }
                catch (Exception exception)
                {
                    // A recognised application exception becomes an Error carrying the company
                    // identifier and number, and null is returned so the caller skips the
                    // children. Any other exception escapes and ends the whole company loop in the
                    // caller's catch.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveCompany,
                            Namespace.TraceCategory, transferResult,
                            stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Company_Result_Error", exception: exception, parameter: new object[] { companyId, companyNumber });

                        afterSaveCompany = null;
                    }
                    else
                    {
                        throw;
                    }
                }

                // Reached after an insert or a handled failure. In the first case this returns the
                // newly inserted DTO, and in the second it returns null.
                return afterSaveCompany;
            }
        }

        /// <summary>
        /// Shared by the update and insert paths of SaveCompany. Both arguments are guarded against
        /// null. Modifier and index state are reset on every write, and GUID, number and name
        /// always come from the source.
        /// </summary>
        private void SetRelevantCompanyData(ICompany target, ICompany source, bool ignoreIdentifier)
        {
            using (DmsRecorder.RecordScope(Reasons.METHOD_START_END,
                OpCodes.CompanyAndStructureMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // The same fixed modifier name is also passed to UpdateAllClientGuids, so every
                // record written by this class carries the same modifier value.
                target.SysModifyUser = "trafoguidid";
                target.SysIndexState = 0;
                if (!ignoreIdentifier)
                {
                    target.Identifier = source.Identifier;
                }

                // MainIndicator is filled only when it is blank. An update keeps an existing
                // value, and a new company gets "0".
                if (string.IsNullOrWhiteSpace(target.MainIndicator))
                {
                    target.MainIndicator = "0";
                }

                target.Guid = source.Guid;
                target.Number = source.Number;
                target.Name = source.Name;
            }
        }

        /// <summary>
        /// The three-step matching of SaveCompany is repeated for each branch. Each branch has its
        /// own try block, so one failing branch is protocolled and the loop continues with the
        /// next. A branch identifier is a string here, while a company identifier is an integer.
        /// </summary>
        private void SaveBranches(ICompany dmsCompany, IEnumerable<IBranch> branches, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveBranches,
                null, Namespace.TraceCategory, this))
            {
                foreach (var sdvBranch in branches)
                {
                    //Process Branch
                    string branchId = sdvBranch.Identifier;
                    string branchGuid = sdvBranch.Guid;
                    string branchNumber = sdvBranch.Number;
                    try
                    {
                        #region process branch
                        // An invalid branch GUID skips only that branch and is only traced, so the
                        // transfer result is not changed.
                        if (string.IsNullOrWhiteSpace(branchGuid) || !Guid.TryParse(branchGuid, out Guid branchGuidTmp))
                        {
                            DmsRecorder.RecordError(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveBranches,
                                Namespace.TraceCategory, "Invalid guid '{0}' for branch: Number: {1}", branchGuid, branchNumber);
                            continue;
                        }

                        //search for guid
                        IBranch afterSaveBranch = this.BranchPersistenceService.GetBranchByGuid(branchGuidTmp);
                        if (afterSaveBranch != null)
                        {
                            SetRelevantBranchData(dmsCompany, afterSaveBranch, sdvBranch, true);
                            // Matched branches are written with SaveBranch, while new ones go
                            // through InsertBranch further down.
                            this.BranchPersistenceService.SaveBranch(afterSaveBranch);
                            DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory,
                                "Update branch by guid: '{0}', number: {1}", branchGuid, branchNumber);
                            continue;
                        }

                        //search by id
                        afterSaveBranch = this.BranchPersistenceService.GetBranchById(branchId);
                        if (afterSaveBranch != null)
                        {
                            SetRelevantBranchData(dmsCompany, afterSaveBranch, sdvBranch, true);
                            this.BranchPersistenceService.SaveBranch(afterSaveBranch);
                            DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory,
                                "Update branch by id: '{0}', number: {1}", branchId, branchNumber);
                            continue;
                        }

                        //new branch
                        afterSaveBranch = DmsServiceProvider.GetDto<IBranch>();
                        SetRelevantBranchData(dmsCompany, afterSaveBranch, sdvBranch, false);
                        this.BranchPersistenceService.InsertBranch(afterSaveBranch);
                        DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                            OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory,
                            "Insert branch - Number: '{0}'", branchNumber);
                        #endregion
                    }
                    catch (Exception exception)
                    {
                        // The error entry carries the branch identifier and the number read from
                        // the source. Any exception that is not a recognised application exception
                        // leaves the loop and reaches AssignCompaniesAndStructures' catch.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveBranches,
                                Namespace.TraceCategory, transferResult,
                                stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Brach_Result_Error", exception: exception, parameter: new object[] { branchId, sdvBranch.Number });
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike SetRelevantCompanyData there is no guard and no recorder scope. The method writes
        /// into target.Company, so that reference must already exist, including on a DTO freshly
        /// created by GetDto.
        /// </summary>
        private void SetRelevantBranchData(ICompany dmsCompany, IBranch target, IBranch source, bool ignoreIdentifier)
        {
            target.SysModifyUser = "trafoguidid";
            target.SysIndexState = 0;
            if (!ignoreIdentifier)
            {
                target.Identifier = source.Identifier;
            }

            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            
            // The company link is copied field by field from the local company record. Example:
            // local company 12 was matched by GUID to source company 7, so the branch points to
            // 12, not 7.
            target.Company.Identifier = dmsCompany.Identifier;
            target.Company.Guid = dmsCompany.Guid;
            target.Company.Number = dmsCompany.Number;
            target.Company.Name = dmsCompany.Name;
        }

        /// <summary>
        /// Uses the same GUID, then identifier, then insert matching as SaveBranches, applied to
        /// cost centres. Each item has its own try block, and invalid GUIDs are only traced.
        /// </summary>
        private void SaveCostCentres(ICompany dmsCompany, IEnumerable<ICostCentre> costCentres, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveCostCentres,
                null, Namespace.TraceCategory, this))
            {
                foreach (var sdvCostCentre in costCentres)
                {
                    //Process CostCentre
                    string costCentreId = sdvCostCentre.Identifier;
                    string costCentreGuid = sdvCostCentre.Guid;
                    string costCentreNumer = sdvCostCentre.Number;
                    try
                    {
                        #region process costCentre
                        if (string.IsNullOrWhiteSpace(costCentreGuid) || !Guid.TryParse(costCentreGuid, out Guid costCentreGuidTmp))
                        {
                            DmsRecorder.RecordError(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveCostCentres,
                                Namespace.TraceCategory, "Invalid guid '{0}' for costCentre: Number: {1}", costCentreGuid, costCentreNumer);
                            continue;
                        }

                        //search for guid
                        ICostCentre afterSaveCostCentre = this.CostCentrePersistenceService.GetCostCentreByGuid(costCentreGuidTmp);
                        if (afterSaveCostCentre != null)
                        {
                            this.SetRelevantCostCentreData(dmsCompany, afterSaveCostCentre, sdvCostCentre, true);
                            // Existing cost centres are written with SaveCostCentre, and new ones
                            // further down with InsertCostCentre.
                            this.CostCentrePersistenceService.SaveCostCentre(afterSaveCostCentre);
                            DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                    OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory,
                                "Update costCentre by guid: '{0}', number: {1}", costCentreGuid, costCentreNumer);
                            continue;
                        }

                        //search by id
                        afterSaveCostCentre = this.CostCentrePersistenceService.GetCostCentreById(costCentreId);
                        if (afterSaveCostCentre != null)
                        {
                            this.SetRelevantCostCentreData(dmsCompany, afterSaveCostCentre, sdvCostCentre, true);
                            this.CostCentrePersistenceService.SaveCostCentre(afterSaveCostCentre);
                            DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                    OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory,
                                "Update costCentre by id: '{0}', number: {1}", costCentreId, costCentreNumer);
                            continue;
                        }

                        //new costCentre
                        afterSaveCostCentre = DmsServiceProvider.GetDto<ICostCentre>();
                        this.SetRelevantCostCentreData(dmsCompany, afterSaveCostCentre, sdvCostCentre, false);
                        this.CostCentrePersistenceService.InsertCostCentre(afterSaveCostCentre);
                        DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory,
                            "Insert costCentre - Number: '{0}'", costCentreNumer);
                        #endregion
                    }
                    catch (Exception exception)
                    {
                        // Handled failures add an Error carrying the identifier and number, and
                        // the loop continues. Any other exception ends the whole company step.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveCostCentres,
                                Namespace.TraceCategory, transferResult,
                                stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_CostCentre_Result_Error", exception: exception, parameter: new object[] { costCentreId, sdvCostCentre.Number });
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has the same field mapping as SetRelevantBranchData. On an update the local identifier
        /// is kept, and the company link always points to the local company record.
        /// </summary>
        private void SetRelevantCostCentreData(ICompany dmsCompany, ICostCentre target, ICostCentre source, bool ignoreIdentifier)
        {
            target.SysModifyUser = "trafoguidid";
            target.SysIndexState = 0;
            if (!ignoreIdentifier)
            {
                target.Identifier = source.Identifier;
            }
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;

            target.Company.Identifier = dmsCompany.Identifier;
            target.Company.Guid = dmsCompany.Guid;
            target.Company.Number = dmsCompany.Number;
            target.Company.Name = dmsCompany.Name;
        }

        /// <summary>
        /// Uses the same GUID, then identifier, then insert matching for subject groups. Each item
        /// is isolated by its own try block, so one failure does not stop the remaining groups.
        /// </summary>
        private void SaveSubjectGroupes(ICompany dmsCompany, IEnumerable<ISubjectGroup> subjectGroups, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes,
                null, Namespace.TraceCategory, this))
            {
                foreach (var sdvSubjectGroup in subjectGroups)
                {
                    //Process SubjectGroup
                    string subjectGroupId = sdvSubjectGroup.Identifier;
                    string subjectGroupGuid = sdvSubjectGroup.Guid;
                    string subjectGroupNumber = sdvSubjectGroup.Number;
                    try
                    {
                        #region process subjectGroup
                        if (string.IsNullOrWhiteSpace(subjectGroupGuid) || !Guid.TryParse(subjectGroupGuid, out Guid subjectGroupGuidTmp))
                        {
                            DmsRecorder.RecordError(Reasons.INFORMATIONAL, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes,
                                Namespace.TraceCategory, "Invalid guid '{0}' for subjectGroup: Number: {1}", subjectGroupGuid, subjectGroupNumber);
                            continue;
                        }

                        //search for guid
                        ISubjectGroup afterSaveSubjectGroup = this.SubjectGroupPersistenceService.GetSubjectGroupByGuid(subjectGroupGuidTmp);
                        if (afterSaveSubjectGroup != null)
                        {
                            this.SetRelevantSubjectGroupData(dmsCompany, afterSaveSubjectGroup, sdvSubjectGroup, true);
                            // Existing subject groups are written with SaveSubjectGroup, and new
                            // ones with InsertSubjectGroup.
                            this.SubjectGroupPersistenceService.SaveSubjectGroup(afterSaveSubjectGroup);
                            DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                    OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory,
                                "Update subjectGroup by guid: '{0}', number: {1}", subjectGroupGuid, subjectGroupNumber);
                            continue;
                        }

                        //search by id
                        afterSaveSubjectGroup = this.SubjectGroupPersistenceService.GetSubjectGroupById(subjectGroupId);
                        if (afterSaveSubjectGroup != null)
                        {
                            this.SetRelevantSubjectGroupData(dmsCompany, afterSaveSubjectGroup, sdvSubjectGroup, true);
                            this.SubjectGroupPersistenceService.SaveSubjectGroup(afterSaveSubjectGroup);
                            DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                    OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory,
                                "Update subjectGroup by id: '{0}', number: {1}", subjectGroupId, subjectGroupNumber);
                            continue;
                        }

                        //new subjectGroup
                        afterSaveSubjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>();
                        this.SetRelevantSubjectGroupData(dmsCompany, afterSaveSubjectGroup, sdvSubjectGroup, false);
                        this.SubjectGroupPersistenceService.InsertSubjectGroup(afterSaveSubjectGroup);
                        DmsRecorder.RecordInformation(Reasons.INFORMATIONAL,
                                OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory,
                            "Insert subjectGroup - Number: '{0}'", subjectGroupNumber);
                        #endregion
                    }
                    catch (Exception exception)
                    {
                        // Handled failures record an Error carrying the identifier and number, and
                        // the loop continues. Any other exception ends the whole company step.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveSubjectGroupes,
                                Namespace.TraceCategory, transferResult,
                                stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_SubjectGroup_Result_Error", exception: exception, parameter: new object[] { subjectGroupId, sdvSubjectGroup.Number });
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has the same mapping as the branch and cost centre helpers. It also relies on
        /// target.Company not being null.
        /// </summary>
        private void SetRelevantSubjectGroupData(ICompany dmsCompany, ISubjectGroup target, ISubjectGroup source, bool ignoreIdentifier)
        {
            target.SysModifyUser = "trafoguidid";
            target.SysIndexState = 0;
            if (!ignoreIdentifier)
            {
                target.Identifier = source.Identifier;
            }
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;

            target.Company.Identifier = dmsCompany.Identifier;
            target.Company.Guid = dmsCompany.Guid;
            target.Company.Number = dmsCompany.Number;
            target.Company.Name = dmsCompany.Name;
        }

        /// <summary>
        /// Führt die GUID-ID-Zuordnung von Mandanten durch
        /// </summary>
        /// <returns>TransferResult der beinhaltet, ob die Zuordnung erfolgreich war, ansonsten mit Error</returns>
        private TransferResult AssignGuidForClients(IWaitDialog waitingDialog)
        {
            // Unlike the company step, clients are not matched one by one. All GUID-to-identifier
            // mappings are read, serialised to XML and written in a single update call. The result
            // is returned to ExecuteAssignGuid, and handled failures are recorded in it.
            using (DmsRecorder.RecordScope(Reasons.INFORMATIONAL,
                OpCodes.GuidAssignManagerModule.AssignGuidForClients, null, Namespace.TraceCategory, this))
            {
                TransferResult transferResult = new TransferResult(ResultCode.Success);
                try
                {
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignClients_Header");

                    // The preparation text is replaced straight away by the mapping text, so only
                    // the second text is visible for any length of time.
                    string subText = this.ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Prepare_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, subText);

                    subText = this.ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_AssignGuidMapping_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, subText);

                    IEnumerable<IGuidIdMapping> guidIdMappings = null;
                    if (ConfigurationService.IsMasterDataSystemEoComfort())
                    {
                        // Without a dialog the default token is passed, and that token can never
                        // be cancelled, so the read runs to completion.
                        var cancellationToken = waitingDialog?.CancellationToken ?? default(CancellationToken);
                        guidIdMappings = IdGuidMappingDataProvider.GetGuidIdMappingsforSdvClients(cancellationToken);
                    }
                    else if (ConfigurationService.IsMasterDataSystemEoClassic())
                    {
                        var cancellationToken = waitingDialog?.CancellationToken ?? default(CancellationToken);
                        // When neither system kind is configured, the mappings stay null, and they
                        // become an empty array further down.
                        guidIdMappings = IdGuidMappingDataProvider.GetGuidIdMappingsforZmsdClients(cancellationToken);
                    }

                    // A cancel during the read returns before anything is written, so the clients
                    // are either updated together in one call or not at all.
                    if (CheckWaitingCanceled(waitingDialog, transferResult))
                    {
                        return transferResult;
                    }

                    // A null result becomes an empty array, so the emptiness check and the XML
                    // conversion do not need a separate null path.
                    var guidIdMappingsTmp = guidIdMappings as IGuidIdMapping[] ?? guidIdMappings?.ToArray() ?? new IGuidIdMapping[0];

                    subText = this.ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Clients_Write_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, subText);

                    // The database count is taken only when there are no mappings, because &&
                    // short-circuits. Example: 0 mappings and 1 N_MANDANT row leads to an update
                    // with an empty set, while 0 mappings and 2 rows leads to this error and
                    // nothing is written.
                    if (!guidIdMappingsTmp.Any() && GetCountNMandant(transferResult) > 1)
                    {
                        const string errorMessage =
                            "Keine Mandanten für den GUID-ID-Abgleich in der EODB vorhanden! Prüfen Sie den Pfad zur EODB!";
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult,
                            errorMessage: errorMessage);
                        return transferResult;
                    }

                    try
                    {
                        // The whole mapping set is converted and written in one call, and this
                        // call is the only client write in the class.
                        string string2Update = IdGuidMappingDataProvider.ToXml(guidIdMappingsTmp);
                        ClientPersistenceService.UpdateAllClientGuids(string2Update, "trafoguidid");
                    }
                    catch (Exception exception)
                    {
                        // A recognised application exception from the write becomes an Error on
                        // the result. Any other exception reaches the outer catches as the general
                        // client error.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients,
                                Namespace.TraceCategory, transferResult,
                                stringResource: "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Clients_Write_Result_Error", exception: exception);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                catch (DmsAppComponentsBusinessException exception)
                {
                    // This also catches the business exception that GetCountNMandant throws when
                    // no connection manager is available.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients,
                        Namespace.TraceCategory, transferResult, exception,
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Error");
                }
                catch (Exception exception)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients,
                        Namespace.TraceCategory, transferResult, exception,
                       "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Error");
                    // System exceptions are rethrown after being protocolled. All others end with
                    // a returned error result.
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        }


        /// <summary>
        /// Counts the rows of N_MANDANT through the connection handler's own connection and
        /// transaction, so the query runs within whatever transaction that handler carries. When
        /// the scalar does not parse as an integer, an Error is added to the passed result and 0 is
        /// returned. The caller's comparison with 1 is then false, so the empty update still runs
        /// while the result already holds the error.
        /// </summary>
        private int GetCountNMandant(TransferResult transferResult)
        {
            int iCountNMandant = 0;
            // This lookup omits the true argument that the cached properties pass, and the null
            // case is handled by the else branch below.
            IDmsDataModelConnectionManager oDmsConnManager = workItem.Services.Get<IDmsDataModelConnectionManager>();
            if (oDmsConnManager != null)
            {
                var sqlSelect = @"SELECT COUNT(*) FROM N_MANDANT;";
                using (var connectionHandler = oDmsConnManager.GetConnectionHandler())
                {
                    using (var command = connectionHandler.SqlConnection.CreateCommand())
                    {
                        command.CommandText = sqlSelect;
                        command.Transaction = connectionHandler.SqlTransaction;
                        string sCountNratMandant = command.ExecuteScalar().ToString();

                        // TryParse sets the out value to 0 when parsing fails, so the method then
                        // returns 0 rather than an earlier value.
                        if (!int.TryParse(sCountNratMandant, out iCountNMandant))
                        {
                            const string errorMessage = "Anzahl Mandanten aus N_MANDANT ist kein int!";
                            this.ProtocolMasterDataTransferManager.ProtcolAndResultError(
                                OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult,
                                errorMessage: errorMessage);
                        }
                    }
                }
            }
            else
            {
                // Thrown when no connection manager can be resolved. AssignGuidForClients catches
                // it as a business exception and records the client error.
                throw new DmsAppComponentsBusinessException("no database connection to PELDEREL classic!");
            }

            // The returned value is only compared with 1 by AssignGuidForClients.
            return iCountNMandant;
        }
        #endregion

    }
}
