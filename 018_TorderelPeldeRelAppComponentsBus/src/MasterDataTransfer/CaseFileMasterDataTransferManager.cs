/*
 * Copies case files, with their case file references, from the lawyer data provider into the DMS.
 * When asked, it also copies the clients and orders those case files point to.
 * ExecuteMasterDataTransfer takes one of two paths. One handles a single case file found by
 * register number or GUID. The other handles the bulk modes (all, changed since the stored sync
 * date, active only, or a GUID list); the first three read the provider in packages through
 * TransferCaseFiles. Each package first has its referenced clients and orders pushed through the
 * cache manager. Every case file then gets its references resolved and is compared and updated or
 * inserted, or collected into XML batches. Counts, headers and warnings go to the protocol
 * manager, and services are resolved lazily from the work item and cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.Core;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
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
    /// Between calls the instance keeps only lazily cached services, the default client and order,
    /// the clerk format type and the two comparers. Every transfer run builds its own
    /// TransferResult objects, so results never carry over from one call to the next.
    /// </summary>
    [Service(typeof(ICaseFileMasterDataTransferManager))]
    public sealed class CaseFileMasterDataTransferManager : ICaseFileMasterDataTransferManager
    {


        /// <summary>
        /// Only stores the work item. Every service used below is fetched from it the first time a
        /// transfer step reads the matching property, so constructing the manager performs no
        /// service lookups.
        /// </summary>
        public CaseFileMasterDataTransferManager(
            [ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }




        /// <summary>
        /// Created on first use and reused. SaveCaseFileToDms passes it to EqualsTo to decide
        /// whether an existing DMS case file differs from the provider's copy and needs an update.
        /// </summary>
        private CaseFileEqualityComparer CaseFileEqualityComparer
        {
            get
            {
                return _caseFileEqualityComparer ??
                       (_caseFileEqualityComparer = new CaseFileEqualityComparer());
            }
        }


        /// <summary>
        /// Created on first use and reused. SaveCaseFileReferenceToDms uses it to skip the update
        /// when the stored case file reference already matches the provider's.
        /// </summary>
        private CaseFileReferenceEqualityComparer CaseFileReferenceEqualityComparer
        {
            get
            {
                return _caseFileReferenceEqualityComparer ??
                       (_caseFileReferenceEqualityComparer = new CaseFileReferenceEqualityComparer());
            }
        }

        /// <summary>
        /// All service accessors below follow the same pattern. The first read asks the work item's
        /// service collection and stores the result in the backing field, and later reads return
        /// that field.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get
            {
                return _resourceDataManager ??
                       (_resourceDataManager = _workItem.Services.Get<IResourceDataManager>(true));
            }
        }

        private IConfigurationService ConfigurationService
        {
            get
            {
                return _configurationService ??
                       (_configurationService = _workItem.Services.Get<IConfigurationService>(true));
            }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get
            {
                return _clientPersistenceService ??
                       (_clientPersistenceService = _workItem.Services.Get<IClientPersistenceService>(true));
            }
        }

        /// <summary>
        /// Read in changed-since-last-transfer mode to get CaseFileSyncDate. SetCaseFileSyncDate
        /// writes that date back after a package run when the counts and result code allow it.
        /// </summary>
        private ISysTorderelPersistenceService SysTorderelPersistenceService
        {
            get
            {
                return _sysTorderelPersistenceService ??
                       (_sysTorderelPersistenceService = _workItem.Services.Get<ISysTorderelPersistenceService>(true));
            }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get
            {
                return _caseFilePersistenceService ??
                       (_caseFilePersistenceService = _workItem.Services.Get<ICaseFilePersistenceService>(true));
            }
        }

        private ICaseFileReferencePersistenceService CaseFileReferencePersistenceService
        {
            get
            {
                return _caseFileReferencePersistenceService ??
                       (_caseFileReferencePersistenceService =
                           _workItem.Services.Get<ICaseFileReferencePersistenceService>(true));
            }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get
            {
                return _orderPersistenceService ??
                       (_orderPersistenceService = _workItem.Services.Get<IOrderPersistenceService>(true));
            }
        }

        /// <summary>
        /// Holds the tunable settings read by this class: the XML mode flag, both package sizes,
        /// and the TransAllCaseFilesOk timestamp written after a successful full transfer.
        /// </summary>
        private IPropertyPersistenceService PropertyPersistenceService
        {
            get
            {
                return _propertyPersistenceService ??
                       (_propertyPersistenceService = _workItem.Services.Get<IPropertyPersistenceService>(true));
            }
        }

        /// <summary>
        /// The only source of case files. It serves single lookups by register number or GUID,
        /// GUID-list reads, and package readers for the all, changed and active modes.
        /// </summary>
        private ILawyerDataProvider LawyerDataProvider
        {
            get
            {
                return _lawyerDataProvider ??
                       (_lawyerDataProvider = _workItem.Services.Get<ILawyerDataProvider>(true));
            }
        }

        /// <summary>
        /// Receives every protocol entry written here: section headers, single and package counts,
        /// per-file warnings, and errors recorded on a TransferResult.
        /// </summary>
        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get
            {
                return _protocolMasterDataTransferManager ??
                       (_protocolMasterDataTransferManager =
                           _workItem.Services.Get<IProtocolMasterDataTransferManager>(true));
            }
        }

        /// <summary>
        /// Central lookup for referenced data. It loads the clerks, bulk-transfers the clients and
        /// orders of a package, and resolves company, branch, client, order, unit and clerk for
        /// each case file.
        /// </summary>
        private IMasterDataTransferCacheManager MasterDataTransferCacheManager
        {
            get
            {
                return _masterDataTransferCacheManager ??
                       (_masterDataTransferCacheManager =
                           _workItem.Services.Get<IMasterDataTransferCacheManager>(true));
            }
        }



        #region Methods

        /// <summary>
        /// Entry point. It always returns a TransferResult and never lets a business exception
        /// escape. Failures show up as errors on the returned result, and only exceptions
        /// classified as system exceptions are rethrown to the caller.
        /// </summary>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory,
                this))
            {
                // Both arguments are required. The wait dialog may be null; every helper treats a
                // null dialog as no progress display and no cancellation.
                Guard.ArgumentNotNull(dataTransferOptions, nameof(dataTransferOptions));
                Guard.ArgumentNotNull(dataTransferResult, nameof(dataTransferResult));

                // This single result object is handed down to the single and bulk paths and is
                // also the one the catch blocks record errors on. The caller therefore always
                // receives the same object.
                var transferResult = new TransferResult();
                try
                {
                    // With the case file option switched off, the empty result is returned before
                    // FilterCaseFiles is checked, so a null filter is accepted in that case.
                    if (!dataTransferOptions.CaseFiles)
                    {
                        return transferResult;
                    }

                    Guard.ArgumentNotNull(dataTransferOptions.FilterCaseFiles, "DataTransferOptions.FilterCaseFiles");
                    // SpecificCaseFile routes to the single-file path. All other filter
                    // combinations, including a GUID list, go through TransferMultipleCaseFile.
                    if (dataTransferOptions.FilterCaseFiles.SpecificCaseFile)
                    {
                        // A single-file request that gives neither a GUID nor a register number
                        // has nothing to look up. It returns the untouched result without writing
                        // any protocol header.
                        if (dataTransferOptions.FilterCaseFiles.SearchGuid == Guid.Empty &&
                            string.IsNullOrEmpty(dataTransferOptions.FilterCaseFiles.SearchRegisterNr))
                        {
                            return transferResult;
                        }

                        return TransferSingleCaseFile(waitingDialog, dataTransferOptions, transferResult, dataTransferResult);
                    }

                    return TransferMultipleCaseFile(waitingDialog, dataTransferOptions, transferResult, dataTransferResult);
                }
                catch (DmsAppComponentsBusinessException e)
                {
                    // A business exception from any step, such as an unreadable package-size or
                    // XML setting, ends the whole transfer here. It is recorded as an error on the
                    // result instead of being thrown.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(
                        OpCodes.CaseFileMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory,
                        transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error");
                }
                catch (Exception e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(
                        OpCodes.CaseFileMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory,
                        transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error");
                    // Other exceptions are recorded the same way first. Only those that
                    // IsSystemException classifies are rethrown; the rest are swallowed, and the
                    // partly filled result is returned below.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Runs the bulk filters in order: all, changed, active, then GUID list. Each filter's own
        /// result is added into the shared result, and the relations between orders and case files
        /// are refreshed once at the end.
        /// </summary>
        private TransferResult TransferMultipleCaseFile(IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions, TransferResult transferResult, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferMultipleCaseFile, null, Namespace.TraceCategory, this))
            {
                try
                {
                    // Clerks are loaded in one go for the package-based modes, before
                    // SetActualReferencedDataAndDefaults looks them up per case file. The
                    // GUID-list mode does not trigger this load.
                    if (dataTransferOptions.FilterCaseFiles.NoFilter ||
                        dataTransferOptions.FilterCaseFiles.ChangesSinceLastTransfer ||
                        dataTransferOptions.FilterCaseFiles.OnlyActiveCaseFiles)
                    {
                        MasterDataTransferCacheManager.InitAllClerksFromDataProvider(GetFormatTypeResponsibleEmployeeOrPartner());
                    }

                    // NoFilter returns right after the full transfer, so any active or GUID-list
                    // flags set alongside it are ignored.
                    if (dataTransferOptions.FilterCaseFiles.NoFilter)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject(
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_All");
                        var transferResultAll = TransferAllCaseFiles(waitingDialog, dataTransferOptions,dataTransferResult);
                        transferResult.AddResult(transferResultAll);
                        return transferResult;
                    }

                    // Without a stored sync date there is no point to compare against, so the
                    // whole provider is transferred instead and a note is written to the protocol.
                    // If both ChangesSinceLastTransfer and OnlyActiveCaseFiles are set, the
                    // changed run happens first and the active run follows into the same result.
                    if (dataTransferOptions.FilterCaseFiles.ChangesSinceLastTransfer)
                    {
                        var caseFileSyncDate = SysTorderelPersistenceService.GetSysTorderel().CaseFileSyncDate;
                        if (caseFileSyncDate != null)
                        {
                            ProtocolMasterDataTransferManager.HeaderObject(
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Changed");
                            var transferResultAllChanged =
                                TransferChangedCaseFiles(waitingDialog, caseFileSyncDate.Value, dataTransferOptions, dataTransferResult);
                            transferResult.AddResult(transferResultAllChanged);
                        }
                        else
                        {
                            ProtocolMasterDataTransferManager.HeaderObject(
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_All");
                            ProtocolMasterDataTransferManager.WriteLine(
                                OpCodes.CaseFileMasterDataTransferManagerModule.TransferMultipleCaseFile,
                                Namespace.TraceCategory,
                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_NoLastDateFound");
                            var transferResultAll = TransferAllCaseFiles(waitingDialog, dataTransferOptions,
                                dataTransferResult);
                            transferResult.AddResult(transferResultAll);
                        }
                    }

                    // Checked between filters so that later filters are skipped once the
                    // accumulated result reports that work may not continue. A cancelled run, for
                    // example, carries AbortedByUser from CheckWaitingCanceled.
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    if (dataTransferOptions.FilterCaseFiles.OnlyActiveCaseFiles)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject(
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Active");
                        var transferResultActive =
                            TransferAllCaseFileFilterActiveCaseFile(waitingDialog, dataTransferOptions, dataTransferResult);
                        transferResult.AddResult(transferResultActive);
                    }

                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    // The GUID-list filter runs only when its flag is set and the list holds at
                    // least one GUID. A null or empty list leaves no trace in the protocol.
                    if (dataTransferOptions.FilterCaseFiles.SpecificCaseFileList &&
                        (dataTransferOptions.FilterCaseFiles.SearchGuidList != null &&
                         dataTransferOptions.FilterCaseFiles.SearchGuidList.Any()))
                    {
                        ProtocolMasterDataTransferManager.HeaderObject(
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Specific_Multi");
                        var transferResultSpecifics =
                            TransferSpecificCaseFiles(waitingDialog, dataTransferOptions, dataTransferResult);
                        transferResult.AddResult(transferResultSpecifics);
                    }
                }
                finally
                {
                    // Runs in finally, so relations are refreshed even when an exception is
                    // propagating. It runs only when at least one case file was counted as
                    // successful, which avoids a full refresh after an empty or failed run.
                    if (transferResult.CountSuccessful > 0)
                    {
                        RefreshRelationToCaseFiles();
                    }
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Looks up one case file, saves it with its reference, and refreshes only that file's
        /// order relations. The outcome goes to the protocol as one success or failure counted on
        /// the caller's result.
        /// </summary>
        private TransferResult TransferSingleCaseFile(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions,
            TransferResult transferResult, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, null, Namespace.TraceCategory, this))
            {
                ProtocolMasterDataTransferManager.HeaderObject(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Specific_Single");
                var internalTransferResult = new TransferResult();

                ICaseFile caseFileFromDataProvider = null;

                var readMessage = ResourceDataManager.Get<string>(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_SingleTransfer_Progress",
                    "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, readMessage);

                // Callers reach this method only with SpecificCaseFile set, so the else branch
                // merely records an error and leaves the case file null. That leads to the
                // not-found handling below.
                if (dataTransferOptions.FilterCaseFiles.SpecificCaseFile)
                {
                    // A register number takes precedence over the GUID. If both are filled, the
                    // GUID is ignored here and also by GetBez(FilterCaseFiles), so the protocol
                    // label names what was actually searched for.
                    if (!string.IsNullOrWhiteSpace(dataTransferOptions.FilterCaseFiles.SearchRegisterNr))
                    {
                        caseFileFromDataProvider = LawyerDataProvider
                            .GetCaseFileFilterSpecificCaseFileByRegisterNr(dataTransferOptions.FilterCaseFiles
                                .SearchRegisterNr);
                    }
                    else
                    {
                        if (dataTransferOptions.FilterCaseFiles.SearchGuid != Guid.Empty)
                        {
                            caseFileFromDataProvider = LawyerDataProvider.GetCaseFileFilterSpecificCaseFileByGuid(
                                (dataTransferOptions.FilterCaseFiles.SearchGuid).ToString());
                        }
                    }
                }
                else
                {
                    DmsRecorder.RecordError(Reasons.Performance,
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory,
                        "Invalid Filter for caseFile set!");
                }

                // Not found is counted as one failed single transfer. The protocol label is built
                // from the filter because there is no case file to describe.
                if (caseFileFromDataProvider == null)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory,
                        transferResult, false, GetBez(dataTransferOptions.FilterCaseFiles));
                    return transferResult;
                }

                // Stays false unless save and relation refresh both complete. The finally block
                // uses it to report success or failure exactly once, whether the catch handled the
                // exception or rethrew it.
                var transferOk = false;
                try
                {
                    var writeMessage = ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_SingleTransfer_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, writeMessage);
                    SaveCaseFileAndCaseFileReferenceToDms(caseFileFromDataProvider,
                        dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);

                    // Refreshes the relations for just this case file instead of the bulk
                    // RefreshRelationToCaseFiles, because the single path never passes through
                    // TransferMultipleCaseFile's finally block.
                    RefreshRelationToCaseFile(caseFileFromDataProvider);

                    transferOk = true;
                }
                catch (Exception exc)
                {
                    // DMS exceptions become a warning naming the case file and the method returns
                    // normally. Any other exception is rethrown after the finally block has
                    // already logged the failure.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                            OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory,
                            transferResult, exc, caseFileFromDataProvider.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferSingleCaseFile, Namespace.TraceCategory,
                        transferResult, transferOk, caseFileFromDataProvider.GetBez(ResourceDataManager));
                }

                transferResult.AddResult(internalTransferResult);
                return transferResult;
            }
        }

        /// <summary>
        /// Turns case files into the XML text that SaveCaseFilePackageAsXml hands to the
        /// persistence service. Each case file is wrapped in a CaseFileXml and the list is
        /// serialized as a List of CaseFileXml.
        /// </summary>
        public string CaseFileListToXml(IEnumerable<ICaseFile> caseFileList)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.CaseFileListToXml, null, Namespace.TraceCategory, this))
            {
                IList<CaseFileXml> caseFileXmlList = new List<CaseFileXml>();

                // A null input is treated as an empty list, so the serializer still produces the
                // element for an empty list instead of failing.
                if (caseFileList == null)
                {
                    caseFileList = new List<ICaseFile>(0);
                }

                foreach (var caseFile in caseFileList)
                {
                    var caseFileXml = new CaseFileXml(caseFile);
                    caseFileXmlList.Add(caseFileXml);
                }

                string xmlResult;
                try
                {
                    using (var sw = new StringWriter(CultureInfo.InvariantCulture))
                    {
                        // The output has no XML declaration. Character checking is turned off, so
                        // the writer does not reject characters that are invalid in XML and they
                        // reach the output as they are.
                        var xmlWriterSettings = new XmlWriterSettings()
                        {
                            OmitXmlDeclaration = true,
                            CheckCharacters = false,
                        };
                        // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                        // adding its usual xsi and xsd namespace declarations to the root element.
                        var ns = new XmlSerializerNamespaces();
                        ns.Add("", "");
                        var serializer = new XmlSerializer(typeof(List<CaseFileXml>));
                        var writer = XmlWriter.Create(sw, xmlWriterSettings);
                        serializer.Serialize(writer, caseFileXmlList, ns);
                        xmlResult = sw.ToString();
                    }
                }
                catch (Exception exc)
                {
                    // Serialization errors are logged. System exceptions are rethrown and all
                    // others are wrapped in a business exception, which the XML save step catches
                    // as a DMS exception and records as an error for the batch.
                    DmsRecorder.RecordError(Reasons.ModulError,
                        OpCodes.CaseFileMasterDataTransferManagerModule.CaseFileListToXml, Namespace.TraceCategory, exc);
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException(
                        "Error while generate xml for caseFiles.", exc);
                }
                return xmlResult;
            }
        }

        /// <summary>
        /// Returns true once the dialog's token is cancelled and, as a side effect, sets the result
        /// to AbortedByUser. That result code later keeps SetCaseFileSyncDate from moving the sync
        /// date. A null dialog never reports cancellation.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if (waitingDialog != null && waitingDialog.CancellationToken.IsCancellationRequested)
            {
                transferResult.ResultCode = ResultCode.Canceled;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Null-tolerant so that every transfer method can run without a progress dialog.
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
        /// Refreshes one case file: first the order relations pointing at it, then the case file's
        /// redundant order relation through the case file persistence service.
        /// </summary>
        private void RefreshRelationToCaseFile(ICaseFile caseFile)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.RefreshRelationToCaseFile,
                null, Namespace.TraceCategory, this))
            {
                OrderPersistenceService.RefreshRelationToCaseFile(caseFile);
                CaseFilePersistenceService.RefreshRedundantRelationOrderForCaseFile(caseFile);
            }
        }

        /// <summary>
        /// Bulk counterpart used after package and GUID-list runs. It asks the order persistence
        /// service to refresh all order-to-case-file relations in one call.
        /// </summary>
        private void RefreshRelationToCaseFiles()
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.RefreshRelationToCaseFiles,
                null, Namespace.TraceCategory, this))
            {
                OrderPersistenceService.RefreshRelationToCaseFiles();
            }
        }

        /// <summary>
        /// Full transfer. It reads every provider case file in packages and, only when the combined
        /// result is Successful, stamps TransAllCaseFilesOk with the current time.
        /// </summary>
        private TransferResult TransferAllCaseFiles(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferAllCaseFiles, null, Namespace.TraceCategory, this))
            {
                var transferResultTransferAll = new TransferResult();

                // The read package size comes from the CaseFilePackSize setting and controls how
                // many case files the reader returns per package.
                var packSize = GetAverageCaseFilePackageSize();

                var listProgressText = ResourceDataManager.Get<string>(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_All_Progress",
                    "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, listProgressText);

                // With no dialog a default CancellationToken is passed, which can never be
                // cancelled. The reader is disposed when the block ends, even if TransferCaseFiles
                // throws.
                using (var caseFilePackagedDataReader =
                    LawyerDataProvider.GetCaseFilesAllAsPackages(packSize, waitingDialog?.CancellationToken ?? new CancellationToken()))
                {
                    var writeCaseFileText = ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_All_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    var transferResult = TransferCaseFiles(waitingDialog, listProgressText, writeCaseFileText,
                        caseFilePackagedDataReader, dataTransferOptions, dataTransferResult);
                    transferResultTransferAll.AddResult(transferResult);
                }

                // Only the full mode sets this property. The active and changed modes below have
                // the same shape but skip this step.
                SetPropertyTransAllCaseFilesOk(transferResultTransferAll);
                return transferResultTransferAll;
            }
        }

        /// <summary>
        /// Same flow as the full transfer, but the reader only returns active case files. Its
        /// result still moves the sync date through TransferCaseFiles when the counts match.
        /// </summary>
        private TransferResult TransferAllCaseFileFilterActiveCaseFile(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferAllCaseFileFilterActiveCaseFile, null, Namespace.TraceCategory, this))
            {
                var transferResultTransferActive = new TransferResult();

                var packSize = GetAverageCaseFilePackageSize();

                var listProgressText = ResourceDataManager.Get<string>(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Active_Progress",
                    "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, listProgressText);

                using (var caseFilePackagedDataReader =
                    LawyerDataProvider.GetCaseFilesFilterActiveCaseFilesAsPackages(packSize, waitingDialog?.CancellationToken ?? new CancellationToken()))
                {
                    var writeCaseFileText = ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_FilterActiveCaseFile_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    var transferResult = TransferCaseFiles(waitingDialog, listProgressText, writeCaseFileText,
                        caseFilePackagedDataReader, dataTransferOptions, dataTransferResult);
                    transferResultTransferActive.AddResult(transferResult);
                }

                return transferResultTransferActive;
            }
        }

        /// <summary>
        /// Reads only case files that the provider's changed filter selects for the given sync
        /// date, then lets TransferCaseFiles store this run's start time as the new sync date.
        /// </summary>
        private TransferResult TransferChangedCaseFiles(IWaitDialog waitingDialog,
            DateTime caseFileSyncDate, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferChangedCaseFiles,
                null, Namespace.TraceCategory, this))
            {
                var transferResultTransferAllChanged = new TransferResult();

                var packSize = GetAverageCaseFilePackageSize();

                var listProgressText = ResourceDataManager.Get<string>(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Changed_Progress",
                    "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, listProgressText);
                using (var caseFilePackagedDataReader =
                    LawyerDataProvider.GetCaseFilesFilterChangedCaseFilesAsPackages(caseFileSyncDate, packSize, waitingDialog?.CancellationToken ?? new CancellationToken()))
                {
                    var writeCaseFileText = ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_AllChanged_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    var transferResult = TransferCaseFiles(waitingDialog, listProgressText, writeCaseFileText,
                        caseFilePackagedDataReader, dataTransferOptions, dataTransferResult);
                    transferResultTransferAllChanged.AddResult(transferResult);
                }

                return transferResultTransferAllChanged;
            }
        }

        /// <summary>
        /// Transfers case files for an explicit GUID list in one read, without packages, XML mode
        /// or a sync date update. It reports GUIDs the provider did not return as read warnings.
        /// </summary>
        private TransferResult TransferSpecificCaseFiles(IWaitDialog waitingDialog,
            DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles,
                null, Namespace.TraceCategory, this))
            {
                // Starts as Successful. Warnings and cancellation recorded on it later can change
                // the result code that the caller combines into its own result.
                var transferResultTransferSpecifics =
                    new TransferResult(ResultCode.Success);

                // A null or empty GUID list is still written to the protocol as 0 of 0 case files,
                // so the section shows an explicit empty count.
                var searchGuids = dataTransferOptions.FilterCaseFiles.SearchGuidList;
                if (searchGuids == null)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles,
                        Namespace.TraceCategory, transferResultTransferSpecifics, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");
                    return transferResultTransferSpecifics;
                }

                // Materialized once so that the emptiness check, the provider query and the
                // missing-GUID comparison all see the same sequence.
                var enumerable = searchGuids as Guid[] ?? searchGuids.ToArray();
                if (!new List<Guid>(enumerable).Any())
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles,
                        Namespace.TraceCategory, transferResultTransferSpecifics, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");
                    return transferResultTransferSpecifics;
                }

                var listProgressText = ResourceDataManager.Get<string>(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_SpecificGuids_Progress",
                    "Torderel.PeldeRel.AppComponents.Resources");
                SetWaitingSubText(waitingDialog, listProgressText);
                // The provider returns only GUIDs it knows, so countTotal can be smaller than the
                // request. For example, asking for 5 GUIDs and getting 4 back gives one read
                // warning and a total of 4.
                var caseFiles = LawyerDataProvider.GetCaseFilesHavingGuids(enumerable,
                    waitingDialog?.CancellationToken ?? new CancellationToken());
                var caseFilesList = caseFiles as ICaseFile[] ?? caseFiles.ToArray();

                CreateProtokollForNotExistingGuids(transferResultTransferSpecifics, enumerable, caseFilesList);
                var countSuccessful = 0;
                var countSuccessfulSucceededOrOnlyRead = 0;
                var countTotal = caseFilesList.Count();

                // Clients and orders of the whole list are transferred before any case file is
                // saved, so the per-file cache lookups in SetActualReferencedDataAndDefaults can
                // find them.
                TranserReferencedDataFromPackage(waitingDialog, caseFilesList, dataTransferOptions, dataTransferResult);
                var writeSpecificGuidsText = ResourceDataManager.Get<string>(
                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_SpecificGuids_Progress",
                    "Torderel.PeldeRel.AppComponents.Resources");
                foreach (var caseFile in caseFilesList)
                {
                    try
                    {
                        // Cancellation stops the loop before the next case file. Files already
                        // saved remain saved and are counted below.
                        if (CheckWaitingCanceled(waitingDialog, transferResultTransferSpecifics))
                        {
                            break;
                        }
                        
                        // The progress counter goes up before the save and countSuccessful only
                        // after it. With 4 files and one failing save, the dialog reaches 4 of 4
                        // while the protocol reports 3 of 4.
                        countSuccessfulSucceededOrOnlyRead++;
                        SetWaitingSubText(waitingDialog,
                            $" {writeSpecificGuidsText} {countSuccessfulSucceededOrOnlyRead} von {countTotal}");

                        SaveCaseFileAndCaseFileReferenceToDms(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        countSuccessful++;
                    }
                    catch (Exception exc)
                    {
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                        {
                            ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                                OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles,
                                Namespace.TraceCategory,
                                transferResultTransferSpecifics, exc, caseFile.GetBez(ResourceDataManager));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
                    OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles,
                    Namespace.TraceCategory, transferResultTransferSpecifics, countSuccessful, countTotal, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");

                return transferResultTransferSpecifics;
            }
        }

        /// <summary>
        /// Compares the requested GUIDs with the GUIDs of the case files actually returned. It
        /// writes one read warning for each requested GUID with no match.
        /// </summary>
        private void CreateProtokollForNotExistingGuids(TransferResult transferResult, IEnumerable<Guid> searchGuids,
            IEnumerable<ICaseFile> caseFileList)
        {
            if (caseFileList == null)
            {
                return;
            }

            var enumerable = searchGuids as Guid[] ?? searchGuids.ToArray();
            if (searchGuids == null || !enumerable.Any())
            {
                return;
            }

            // Each returned case file's Guid string is parsed with new Guid, which throws on a
            // malformed string. Empty GUIDs are left out of the comparison list.
            IList<Guid> guidList = new List<Guid>();
            foreach (var caseFile in caseFileList)
            {
                var guid = new Guid(caseFile.Guid);
                if (guid != Guid.Empty)
                {
                    guidList.Add(guid);
                }
            }

            // Linear search per requested GUID. For requested A, B, C and returned A, C, only B
            // gets a warning; a GUID requested twice and missing gets two warnings.
            foreach (var guid in enumerable)
            {
                var found = false;
                foreach (var localGuid in guidList)
                {
                    if (localGuid.Equals(guid))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObjectRead(
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferSpecificCaseFiles, Namespace.TraceCategory,
                        transferResult, null, this.GetBez(guid));
                }
            }
        }

        /// <summary>
        /// Fills the single-case-file label template with the GUID, so the protocol names a file
        /// that could not be read.
        /// </summary>
        private string GetBez(Guid caseFileGuid)
        {
            var typeBez = ResourceDataManager.Get<string>(
                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(typeBez, caseFileGuid);
        }

        /// <summary>
        /// Builds the label for a failed single lookup with the same precedence as the lookup
        /// itself: the register number if present, otherwise the GUID. A null filter gives an empty
        /// label.
        /// </summary>
        private string GetBez(FilterCaseFiles filter)
        {
            if (filter == null)
            {
                return string.Empty;
            }

            var typeBez = ResourceDataManager.Get<string>(
                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile", "Torderel.PeldeRel.AppComponents.Resources");

            string bez;

            if (!string.IsNullOrWhiteSpace(filter.SearchRegisterNr))
            {
                bez = string.Format(typeBez, filter.SearchRegisterNr);
            }
            else
            {
                bez = string.Format(typeBez, filter.SearchGuid);
            }
            return bez;
        }

        /// <summary>
        /// Drains a package reader. For each package it first transfers the referenced clients and
        /// orders, then resolves and saves every case file either one by one or in XML batches. It
        /// finishes by writing the counts and possibly moving the sync date.
        /// </summary>
        private TransferResult TransferCaseFiles(IWaitDialog waitingDialog,
            string waitingSubTextRead, string waitingSubTextWrite,
            ICaseFilePackageReader caseFilePackageDataReader,
            DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, null, Namespace.TraceCategory, this))
            {
                // Starts as Successful. Cancellation or recorded warnings and errors change it,
                // and SetCaseFileSyncDate only moves the date for Successful or
                // SucceededAfterSelections.
                var transferResult
                    = new TransferResult(ResultCode.Success);

                // Taken before the first package is read, so the stored sync date never lies after
                // the moment this read began.
                var dtStartTransferCase = DateTime.Now;

                SetWaitingSubText(waitingDialog, waitingSubTextRead);
                // A null first package becomes an empty list. The loop then still runs once and
                // asks for the next package, and it ends only when GetNextPackage returns null.
                var caseFileFromDataProvider = caseFilePackageDataReader.GetFirstPackage();

                if (caseFileFromDataProvider == null)
                {
                    caseFileFromDataProvider = new List<ICaseFile>(0);
                }

                // XML mode is read once per run. A storage error here throws outside the per-file
                // try blocks and ends the whole run.
                var transferCaseFileAsXml = TransferCaseFileAsXml();
                // Both counts come from the reader. Only countTotal appears in progress and
                // protocol; the pair is compared in SetCaseFileSyncDate to decide whether the sync
                // date may move.
                var countTotal = caseFilePackageDataReader.GetTotalCaseFileCount();
                var countTotalNo = caseFilePackageDataReader.GetTotalCaseFileCountNo();
                var countSuccessful = 0;
                var countSuccessfulSucceededOrOnlyRead = 0;
                // Keeps the per-item progress text, because in XML mode waitingSubTextWrite is
                // replaced below by the batch-write text shown while a batch is saved.
                var writeCaseFileText = waitingSubTextWrite;

                if (transferCaseFileAsXml)
                {
                    // Batch size for XML saves, independent of the read package size. It is also
                    // used as the list capacity, so a negative setting makes the List constructor
                    // throw.
                    var packageSizeXml = PackageSizeXml();
                    waitingSubTextWrite = ResourceDataManager.Get<string>(
                        "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_AsXml_Progress",
                        "Torderel.PeldeRel.AppComponents.Resources");
                    while (caseFileFromDataProvider != null)
                    {
                        var caseFileFromDataProviderList =
                            caseFileFromDataProvider as ICaseFile[] ?? caseFileFromDataProvider.ToArray();
                        // Referenced clients and orders for the whole package are transferred
                        // before the case files are resolved, so the cache already holds them for
                        // the lookups below.
                        TranserReferencedDataFromPackage(waitingDialog, caseFileFromDataProviderList, dataTransferOptions, dataTransferResult);
                        var caseFilesForXml = new List<ICaseFile>(packageSizeXml);
                        var numberOfCaseFilesAddedToXml = 0;

                        foreach (var caseFile in caseFileFromDataProviderList)
                        {
                            try
                            {
                                // Cancellation breaks out of the inner loop only. The buffered
                                // batch is still saved at the remainder check, and the check after
                                // it then ends the package loop.
                                if (CheckWaitingCanceled(waitingDialog, transferResult))
                                {
                                    break;
                                }

                                countSuccessfulSucceededOrOnlyRead++;
                                SetWaitingSubText(waitingDialog,
                                    $" {writeCaseFileText} {countSuccessfulSucceededOrOnlyRead} von {countTotal}");

                                // Resolves company, branch, client, order, unit and clerks in
                                // place. Nothing is written to the DMS until the batch is saved.
                                SetActualReferencedDataAndDefaults(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                                caseFilesForXml.Add(caseFile);
                                numberOfCaseFilesAddedToXml++;
                                // Flushes a full batch. With a batch size of 2 and a package of 5,
                                // saves happen after files 2 and 4, and file 5 goes out in the
                                // remainder save. A size of 0 saves every file alone.
                                if (numberOfCaseFilesAddedToXml >= packageSizeXml)
                                {
                                    countSuccessful =
                                        SaveCaseFilePackageAsXml(waitingDialog, waitingSubTextWrite, caseFilesForXml,
                                            countSuccessful, transferResult);
                                    caseFilesForXml = new List<ICaseFile>(packageSizeXml);
                                    numberOfCaseFilesAddedToXml = 0;
                                }
                            }
                            catch (Exception exc)
                            {
                                // A DMS exception while resolving one file becomes a warning for
                                // that file. Because the file is added to the batch only after
                                // resolving, it is left out of the XML.
                                if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                                {
                                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles,
                                        Namespace.TraceCategory,
                                        transferResult, exc, caseFile.GetBez(ResourceDataManager));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }

                        // Saves the partial last batch of this package so that no resolved case
                        // file is left behind when the next package replaces the buffer.
                        if (caseFilesForXml.Any())
                        {
                            countSuccessful =
                                SaveCaseFilePackageAsXml(waitingDialog, waitingSubTextWrite, caseFilesForXml,
                                    countSuccessful, transferResult);
                        }

                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                        {
                            break;
                        }

                        SetWaitingSubText(waitingDialog, waitingSubTextRead);
                        caseFileFromDataProvider = caseFilePackageDataReader.GetNextPackage();
                    }
                }
                else
                {
                    // Direct mode: each case file is resolved, compared with its DMS copy and
                    // updated or inserted on its own, together with its case file reference.
                    while (caseFileFromDataProvider != null)
                    {
                        var caseFileFromDataProviderList =
                            caseFileFromDataProvider as ICaseFile[] ?? caseFileFromDataProvider.ToArray();
                        TranserReferencedDataFromPackage(waitingDialog, caseFileFromDataProviderList, dataTransferOptions, dataTransferResult);
                        foreach (var caseFile in caseFileFromDataProviderList)
                        {
                            try
                            {
                                if (CheckWaitingCanceled(waitingDialog, transferResult))
                                {
                                    break;
                                }

                                countSuccessfulSucceededOrOnlyRead++;
                                SetWaitingSubText(waitingDialog,
                                    $" {writeCaseFileText} {countSuccessfulSucceededOrOnlyRead} von {countTotal}");

                                SaveCaseFileAndCaseFileReferenceToDms(caseFile, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                                // Counted only after the case file and its reference are both
                                // saved, so a warning-producing file lowers the success count but
                                // not the total.
                                countSuccessful++;
                            }
                            catch (Exception exc)
                            {
                                if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                                {
                                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(
                                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles,
                                        Namespace.TraceCategory,
                                        transferResult, exc, caseFile.GetBez(ResourceDataManager));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }

                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                        {
                            break;
                        }

                        SetWaitingSubText(waitingDialog, waitingSubTextRead);
                        caseFileFromDataProvider = caseFilePackageDataReader.GetNextPackage();
                    }
                }

                // Writes the final count, such as 118 of 120. The total is the reader's figure,
                // not the number of files actually looped over before a cancellation.
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(
                    OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory,
                    transferResult, countSuccessful, countTotal, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile");

                // Called for every package mode, including the active-only mode. A cancelled run
                // leaves the sync date untouched because its result code is AbortedByUser.
                SetCaseFileSyncDate(transferResult, dtStartTransferCase, countTotal, countTotalNo);

                return transferResult;
            }
        }

        /// <summary>
        /// Serializes one batch, saves it through the case file persistence service, and returns
        /// the running success count. The count increases by the batch size only when both steps
        /// succeed.
        /// </summary>
        private int SaveCaseFilePackageAsXml(IWaitDialog waitingDialog, string waitingSubTextWrite,
            IList<ICaseFile> caseFileForXmlList,
            int countSuccessful, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFilePackageAsXml, null, Namespace.TraceCategory, this))
            {
                // Stays empty if serialization itself fails, so the dump then holds no XML.
                // Otherwise it holds the exact text the save rejected.
                var caseFileXml = string.Empty;
                try
                {
                    SetWaitingSubText(waitingDialog, waitingSubTextWrite);
                    caseFileXml = CaseFileListToXml(caseFileForXmlList);
                    CaseFilePersistenceService.SaveCaseFiles(caseFileXml, "transferxml");
                    countSuccessful += caseFileForXmlList.Count;
                }
                catch (Exception exc)
                {
                    // The XML is dumped before the exception is classified, so a failed batch
                    // leaves its content behind for inspection even when the exception is
                    // rethrown.
                    MasterDataTransferHelper.DumpXml("CaseFileXml", caseFileXml, exc);
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                    {
                        // A DMS exception fails the whole batch as one error on the result. None
                        // of its case files are counted, and the run goes on with the next batch.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(
                            OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFiles, Namespace.TraceCategory, transferResult, exc,
                            null, "Schwerer Fehler bei der Übernahme der Akten!");
                    }
                    else
                    {
                        throw;
                    }
                }

                return countSuccessful;
            }
        }

        /// <summary>
        /// Collects the distinct client GUIDs and order year numbers of a package or list and
        /// transfers them in bulk through the cache manager. Nothing happens unless the client or
        /// order option is set with its ReferencingSelectedCaseFile filter.
        /// </summary>
        private void TranserReferencedDataFromPackage(IWaitDialog waitingDialog, IEnumerable<ICaseFile> caseFileList,
            DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TranserReferencedDataFromPackage, null, Namespace.TraceCategory, this))
            {
                if (caseFileList == null)
                {
                    return;
                }

                var transferClients = false;
                var transferOrders = false;

                // Clients are transferred here only when both the client option and its filter for
                // case-file-referenced clients are set. The same rule applies to orders below.
                if (dataTransferOptions.Clients && dataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                {
                    transferClients = true;
                }

                if (dataTransferOptions.Orders && dataTransferOptions.FilterOrders.ReferencingSelectedCaseFile)
                {
                    transferOrders = true;
                }

                if (!transferClients && !transferOrders)
                {
                    return;
                }
              
                IList<Guid> clientGuidList = new List<Guid>();
                IList<string> orderYearNumberList = new List<string>();

                foreach (var caseFile in caseFileList)
                {
                    if (transferClients)
                    {
                        var guidValue = caseFile.Client.Guid;
                        // Blank or unparseable client GUIDs are skipped. Duplicates are removed,
                        // so files with clients A, A and B produce the list A, B.
                        if (!string.IsNullOrWhiteSpace(guidValue) && Guid.TryParse(guidValue, out var guid))
                        {
                            if (!clientGuidList.Contains(guid))
                            {
                                clientGuidList.Add(guid);
                            }
                        }
                    }

                    if (transferOrders)
                    {
                        // Orders are identified by YearNumber. Blank values are skipped and
                        // duplicates removed in the same way as client GUIDs.
                        if (!string.IsNullOrWhiteSpace(caseFile.Order.YearNumber))
                        {
                            var yearNumber = caseFile.Order.YearNumber;
                            if (!string.IsNullOrWhiteSpace(yearNumber))
                            {
                                if (!orderYearNumberList.Contains(yearNumber))
                                {
                                    orderYearNumberList.Add(yearNumber);
                                }
                            }
                        }
                    }
                }

                // Each bulk transfer runs only when at least one key was collected, so a package
                // without client or order references causes no cache-manager call.
                if (clientGuidList.Count > 0)
                {
                    MasterDataTransferCacheManager.TransferClients(
                        waitingDialog, clientGuidList, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                }

                if (orderYearNumberList.Count > 0)
                {
                    MasterDataTransferCacheManager.TransferOrders(
                        waitingDialog, orderYearNumberList, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                }

            }
        }


        /// <summary>
        /// Saves the case file first and then passes the DMS copy it returns to the reference step.
        /// That copy carries the reference fields the DMS now holds.
        /// </summary>
        private void SaveCaseFileAndCaseFileReferenceToDms(ICaseFile caseFile, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileAndCaseFileReferenceToDms,
                null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(caseFile, nameof(caseFile));
                var caseFileActual = SaveCaseFileToDms(caseFile, refreshDataFromDataProvider, dataTransferResult);
                SaveCaseFileReferenceToDms(caseFileActual);
            }
        }

        /// <summary>
        /// Replaces the provider's references with cached DMS data and fills defaults, so the case
        /// file can be compared and saved. It changes the passed case file in place.
        /// </summary>
        private void SetActualReferencedDataAndDefaults(ICaseFile caseFile, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            caseFile.Company = MasterDataTransferCacheManager.GetCompanyByGuid(caseFile.Company.Guid, refreshDataFromDataProvider);
            caseFile.Branch = MasterDataTransferCacheManager.GetBranchByGuid(caseFile.Branch.Guid);

            // A client is looked up only for a non-blank GUID. If the client then still has a
            // blank GUID, whether originally or from the lookup, the default client is set.
            var clientGuid = caseFile.Client.Guid;
            if (!string.IsNullOrWhiteSpace(clientGuid))
            {
                var newClient = MasterDataTransferCacheManager.GetClientByGuid(clientGuid, refreshDataFromDataProvider, dataTransferResult);
                caseFile.Client = newClient;
            }

            if (string.IsNullOrWhiteSpace(caseFile.Client.Guid))
            {
                caseFile.Client = AdvocateDefaultClient;
            }

            // Orders follow the same rule: look up by year number, then fall back to the default
            // order when the resulting order has no year number.
            var orderYearNumber = caseFile.Order.YearNumber;
            if (!string.IsNullOrWhiteSpace(orderYearNumber))
            {
                caseFile.Order =
                    MasterDataTransferCacheManager.GetOrderByYearNumber(orderYearNumber, refreshDataFromDataProvider, dataTransferResult);
            }

            if (string.IsNullOrWhiteSpace(caseFile.Order.YearNumber))
            {
                caseFile.Order = AdvocateDefaultOrder;
            }

            var unitNumber = caseFile.UnitNumber;
            // The unit is kept only if the cached unit's number, formatted as text, equals the
            // stored text exactly. A stored "07" against unit number 7 compares "7" with "07", so
            // both unit fields are cleared.
            var unit = MasterDataTransferCacheManager.GetUnitByNumber(unitNumber, refreshDataFromDataProvider);
            if (unit != null)
            {
                if (string.CompareOrdinal(unit.Number.ToString(), unitNumber) == 0)
                {
                    caseFile.UnitName = unit.Name;
                }
                else
                {
                    caseFile.UnitNumber = null;
                    caseFile.UnitName = null;
                }
            }
            else
            {
                caseFile.UnitNumber = null;
                caseFile.UnitName = null;
            }

            var accountingClerkGuid = caseFile.AccountingClerkGuid;
            // The accounting clerk is looked up in the clerk list the provider supplies for the
            // configured format type. An unknown clerk clears the GUID and name and sets the
            // number to 0.
            var clerk = MasterDataTransferCacheManager.GetClerkByGuidFromDataProvider(GetFormatTypeResponsibleEmployeeOrPartner(), accountingClerkGuid);
            if (clerk != null)
            {
                caseFile.AccountingClerkNumber = clerk.Number;
                caseFile.AccountingClerkName = clerk.Name;
            }
            else
            {
                caseFile.AccountingClerkGuid = null;
                caseFile.AccountingClerkNumber = 0;
                caseFile.AccountingClerkName = null;
            }

            var partnerGuid = caseFile.PartnerGuid;
            // The partner uses the same clerk lookup and the same clearing rule as the accounting
            // clerk.
            var partner = MasterDataTransferCacheManager.GetClerkByGuidFromDataProvider(GetFormatTypeResponsibleEmployeeOrPartner(), partnerGuid);
            if (partner != null)
            {
                caseFile.PartnerNumber = partner.Number;
                caseFile.Partner = partner.Name;
            }
            else
            {
                caseFile.PartnerGuid = null;
                caseFile.PartnerNumber = 0;
                caseFile.Partner = null;
            }
        }

        /// <summary>
        /// Resolves the provider case file, looks up the DMS case file with the same number, and
        /// updates it only when the comparer finds a difference. Without a match it inserts a new
        /// DTO. It returns the DMS-side object.
        /// </summary>
        private ICaseFile SaveCaseFileToDms(ICaseFile caseFileDataProvider, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms, null, Namespace.TraceCategory, this))
            {
                // The number is taken from the provider's case file reference and is the only key
                // used to find the existing DMS case file.
                var caseFileNumber = caseFileDataProvider.CaseFileReference.Number;
                SetActualReferencedDataAndDefaults(caseFileDataProvider, refreshDataFromDataProvider, dataTransferResult);

                var caseFileDms = GetCaseFileByNumber(caseFileNumber);

                if (caseFileDms != null)
                {
                    // An unchanged case file costs no write, only an information entry.
                    if (!caseFileDms.EqualsTo(caseFileDataProvider, CaseFileEqualityComparer))
                    {
                        SetRelevantData(caseFileDms, caseFileDataProvider);
                        CaseFilePersistenceService.UpdateCaseFile(caseFileDms);
                        DmsRecorder.RecordInformation(Reasons.Application,
                            OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms,
                            Namespace.TraceCategory, "Update CaseFile: {0}", caseFileNumber);
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.Application,
                            OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms,
                            Namespace.TraceCategory, "No Change in CaseFile: {0}", caseFileNumber);
                    }
                }
                else
                {
                    // A new DTO receives all relevant fields from the provider copy before the
                    // insert. Its CaseFileReference must already exist, because SetRelevantData
                    // writes into it.
                    caseFileDms = DmsServiceProvider.GetDto<ICaseFile>(null);
                    SetRelevantData(caseFileDms, caseFileDataProvider);
                    CaseFilePersistenceService.InsertCaseFile(caseFileDms);

                    DmsRecorder.RecordInformation(Reasons.Application,
                        OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileToDms,
                        Namespace.TraceCategory, "Insert CaseFile: {0}", caseFileNumber);
                }

                return caseFileDms;
            }
        }

        /// <summary>
        /// Saves the case file reference separately, keyed by NumberReference, with the same
        /// compare, then update or insert rule as the case file. A blank NumberReference skips the
        /// reference entirely.
        /// </summary>
        private void SaveCaseFileReferenceToDms(ICaseFile caseFile)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms, null, Namespace.TraceCategory, this))
            {
                var caseFileReferenceDataProvider = caseFile.CaseFileReference;
                var numberReferenceDataProvider = caseFileReferenceDataProvider.NumberReference;

                if (string.IsNullOrWhiteSpace(numberReferenceDataProvider))
                {
                    return;
                }

                var caseFileReferenceDms =
                    CaseFileReferencePersistenceService.GetCaseFileReferenceByNumberReference(numberReferenceDataProvider);

                if (caseFileReferenceDms != null)
                {
                    if (!caseFileReferenceDms.EqualsTo(caseFileReferenceDataProvider,
                        CaseFileReferenceEqualityComparer))
                    {
                        SetRelevantDataToCaseFileReference(caseFileReferenceDms, caseFileReferenceDataProvider);
                        CaseFileReferencePersistenceService.UpdateCaseFileReference(caseFileReferenceDms);
                        DmsRecorder.RecordInformation(Reasons.Application,
                            OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms,
                            Namespace.TraceCategory, "Update CaseFileReference: {0}", numberReferenceDataProvider);
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.Application,
                            OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms,
                            Namespace.TraceCategory, "No Change in CaseFileReference: {0}", numberReferenceDataProvider);
                    }
                }
                else
                {
                    caseFileReferenceDms = DmsServiceProvider.GetDto<ICaseFileReference>(null);
                    SetRelevantDataToCaseFileReference(caseFileReferenceDms, caseFileReferenceDataProvider);
                    CaseFileReferencePersistenceService.InsertCaseFileReference(caseFileReferenceDms);
                    DmsRecorder.RecordInformation(Reasons.Application,
                        OpCodes.CaseFileMasterDataTransferManagerModule.SaveCaseFileReferenceToDms,
                        Namespace.TraceCategory, "Insert CaseFileReference: {0}", numberReferenceDataProvider);
                }
            }
        }

        /// <summary>
        /// Stamps TransAllCaseFilesOk with the current time only after a full transfer whose result
        /// is exactly Successful. A failure to write it becomes a warning on the result.
        /// </summary>
        private void SetPropertyTransAllCaseFilesOk(TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.SetPropertyTransAllCaseFilesOk, Namespace.TraceCategory, Namespace.TraceCategory, this))
            {
                try
                {
                    if (transferResult.ResultCode == ResultCode.Success)
                    {
                        PropertyPersistenceService.SetPropertyDateTimeNow("TransAllCaseFilesOk");
                    }
                }
                catch (Exception exc)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(
                            OpCodes.CaseFileMasterDataTransferManagerModule.SetPropertyTransAllCaseFilesOk, Namespace.TraceCategory,
                            transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_SetPropertyOk_Error",
                            exc, false, "TransAllCaseFilesOk");
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the sync date to the run's start time only when the reader's two counts match and
        /// the result is Successful or SucceededAfterSelections. With 120 and 120 and Successful
        /// the date is stored; with 120 and 118 it is only logged.
        /// </summary>
        private void SetCaseFileSyncDate(TransferResult transferResult, DateTime dateTimeStartTransfer, int countTotal,
            int countTotalNo)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.SetCaseFileSyncDate, null, Namespace.TraceCategory, this))
            {
                try
                {
                    if (countTotal == countTotalNo &&
                        (transferResult.ResultCode == ResultCode.Success || transferResult.ResultCode == ResultCode.Warning))
                    {
                        SysTorderelPersistenceService.UpdateCaseFileSyncDate(dateTimeStartTransfer);
                    }
                    else
                    {
                        scope.RecordInformation("CaseFileSyncDate not updated to sysdatev. ResultCode: {0}, CountTotal: {1}, CountTotalNo: {2},",
                            transferResult.ResultCode, countTotal, countTotalNo);
                    }
                }
                catch (Exception exc)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exc))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(
                            OpCodes.CaseFileMasterDataTransferManagerModule.SetCaseFileSyncDate, Namespace.TraceCategory,
                            transferResult, null,
                            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_SetCaseFileSyncDate_Error",
                            exc, false);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the DMS has no case file with this number, which makes
        /// SaveCaseFileToDms insert a new one.
        /// </summary>
        private ICaseFile GetCaseFileByNumber(string number)
        {
            using (DmsRecorder.RecordScope(Reasons.Application, 
                OpCodes.CaseFileMasterDataTransferManagerModule.GetCaseFileByNumberWithGuids, null, Namespace.TraceCategory, this))
            {
                var caseFileOutDms= CaseFilePersistenceService.GetCaseFileByNumber(number);
                return caseFileOutDms;
            }
        }

        /// <summary>
        /// Every written reference gets SysModifyUser "transfer" and SysIndexState 0 before the
        /// provider fields are copied over.
        /// </summary>
        private void SetRelevantDataToCaseFileReference(
            ICaseFileReference targetReference, ICaseFileReference source)
        {
            using (DmsRecorder.RecordScope(Reasons.Application,
                OpCodes.CaseFileMasterDataTransferManagerModule.SetRelevantDataToCaseFileReference,
                null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(targetReference, "target");
                Guard.ArgumentNotNull(source, nameof(source));

                targetReference.SysModifyUser = "transfer";
                targetReference.SysIndexState = 0;

                TransferCaseFileReferenceData(targetReference, source);
            }
        }

        /// <summary>
        /// Copies the fields the transfer owns from the provider copy onto the DMS case file, marks
        /// it as modified by "transfer", and resets SysIndexState to 0. Fields not listed here are
        /// never carried over.
        /// </summary>
        private void SetRelevantData(ICaseFile target, ICaseFile source)
        {
            using (DmsRecorder.RecordScope(Reasons.Application,
                OpCodes.CaseFileMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, nameof(target));
                Guard.ArgumentNotNull(source, nameof(source));

                target.SysModifyUser = "transfer";
                target.SysIndexState = 0;

                // The reference fields are copied into the target's existing CaseFileReference
                // object, so the target must already have one.
                TransferCaseFileReferenceData(target.CaseFileReference, source.CaseFileReference);

                target.CastOff = source.CastOff;
                target.Guid = source.Guid;
                target.ProjectNumber = source.ProjectNumber;

                target.Order = source.Order;

                target.UnitNumber = source.UnitNumber;
                target.UnitName = source.UnitName;

                target.AccountingClerkGuid = source.AccountingClerkGuid;
                target.AccountingClerkNumber = source.AccountingClerkNumber;
                target.AccountingClerkName = source.AccountingClerkName;

                target.PartnerGuid = source.PartnerGuid;
                target.PartnerNumber = source.PartnerNumber;
                target.Partner = source.Partner;

                target.Company = source.Company;
                target.Branch = source.Branch;
                target.Client = source.Client;
            }
        }

        /// <summary>
        /// Copies the nine reference fields one by one. A field missing from this list never
        /// reaches the DMS, either through a case file or through a separately saved reference.
        /// </summary>
        private void TransferCaseFileReferenceData(ICaseFileReference target, ICaseFileReference source)
        {
            target.CompanyLocation = source.CompanyLocation;
            target.CurrentNumber = source.CurrentNumber;
            target.Location = source.Location;
            target.NumberReference = source.NumberReference;
            target.Reference = source.Reference;
            target.RegisterNumber = source.RegisterNumber;
            target.Rubrum = source.Rubrum;
            target.Year = source.Year;
            target.Number = source.Number;
        }

        /// <summary>
        /// Reads the TransCaseFileXml setting. XML batch mode is on only when the stored value
        /// equals 1. A read failure that is not a system exception becomes a business exception
        /// that ends the whole run.
        /// </summary>
        private bool TransferCaseFileAsXml()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFileAsXml, null, Namespace.TraceCategory, this))
            {
                try
                {
                    var transferCaseAsXml = PropertyPersistenceService.GetProperty("TransCaseFileXml", 1, true) == 1;
                    scope.SetScopeReturnValue(transferCaseAsXml);
                    return transferCaseAsXml;
                }
                catch(Exception exc)
                {
                    DmsRecorder.RecordError(Reasons.Performance,
                        OpCodes.CaseFileMasterDataTransferManagerModule.TransferCaseFileAsXml, Namespace.TraceCategory, exc);
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException(
                        "Value 'TransCaseFileXml' could not be read from table 'u_dms_eigenschaften'!", exc);
                }
            }
        }

        /// <summary>
        /// Reads the XML batch size from the CaseFilePackSizeXml setting. Read failures are handled
        /// in the same way as for the XML flag.
        /// </summary>
        private int PackageSizeXml()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.PackageSizeXml, null, Namespace.TraceCategory, this))
            {
                try
                {
                    var packageSizeXml = PropertyPersistenceService.GetProperty("CaseFilePackSizeXml", 10000, true);
                    scope.SetScopeReturnValue(packageSizeXml);
                    return packageSizeXml;
                }
                catch(Exception exc)
                {
                    DmsRecorder.RecordError(Reasons.Performance,
                        OpCodes.CaseFileMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, exc);
                    if(DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException(
                        "Value 'CaseFilePackSizeXml' could not be read from table 'u_dms_eigenschaften'!", exc);
                }
            }
        }

        /// <summary>
        /// Reads the package size that the provider readers use per package from CaseFilePackSize.
        /// It is read anew at the start of every package-based mode.
        /// </summary>
        private int GetAverageCaseFilePackageSize()
        {
            using(var scope = DmsRecorder.RecordScope(Reasons.Performance,
                OpCodes.CaseFileMasterDataTransferManagerModule.GetAverageCaseFilePackageSize, null, Namespace.TraceCategory, this))
            {
                try
                {
                    var caseFilePackageSize = PropertyPersistenceService.GetProperty("CaseFilePackSize", 50000, true);
                    scope.SetScopeReturnValue(caseFilePackageSize);
                    return caseFilePackageSize;
                }
                catch(Exception exc)
                {
                    DmsRecorder.RecordError(Reasons.Performance, OpCodes.CaseFileMasterDataTransferManagerModule.GetAverageCaseFilePackageSize, Namespace.TraceCategory, exc);
                    if(DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("Case file package size could not be read from table 'u_dms_eigenschaften'!", exc);
                }
            }
        }

        /// <summary>
        /// The format type is read from the configuration service once, then reused for the clerk
        /// load and for every clerk and partner lookup.
        /// </summary>
        private FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner()
        {
            if (!_formatTypeResponsibleEmployeeOrPartner.HasValue)
            {
                _formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
            }
            return _formatTypeResponsibleEmployeeOrPartner.Value;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Loaded once and reused as the fallback order for every case file whose order ends up
        /// without a year number.
        /// </summary>
        private IOrder AdvocateDefaultOrder => _advocateDefaultOrder ?? (_advocateDefaultOrder = OrderPersistenceService.GetAdvocateDefault());

        /// <summary>
        /// Loaded once and reused as the fallback client for every case file whose client ends up
        /// without a GUID.
        /// </summary>
        private IClient AdvocateDefaultClient => _advocateDefaultClient ?? (_advocateDefaultClient = ClientPersistenceService.GetAdvocateDefault());

        #endregion

        #region Fields

        /// <summary>
        /// The only constructor-supplied dependency. Every lazily resolved service below comes from
        /// its service collection.
        /// </summary>
        private readonly WorkItem _workItem;

        private IResourceDataManager _resourceDataManager;
        private IConfigurationService _configurationService;
        private ILawyerDataProvider _lawyerDataProvider;
        private ICaseFilePersistenceService _caseFilePersistenceService;
        private ICaseFileReferencePersistenceService _caseFileReferencePersistenceService;
        private IClientPersistenceService _clientPersistenceService;
        private IOrderPersistenceService _orderPersistenceService;
        private IPropertyPersistenceService _propertyPersistenceService;
        private ISysTorderelPersistenceService _sysTorderelPersistenceService;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        private IMasterDataTransferCacheManager _masterDataTransferCacheManager;

        private IClient _advocateDefaultClient;
        private IOrder _advocateDefaultOrder;

        /// <summary>
        /// Nullable so that "not read yet" differs from any real format type. HasValue decides
        /// whether the configuration service is asked.
        /// </summary>
        private FormatTypeResponsibleEmployeeOrPartner? _formatTypeResponsibleEmployeeOrPartner;

        private CaseFileReferenceEqualityComparer _caseFileReferenceEqualityComparer;
        private CaseFileEqualityComparer _caseFileEqualityComparer;
        #endregion

    }
}
