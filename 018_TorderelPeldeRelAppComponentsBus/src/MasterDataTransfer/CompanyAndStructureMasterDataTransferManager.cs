/*
 * Copies companies and their branches, subject groups and cost centres from the company data
 * provider into the DMS store, either all companies or one chosen by GUID or number.
 * ExecuteMasterDataTransfer checks the options and hands off to TransferSingleCompany or
 * TransferMultipleCompanies. Each path reads source companies and calls
 * SaveCompanyAndStructuresToDms per company, which loads or creates the DMS company, merges source
 * data with SetRelevantData, persists it and inserts the children that InsertRelatedChilds judges
 * new. One TransferResult is passed through every step and collects errors, warnings, cancellation
 * and counts through the protocol manager. After saving, the copied company data on clients,
 * orders and case files is refreshed, per company or in bulk.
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
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    using PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;

    using Torderel.Framework.Diagnostics;

    using Torderel.Framework.ResourceDataModel;

    using Torderel.Framework.PlugInModel;

    /// <summary>
    /// Registered as the ICompanyAndStructureMasterDataTransferManager service. Its only state is
    /// the work item and the cached service references, so no data of one transfer is kept for the
    /// next.
    /// </summary>
    [Service(typeof(ICompanyAndStructureMasterDataTransferManager))]
    public sealed class CompanyAndStructureMasterDataTransferManager : ICompanyAndStructureMasterDataTransferManager
    {
        /// <summary>
        /// Service container; every service property below resolves its service from it on first
        /// access.
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// Never assigned, so it always holds default(DateTime); IsNewDto compares child timestamps
        /// against it to spot rows without a stored timestamp.
        /// </summary>
        private readonly DateTime emptyDateTime;

        /// <summary>
        /// Backing fields for the lazy service properties; each stays null until its property is
        /// first read.
        /// </summary>
        private IResourceDataManager _resourceDataManager;

        private ICompanyDataProvider _companyDataProvider;

        private ICompanyPersistenceService _companyPersistenceService;

        private IBranchPersistenceService _branchPersistenceService;

        private ISubjectGroupPersistenceService _subjectGroupPersistenceService;

        private ICostCentrePersistenceService _costCentrePersistenceService;

        private IClientPersistenceService _clientPersistenceService;

        private IOrderPersistenceService _orderPersistenceService;

        private ICaseFilePersistenceService _caseFilePersistenceService;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        private IPropertyPersistenceService _propertyPersistenceService;

        /// <summary>
        /// Only stores the work item and resolves no service, so the services need only be
        /// available once a transfer first uses them.
        /// </summary>
        public CompanyAndStructureMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Resolves the service on first read and caches it in the backing field, so later reads
        /// reuse the same instance; the other service properties follow the same pattern.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get
            {
                return _resourceDataManager
                       ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));
            }
        }

        private ICompanyDataProvider CompanyDataProvider
        {
            get
            {
                return _companyDataProvider
                       ?? (_companyDataProvider = workItem.Services.Get<ICompanyDataProvider>(true));
            }
        }

        private ICompanyPersistenceService CompanyPersistenceService
        {
            get
            {
                return _companyPersistenceService
                       ?? (_companyPersistenceService = workItem.Services.Get<ICompanyPersistenceService>(true));
            }
        }

        private IBranchPersistenceService BranchPersistenceService
        {
            get
            {
                return _branchPersistenceService
                       ?? (_branchPersistenceService = workItem.Services.Get<IBranchPersistenceService>(true));
            }
        }

        private ISubjectGroupPersistenceService SubjectGroupPersistenceService
        {
            get
            {
                return _subjectGroupPersistenceService
                       ?? (_subjectGroupPersistenceService = workItem.Services.Get<ISubjectGroupPersistenceService>(true));
            }
        }

        private ICostCentrePersistenceService CostCentrePersistenceService
        {
            get
            {
                return _costCentrePersistenceService
                       ?? (_costCentrePersistenceService = workItem.Services.Get<ICostCentrePersistenceService>(true));
            }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get
            {
                return _clientPersistenceService
                       ?? (_clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true));
            }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get
            {
                return _orderPersistenceService
                       ?? (_orderPersistenceService = workItem.Services.Get<IOrderPersistenceService>(true));
            }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get
            {
                return _caseFilePersistenceService
                       ?? (_caseFilePersistenceService = workItem.Services.Get<ICaseFilePersistenceService>(true));
            }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get
            {
                return _protocolMasterDataTransferManager ??
                       (_protocolMasterDataTransferManager =
                            workItem.Services.Get<IProtocolMasterDataTransferManager>(true));
            }
        }

        /// <summary>
        /// Used only by GetTransSingleCompanyFields to read and repair the TransSingleComFields
        /// setting.
        /// </summary>
        private IPropertyPersistenceService PropertyPersistenceService
        {
            get
            {
                return _propertyPersistenceService
                       ?? (_propertyPersistenceService = workItem.Services.Get<IPropertyPersistenceService>(true));
            }
        }

        /// <summary>
        /// Returns an empty result when the company transfer is switched off or a specific company
        /// is asked for without GUID or number; otherwise it delegates to the single or multiple
        /// path. The same TransferResult is returned in every case, also after a caught exception.
        /// </summary>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
           using (
                DmsRecorder.RecordScope(
                    Reasons.Core,
                    OpCodes.CompanyAndStructureMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                    null,
                    Namespace.TraceCategory,
                    this))
            {
                // A null options object throws here, inside the recorder scope but before the try,
                // so that failure is not protocolled.
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");
                // Created before the try so both catch blocks can record onto it and the final
                // return hands it back.
                var transferResult = new TransferResult();

                try
                {
                    if (!dataTransferOptions.CompaniesAndStructures)
                    {
                        // No Transfer because options say no transfer!
                        return transferResult;
                    }

                    // The specific-company flag wins over every other filter setting; the NoFilter
                    // flag is looked at only inside GetCompanyList.
                    if (dataTransferOptions.FilterCompaniesAndStructures.SpecificCompany)
                    {
                        // Only a null or empty number is rejected here. A number made only of
                        // spaces passes; GetCompany then uses neither key and returns null, so
                        // TransferSingleCompany records a failed single transfer instead of
                        // returning silently.
                        if (dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyGuid == Guid.Empty
                            && string.IsNullOrEmpty(dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyNumber))
                        {
                            // No Transfer because no specific company guid or number exist
                            return transferResult;
                        }

                        return TransferSingleCompany(waitingDialog, dataTransferOptions, transferResult);
                    }

                    // Reached for every non-specific filter. GetCompanyList loads companies only
                    // when NoFilter is set, so any other filter gives an empty list and a transfer
                    // of zero items.
                    return TransferMultipleCompanies(waitingDialog, dataTransferOptions, transferResult);
                }
                catch (DmsAppComponentsBusinessException e)
                {
                    // Business exceptions that escape either path are protocolled as an error on
                    // the result and swallowed, so the caller sees the failure only through the
                    // result.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.CompanyAndStructureMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                            Namespace.TraceCategory,
                            transferResult,
                            e,
                           "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Result_Error");
                }
                catch (Exception e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.CompanyAndStructureMasterDataTransferManagerModule.ExecuteMasterDataTransfer,
                            Namespace.TraceCategory,
                            transferResult,
                            e,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Result_Error");

                    // Other exceptions are protocolled the same way; only those DmsExceptionHelper
                    // classes as system exceptions are rethrown, all others fall through to the
                    // return below.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Transfers every company from GetCompanyList one by one. A DMS exception on one company
        /// becomes a warning and the loop goes on, while any other exception ends the loop and
        /// propagates.
        /// </summary>
        private TransferResult TransferMultipleCompanies(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (
               DmsRecorder.RecordScope(
                   Reasons.Core,
                   OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferMultipleCompanies,
                   null,
                   Namespace.TraceCategory,
                   this))
            {
                var companies = GetCompanyList(waitingDialog, dataTransferOptions, transferResult);
                // The read may have recorded an error on the result; when the result no longer
                // allows work, nothing is saved, nothing is counted and no relation refresh runs.
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                try
                {
                    var loopPosition = 0;
                    // Reuses the sequence when it already is an array and otherwise materialises
                    // it once, so Count() and the loop do not enumerate the provider's sequence
                    // twice; null becomes an empty array.
                    var allCompanies = companies as ICompany[] ?? (companies == null ? new ICompany[0] : companies.ToArray());
                    var loopLength = allCompanies.Count();
                    var successulTransferedCount = 0;
                    // Resource format with two placeholders, filled below with the current
                    // position and the total.
                    var waitingText =
                        ResourceDataManager.Get<string>(
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    foreach (var company in allCompanies)
                    {
                        try
                        {
                            // Checked before each company, so a cancel takes effect before the
                            // next save. Companies already saved stay saved, and after the break
                            // the counts below are still protocolled.
                            if (CheckWaitingCanceled(waitingDialog, transferResult))
                            {
                                break;
                            }

                            // The position counts every visited company, including ones skipped
                            // for a bad GUID; with 10 companies the third shows as position 3 of
                            // 10 in the wait dialog.
                            loopPosition++;
                            SetWaitingSubText(waitingDialog, string.Format(waitingText, loopPosition, loopLength));

                            Guid guid;
                            // A source GUID that does not parse is only a per-company warning; the
                            // company is skipped and not counted as successful.
                            if (!Guid.TryParse(company.Guid, out guid))
                            {
                                // The message carries the raw GUID text and the company label, so
                                // the protocol shows which row was skipped.
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                                    OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                        TransferMultipleCompanies,
                                    Namespace.TraceCategory,
                                    transferResult,
                                    null,
                                    string.Format("Invalid Guid: {0} {1}", company.Guid, company.GetBez(ResourceDataManager)));
                                continue;
                            }

                            // Counted as successful only when the save returns without exception.
                            // Relations are not refreshed per company here but once, in the
                            // finally block.
                            SaveCompanyAndStructuresToDms(guid, company);
                            successulTransferedCount++;
                        }
                        catch (Exception e)
                        {
                            // Only DMS-classified exceptions are turned into a warning naming the
                            // company. Anything else leaves the loop, skips the count protocol
                            // below and goes up to ExecuteMasterDataTransfer.
                            if (
                                DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(
                                    e))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                                    OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                        TransferMultipleCompanies,
                                    Namespace.TraceCategory,
                                    transferResult,
                                    e,
                                    company.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }

                    
                    // Writes the counts to protocol and result. For example, 10 companies with 2
                    // bad GUIDs and 1 DMS failure give 7 successful of 10, and a cancel after the
                    // fourth successful save gives 4 of 10, since the total stays the full list
                    // length.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                        TransferMultipleCompanies, Namespace.TraceCategory, transferResult, successulTransferedCount, loopLength, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCompany");
                }
                finally
                {
                   
                    // Runs even when a non-DMS exception is leaving the method, but only if the
                    // result reports at least one successful item; the bulk refresh then covers
                    // all companies at once.
                    if (transferResult.CountSuccessful > 0)
                    {
                        RefreshRedundantRelationCompaniesAndStructures();
                    }
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Reads the one requested company, saves it and refreshes relations for that company
        /// alone; the outcome is protocolled as a single-transfer entry.
        /// </summary>
        private TransferResult TransferSingleCompany(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (
               DmsRecorder.RecordScope(
                   Reasons.Core,
                   OpCodes.CompanyAndStructureMasterDataTransferManagerModule.TransferSingleCompany,
                   null,
                   Namespace.TraceCategory,
                   this))
            {
                // For DMS read failures this returns null instead of throwing, with the read error
                // already recorded on the result.
                var company = GetCompany(waitingDialog, dataTransferOptions, transferResult);
                // Null means the company was not found, neither key was usable, or the read
                // failed. The entry is then labelled from the filter through GetBez, since no
                // company name is at hand.
                if (company == null)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                        TransferSingleCompany, Namespace.TraceCategory, transferResult, false, GetBez(dataTransferOptions.FilterCompaniesAndStructures));
                    return transferResult;
                }

                // Only reached with a company in hand; stops when an earlier step has marked the
                // result so that no further work is allowed.
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                // Stays false unless both the save and the relation refresh finish, and the
                // finally block reports exactly this flag.
                bool operationSuccess = false;
                try
                {
                    var waitingText =
                        ResourceDataManager.Get<string>(
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_SingleTransfer_ProgressProgress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, waitingText);

                    Guid guid;
                    // An unparsable GUID returns early with a warning; the finally block still
                    // runs and records the transfer as failed.
                    if (!Guid.TryParse(company.Guid, out guid))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                            OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                TransferSingleCompany,
                            Namespace.TraceCategory,
                            transferResult,
                            null,
                            string.Format("Invalid Guid: {0} {1}", company.Guid, company.GetBez(ResourceDataManager)));
                        return transferResult;
                    }

                    SaveCompanyAndStructuresToDms(guid, company);
                    // The refresh sits inside the try, so a DMS exception here counts as failure
                    // of this transfer even though the company row was already saved.
                    RefreshRedundantRelationCompanyAndStructures(company);
                    operationSuccess = true;
                }
                catch (Exception e)
                {
                    // Same split as in the multiple path: DMS exceptions become a warning, others
                    // propagate after the finally block has recorded a failure.
                    if (
                        DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(
                            e))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                            OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                TransferSingleCompany,
                            Namespace.TraceCategory,
                            transferResult,
                            e,
                            company.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // Runs on success, on early return and on a propagating exception alike, so
                    // every single transfer that got a company yields exactly one entry.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                                        TransferSingleCompany, Namespace.TraceCategory, transferResult, operationSuccess, company.GetBez(ResourceDataManager));
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Builds the item label for a single transfer whose company could not be read. The number
        /// is used when it has visible characters, otherwise the GUID, inserted into a resource
        /// format; a number 4711 gives the format filled with 4711. A null filter gives an empty
        /// string.
        /// </summary>
        private string GetBez(FilterCompaniesAndStructures filter)
        {
            if (filter == null)
            {
                return string.Empty;
            }

            var stringFormat = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCompany", "Torderel.PeldeRel.AppComponents.Resources");
            string bez;
            if (!string.IsNullOrWhiteSpace(filter.SearchCompanyNumber))
            {
                bez = string.Format(stringFormat, filter.SearchCompanyNumber);
            }
            else
            {
                bez = string.Format(stringFormat, filter.SearchCompanyGuid);
            }

            return bez;
        }

        /// <summary>
        /// Loads all companies with their structures only when the filter is NoFilter. Any other
        /// filter, a DMS read failure or a null reply from the provider yields an empty list, so
        /// the caller never gets null.
        /// </summary>
        private IEnumerable<ICompany> GetCompanyList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (
               DmsRecorder.RecordScope(
                   Reasons.Core,
                   OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompanyList,
                   null,
                   Namespace.TraceCategory,
                   this))
            {
                IEnumerable<ICompany> dmsCompanies = null;

                try
                {
                    if (dataTransferOptions.FilterCompaniesAndStructures.NoFilter)
                    {
                        // The all-companies header is written before the read, so it comes before
                        // any read error entry in the protocol.
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_All");

                        var waitingText =
                            ResourceDataManager.Get<string>(
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingText);
                        dmsCompanies = CompanyDataProvider.GetAllCompaniesAndStructures();
                    }
                }
                catch (Exception e)
                {
                    // A DMS exception during the read is recorded as an error on the result, and
                    // TransferMultipleCompanies checks the result before saving anything; other
                    // exceptions propagate.
                    if (
                        DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(
                            e))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompanyList,
                            Namespace.TraceCategory,
                            transferResult,
                            e,
                           "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }

                // Also covers the provider returning null, so the caller's array conversion always
                // gets a sequence.
                if (dmsCompanies == null)
                {
                    dmsCompanies = new List<ICompany>();
                }

                return dmsCompanies;
            }
        }

        /// <summary>
        /// Reads one company with its structures, by GUID when one is set and by number otherwise.
        /// Returns null when the filter is not specific, neither key is usable, or a DMS exception
        /// occurred.
        /// </summary>
        private ICompany GetCompany(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (
               DmsRecorder.RecordScope(
                   Reasons.Core,
                   OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompany,
                   null,
                   Namespace.TraceCategory,
                   this))
            {
                ICompany dmsCompany = null;

                try
                {
                    if (dataTransferOptions.FilterCompaniesAndStructures.SpecificCompany)
                    {
                        // A set GUID takes precedence; the number is tried only when the GUID is
                        // empty, and only if it has visible characters.
                        if (dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyGuid != Guid.Empty)
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_Specific_Single");

                            var waitingText =
                                ResourceDataManager.Get<string>(
                                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingText);
                            // The setting decides which structure columns the provider loads. An
                            // exception from GetTransSingleCompanyFields goes through the catch
                            // below like any other read failure.
                            var fields = GetTransSingleCompanyFields();
                            dmsCompany =
                                CompanyDataProvider.GetCompanyAndStructuresByGuid(
                                    dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyGuid, fields);
                        }
                        else if (!string.IsNullOrWhiteSpace(dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyNumber))
                        {
                            ProtocolMasterDataTransferManager.HeaderObject(
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_Specific_Single");

                            var waitingText =
                                ResourceDataManager.Get<string>(
                                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingText);
                            var fields = GetTransSingleCompanyFields();
                            dmsCompany =
                                CompanyDataProvider.GetCompanyAndStructuresByNumber(
                                    dataTransferOptions.FilterCompaniesAndStructures.SearchCompanyNumber, fields);
                        }
                    }
                }
                catch (Exception e)
                {
                    // DMS exceptions become a read error on the result and the method returns
                    // null; other exceptions propagate unchanged.
                    if (
                        DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(
                            e))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.CompanyAndStructureMasterDataTransferManagerModule.GetCompany,
                            Namespace.TraceCategory,
                            transferResult,
                            e,
                           "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }

                return dmsCompany;
            }
        }

        /// <summary>
        /// Reads the TransSingleComFields setting, passing Structure as the default value. When the
        /// stored value is not a TransferCompanyStructureColumns member, it falls back to
        /// Structure, logs the bad value and writes Structure back to storage.
        /// </summary>
        private TransferCompanyStructureColumns GetTransSingleCompanyFields()
        {
            using (
                var scope = DmsRecorder.RecordScope(
                    Reasons.Core,
                    OpCodes.CaseFileMasterDataTransferManagerModule.GetTransSingleCompanyFields,
                    null,
                    Namespace.TraceCategory,
                    this))
            {
                try
                {
                    var value = PropertyPersistenceService.GetProperty("TransSingleComFields", (int)TransferCompanyStructureColumns.Structure, true);
                    TransferCompanyStructureColumns resultValue;
                    // Both tests are needed: Enum.TryParse accepts any numeric text, even one no
                    // member has, so IsDefined is what rejects such a number.
                    if (!Enum.TryParse(value.ToString(), out resultValue) || !Enum.IsDefined(typeof(TransferCompanyStructureColumns), value))
                    {
                        // fallback value from legacy dmscontrolcenter source
                        resultValue = TransferCompanyStructureColumns.Structure;
                        DmsRecorder.RecordError(
                            Reasons.Core,
                            OpCodes.CaseFileMasterDataTransferManagerModule.GetTransSingleCompanyFields,
                            Namespace.TraceCategory,
                            "Invalid value for TransSingleComFields: {0}",
                            value);
                        // The default's number is written back, so later reads get a valid value
                        // instead of falling back again.
                        PropertyPersistenceService.SetProperty("TransSingleComFields", ((int)TransferCompanyStructureColumns.Structure).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        DmsRecorder.RecordError(
                            Reasons.Core,
                            OpCodes.CaseFileMasterDataTransferManagerModule.GetTransSingleCompanyFields,
                            Namespace.TraceCategory,
                            "Default-Value set for TransSingleComFields: {0}", TransferCompanyStructureColumns.Structure);
                    }

                    // Records the chosen value on the recorder scope before returning it.
                    scope.SetScopeReturnValue(resultValue);
                    return resultValue;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(
                       Reasons.Core,
                       OpCodes.CaseFileMasterDataTransferManagerModule.GetTransSingleCompanyFields,
                       Namespace.TraceCategory,
                       e);
                    // System exceptions pass unchanged. All others are wrapped in a business
                    // exception, which GetCompany's handler sees first and which
                    // ExecuteMasterDataTransfer's first catch protocols if it gets that far.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("'TransSingleComFields' could not be read from table 'u_dms_eigenschaften'!", e);
                }
            }
        }

        /// <summary>
        /// Saves one company by GUID: an existing DMS company is loaded with its structures and
        /// merged, a missing one is created from a fresh DTO. In both cases the company row is
        /// written before InsertRelatedChilds inserts the new children, which point at it through
        /// their Company property.
        /// </summary>
        private void SaveCompanyAndStructuresToDms(Guid guid, ICompany company)
        {
            ICompany dmsCompany = CompanyPersistenceService.GetCompanyByGuid(guid);
            if (dmsCompany != null)
            {
                //update
                dmsCompany = CompanyPersistenceService.FillStructures(dmsCompany);
                SetRelevantData(dmsCompany, company);
                CompanyPersistenceService.UpdateCompany(dmsCompany);
                InsertRelatedChilds(dmsCompany);
            }
            else
            {
                //save
                dmsCompany = DmsServiceProvider.GetDto<ICompany>();
                SetRelevantData(dmsCompany, company);
                CompanyPersistenceService.InsertCompany(dmsCompany);
                // The DMS gives the new company its id; the children point at it by that id.
                dmsCompany.Identifier = CompanyPersistenceService.GetCompanyByGuid(guid).Identifier;
                InsertRelatedChilds(dmsCompany);
            }
        }

        /// <summary>
        /// Treats a child as new only when it has no identifier, no row id, the default timestamp
        /// and its Modified flag set. A branch with an identifier, or one not marked modified, is
        /// never inserted. Null yields false.
        /// </summary>
        private bool IsNewDto(IDmsBaseDto dmsBaseDto, string identifier, string sysRowId, DateTime sysTimeStamp)
        {
            if (dmsBaseDto == null)
            {
                // no dto for checking available...
                return false;
            }

            if (string.IsNullOrWhiteSpace(identifier) && string.IsNullOrWhiteSpace(sysRowId)
                && emptyDateTime.Equals(sysTimeStamp) && dmsBaseDto.Modified)
            {
                // new object to insert...
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts, in the order branches, subject groups, cost centres, every child of the saved
        /// company that IsNewDto marks as new, stamping each with the transfer user. Children that
        /// fail the test are not written here.
        /// </summary>
        private void InsertRelatedChilds(ICompany dmsCompany)
        {
            // insert: branches
            IList<IBranch> insertBranches = new List<IBranch>();
            // Candidates are collected first and inserted afterwards, so the test sees every
            // branch as it was before any insert ran.
            foreach (var dmsBranch in dmsCompany.Branches)
            {
                var identifier = dmsBranch.Identifier;
                var sysRowId = dmsBranch.SysRowId;
                var sysTimeStamp = dmsBranch.SysTimeStamp;
                if (IsNewDto(dmsBranch, identifier, sysRowId, sysTimeStamp))
                {
                    insertBranches.Add(dmsBranch);
                }
            }

            if (insertBranches.Count > 0)
            {
                foreach (var iBranch in insertBranches)
                {
                    iBranch.SysModifyUser = "transfer";
                    BranchPersistenceService.InsertBranch(iBranch);
                }
            }

            // insert: subject groups
            IList<ISubjectGroup> insertSubjectGroups = new List<ISubjectGroup>();
            // Same two-step collect and insert as for branches, applied to subject groups.
            foreach (var dmsSubjectGroup in dmsCompany.SubjectGroups)
            {
                var identifier = dmsSubjectGroup.Identifier;
                var sysRowId = dmsSubjectGroup.SysRowId;
                var sysTimeStamp = dmsSubjectGroup.SysTimeStamp;
                if (IsNewDto(dmsSubjectGroup, identifier, sysRowId, sysTimeStamp))
                {
                    insertSubjectGroups.Add(dmsSubjectGroup);
                }
            }

            if (insertSubjectGroups.Count > 0)
            {
                foreach (var iSubjectGroup in insertSubjectGroups)
                {
                    iSubjectGroup.SysModifyUser = "transfer";
                    SubjectGroupPersistenceService.InsertSubjectGroup(iSubjectGroup);
                }
            }

            // insert: cost centres
            IList<ICostCentre> insertCostCentres = new List<ICostCentre>();
            // Same two-step collect and insert, applied to cost centres.
            foreach (var dmsCostCentre in dmsCompany.CostCentres)
            {
                var identifier = dmsCostCentre.Identifier;
                var sysRowId = dmsCostCentre.SysRowId;
                var sysTimeStamp = dmsCostCentre.SysTimeStamp;
                if (IsNewDto(dmsCostCentre, identifier, sysRowId, sysTimeStamp))
                {
                    insertCostCentres.Add(dmsCostCentre);
                }
            }

            if (insertCostCentres.Count > 0)
            {
                foreach (var iCostCentre in insertCostCentres)
                {
                    iCostCentre.SysModifyUser = "transfer";
                    CostCentrePersistenceService.InsertCostCentre(iCostCentre);
                }
            }
        }

        /// <summary>
        /// Returns true and marks the result as canceled only when a dialog exists and its token
        /// has been signalled; without a dialog a transfer can never be canceled.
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
        /// A null dialog is ignored, so a transfer can run without any UI.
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
        /// Refreshes the copied company data on clients, orders and case files related to this one
        /// company, in that order; used after a single transfer.
        /// </summary>
        private void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            using (
               DmsRecorder.RecordScope(
                   Reasons.Core,
                   OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                       RefreshRedundantRelationCompanyAndStructures,
                   null,
                   Namespace.TraceCategory,
                   this))
            {
                ClientPersistenceService.RefreshRedundantRelationCompanyAndStructures(company);
                OrderPersistenceService.RefreshRedundantRelationCompanyAndStructures(company);
                CaseFilePersistenceService.RefreshRedundantRelationCompanyAndStructures(company);
            }
        }

        /// <summary>
        /// Bulk counterpart without a company argument, run once after a multiple transfer instead
        /// of once per company.
        /// </summary>
        private void RefreshRedundantRelationCompaniesAndStructures()
        {
            using (
                DmsRecorder.RecordScope(
                    Reasons.Core,
                    OpCodes.CompanyAndStructureMasterDataTransferManagerModule.
                        RefreshRedundantRelationCompaniesAndStructures,
                    null,
                    Namespace.TraceCategory,
                    this))
            {
                ClientPersistenceService.RefreshRedundantRelationCompaniesAndStructures();
                OrderPersistenceService.RefreshRedundantRelationCompaniesAndStructures();
                CaseFilePersistenceService.RefreshRedundantRelationCompaniesAndStructures();
            }
        }

        #region merge transfer data

        /// <summary>
        /// Copies GUID, number and name from the source company, forces MainIndicator to "0" and
        /// stamps the transfer user, then merges branches, subject groups and cost centres in that
        /// order. Guard throws when either argument is null.
        /// </summary>
        private void SetRelevantData(ICompany target, ICompany source)
        {
            using (DmsRecorder.RecordScope(
                   Reasons.All,
                        OpCodes.CompanyAndStructureMasterDataTransferManagerModule.SetRelevantData,
                        null,
                        Namespace.TraceCategory,
                        this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");
                target.SysModifyUser = "transfer";
                target.Guid = source.Guid;
                target.Number = source.Number;
                target.Name = source.Name;
                target.MainIndicator = "0";
                TranserRelevantBranchData(target, source);
                TranserRelevantSubjectGroupData(target, source);
                TranserRelevantCostCentreData(target, source);
            }
        }
        /// <summary>
        /// Merges source branches into the target by GUID: each match is updated in place, and each
        /// source branch without a match becomes a new DTO tied to the target company. Target
        /// branches absent from the source are kept, and a source with no branches leaves the
        /// target as it was.
        /// </summary>
        private void TranserRelevantBranchData(ICompany target, ICompany source)
        {
            if (source.Branches == null || !source.Branches.Any())
            {
                // source don't has branches, nothing to do...
                return;
            }

            // handle existing branches
            var branches = target.Branches != null ? new List<IBranch>(target.Branches) : new List<IBranch>();
            // The target gets a fresh list copied from its own, so new branches are appended to a
            // list created here, while existing entries stay the same objects.
            target.Branches = branches;
            foreach (var sourceBranch in source.Branches)
            {
                bool createNewBranch = true;
                // There is no break, so if several target branches share a GUID, all of them are
                // updated. A branch appended for an earlier source item is in this list too;
                // source GUIDs A, A therefore give one new branch, updated twice.
                foreach (var targetBranch in branches)
                {
                    if (targetBranch.Guid.GuidEquals(sourceBranch.Guid))
                    {
                        TranserRelevantBranchData(targetBranch, sourceBranch);
                        createNewBranch = false;
                    }
                }

                if (createNewBranch)
                {
                    // new branch creation
                    var dmsBranch = DmsServiceProvider.GetDto<IBranch>();
                    TranserRelevantBranchData(dmsBranch, sourceBranch);
                    // The new branch points at the target company, so InsertRelatedChilds finds it
                    // in that company's branches.
                    dmsBranch.Company = target;
                    branches.Add(dmsBranch);
                }
            }
        }

        /// <summary>
        /// Same merge as for branches, applied to cost centres: match by GUID, update in place,
        /// append new DTOs tied to the target company, keep unmatched target entries.
        /// </summary>
        private void TranserRelevantCostCentreData(ICompany target, ICompany source)
        {
            if (source.CostCentres == null || !source.CostCentres.Any())
            {
                // source don't has cost centres, nothing to do...
                return;
            }

            // handle existing cost centres
            var costCentreList = target.CostCentres != null ? new List<ICostCentre>(target.CostCentres) : new List<ICostCentre>();
            target.CostCentres = costCentreList;
            foreach (var sourceCostCentre in source.CostCentres)
            {
                bool createNewCostCentre = true;
                foreach (var targetCostCentre in costCentreList)
                {
                    if (targetCostCentre.Guid.GuidEquals(sourceCostCentre.Guid))
                    {
                        TranserRelevantCostCentreData(targetCostCentre, sourceCostCentre);
                        createNewCostCentre = false;
                    }
                }

                if (createNewCostCentre)
                {
                    // new cost centre creation
                    var dmsCostCentre = DmsServiceProvider.GetDto<ICostCentre>();
                    TranserRelevantCostCentreData(dmsCostCentre, sourceCostCentre);
                    dmsCostCentre.Company = target;
                    costCentreList.Add(dmsCostCentre);
                }
            }
        }

        /// <summary>
        /// Same merge as for branches, applied to subject groups, with the same handling of
        /// duplicate GUIDs and unmatched target entries.
        /// </summary>
        private void TranserRelevantSubjectGroupData(ICompany target, ICompany source)
        {
            if (source.SubjectGroups == null || !source.SubjectGroups.Any())
            {
                // source don't has subject groups, nothing to do...
                return;
            }

            // handle existing subject groups
            var subjectGroupList = target.SubjectGroups != null ? new List<ISubjectGroup>(target.SubjectGroups) : new List<ISubjectGroup>();
            target.SubjectGroups = subjectGroupList;
            foreach (var sourceSubjectGroup in source.SubjectGroups)
            {
                bool createNewSubjectGroup = true;
                foreach (var targetSubjectGroup in subjectGroupList)
                {
                    if (targetSubjectGroup.Guid.GuidEquals(sourceSubjectGroup.Guid))
                    {
                        TranserRelevantSubjectGroupData(targetSubjectGroup, sourceSubjectGroup);
                        createNewSubjectGroup = false;
                    }
                }

                if (createNewSubjectGroup)
                {
                    // new subject group creation
                    var dmsSubjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>();
                    TranserRelevantSubjectGroupData(dmsSubjectGroup, sourceSubjectGroup);
                    dmsSubjectGroup.Company = target;
                    subjectGroupList.Add(dmsSubjectGroup);
                }
            }
        }

        /// <summary>
        /// Copies the source branch's company GUID, number and name onto the object that the target
        /// branch's Company refers to.
        /// </summary>
        private void TranserRelevantCompanyData(IBranch target, IBranch source)
        {
            target.Company.Guid = source.Company.Guid;
            target.Company.Number = source.Company.Number;
            target.Company.Name = source.Company.Name;
        }

        /// <summary>
        /// Same company copy for subject groups.
        /// </summary>
        private void TranserRelevantCompanyData(ISubjectGroup target, ISubjectGroup source)
        {
            target.Company.Guid = source.Company.Guid;
            target.Company.Number = source.Company.Number;
            target.Company.Name = source.Company.Name;
        }

        /// <summary>
        /// Same company copy for cost centres.
        /// </summary>
        private void TranserRelevantCompanyData(ICostCentre target, ICostCentre source)
        {
            target.Company.Guid = source.Company.Guid;
            target.Company.Number = source.Company.Number;
            target.Company.Name = source.Company.Name;
        }

        /// <summary>
        /// Copies GUID, number and name, stamps the transfer user and sets SysIndexState to 0 on
        /// every merged branch, whether matched or new, then carries the company identity across.
        /// </summary>
        private void TranserRelevantBranchData(IBranch target, IBranch source)
        {
            target.SysModifyUser = "transfer";
            target.SysIndexState = 0;
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            TranserRelevantCompanyData(target, source);
        }

        /// <summary>
        /// Same field copy and stamping for subject groups.
        /// </summary>
        private void TranserRelevantSubjectGroupData(ISubjectGroup target, ISubjectGroup source)
        {
            target.SysModifyUser = "transfer";
            target.SysIndexState = 0;
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            TranserRelevantCompanyData(target, source);
        }

        /// <summary>
        /// Same field copy and stamping for cost centres.
        /// </summary>
        private void TranserRelevantCostCentreData(ICostCentre target, ICostCentre source)
        {
            target.SysModifyUser = "transfer";
            target.SysIndexState = 0;
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            TranserRelevantCompanyData(target, source);
        }
        #endregion
    }
}
