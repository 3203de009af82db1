/*
 * Copies client records from a client data provider into the document management system, either
 * one client chosen by GUID or number, or a filtered set of clients. ExecuteMasterDataTransfer
 * picks the path from the filter options. Both paths read the clients and their client-group
 * assignments and resolve company, branch and subject-group references through the transfer cache.
 * A stored property then decides whether each client is compared and inserted or updated on its
 * own, or whether batches are serialized to XML for a bulk save. Group names met along the way are
 * created afterwards, and dependent case-file, order and employee data is refreshed once anything
 * succeeded. Progress, cancellation and every outcome flow through the wait dialog and the shared
 * TransferResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Managerclass, responsible for all DataTransfer of Clients
    /// </summary>
    [Service(typeof(IClientMasterDataTransferManager))]
    public sealed class ClientMasterDataTransferManager : IClientMasterDataTransferManager
    {
        #region Fields

        #region Private Fields

        /// <summary>
        /// Work item whose service collection supplies every dependency; the properties below
        /// resolve each service from it on first use and keep it in the matching field.
        /// </summary>
        private readonly WorkItem workItem;
        private IResourceDataManager _resourceDataManager;
        private IClientDataProvider _clientDataProvider;
        private ICaseFilePersistenceService _caseFilePersistenceService;
        private IClientPersistenceService _clientPersistenceService;
        private IClientGroupPersistenceService _clientGroupPersistenceService;
        private IEmployeePersistenceService _employeePersistenceService;
        private IOrderPersistenceService _orderPersistenceService;
        private IPropertyPersistenceService _propertyPersistenceService;
        private IConfigurationService _configurationService;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        private IMasterDataTransferCacheManager _masterDataTransferCacheManager;
        private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;

        #endregion Private Fields

        #endregion Fields

        #region Properties

        /// <summary>
        /// Each of these properties looks up its service from the work item on first access and
        /// stores it in its backing field, so a service is only resolved once a transfer path
        /// actually needs it.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return _caseFilePersistenceService ?? (_caseFilePersistenceService = workItem.Services.Get<ICaseFilePersistenceService>(true)); }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get { return _clientPersistenceService ?? (_clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private IClientGroupPersistenceService ClientGroupPersistenceService
        {
            get { return _clientGroupPersistenceService ?? (_clientGroupPersistenceService = workItem.Services.Get<IClientGroupPersistenceService>(true)); }
        }

        private IEmployeePersistenceService EmployeePersistenceService
        {
            get { return _employeePersistenceService ?? (_employeePersistenceService = workItem.Services.Get<IEmployeePersistenceService>(true)); }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get { return _orderPersistenceService ?? (_orderPersistenceService = workItem.Services.Get<IOrderPersistenceService>(true)); }
        }

        private IPropertyPersistenceService PropertyPersistenceService
        {
            get { return _propertyPersistenceService ?? (_propertyPersistenceService = workItem.Services.Get<IPropertyPersistenceService>(true)); }
        }

        private IClientDataProvider ClientDataProvider
        {
            get { return _clientDataProvider ?? (_clientDataProvider = workItem.Services.Get<IClientDataProvider>(true)); }
        }

        private IConfigurationService ConfigurationService
        {
            get { return _configurationService ?? (_configurationService = workItem.Services.Get<IConfigurationService>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        private IMasterDataTransferCacheManager MasterDataTransferCacheManager
        {
            get { return _masterDataTransferCacheManager ?? (_masterDataTransferCacheManager = workItem.Services.Get<IMasterDataTransferCacheManager>(true)); }
        }

        private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService
        {
            get { return _masterDataTransferEnvironmentService ?? (_masterDataTransferEnvironmentService = workItem.Services.Get<IMasterDataTransferEnvironmentService>(true)); }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            // Only stores the work item; construction itself touches none of the services.
            this.workItem = workItem;
        }

        /// <summary>
        /// Executing Client Transfer depending on options
        /// </summary>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
            // The recorder scope wraps the whole call, so every return path, including the early
            // ones, leaves through the same trace scope.
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                // The options object itself must be set; the guard rejects null before any work
                // starts.
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");
                var transferResult = new TransferResult();
                try
                {
                    // When the options do not ask for clients, an empty result comes back
                    // untouched and no service is resolved.
                    if (!dataTransferOptions.Clients)
                    {
                        return transferResult;
                    }
                    // The order filter must be present even for this client transfer, and this
                    // check only runs once client transfer is requested.
                    Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(dataTransferOptions.FilterOrders, "DataTransferOptions.FilterOrders");

                    // A specific-client filter routes to the single path; every other filter kind
                    // goes to the multiple path, which itself decides whether the filter can be
                    // used.
                    if (dataTransferOptions.FilterClients.SpecificClient)
                    {
                        // With neither a GUID nor a number to look up there is nothing to fetch,
                        // so the result returns unchanged rather than as an error.
                        if (dataTransferOptions.FilterClients.SearchClientGuid == Guid.Empty && String.IsNullOrEmpty(dataTransferOptions.FilterClients.SearchClientNumber))
                        {
                            return transferResult;
                        }
                        return TransferSingleClient(waitingDialog, dataTransferOptions, transferResult);
                    }
                    return TransferMultipleClients(waitingDialog, dataTransferOptions, transferResult);
                }
                catch (DmsAppComponentsBusinessException bex)
                {
                    // Business exceptions, for example when a transfer property cannot be read,
                    // are written into the result as an error, and the method then returns that
                    // result instead of throwing.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory,
                    transferResult, bex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Result_Error");
                }
                catch (Exception ex)
                {
                    // Any other exception is also recorded in the result; only those the helper
                    // classes as system exceptions are rethrown, and all others end in the normal
                    // return below.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory,
                                           transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Result_Error");
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
                // Reached only after a caught exception, since every successful path returns
                // earlier.
                return transferResult;
            }
        }

        #endregion Public Methods

        #region Private Methods

        #region TransferMultipleClients

        /// <summary>
        /// Transfer all or multiple clients
        /// </summary>
        private TransferResult TransferMultipleClients(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, null, Namespace.TraceCategory, this))
            {
                // A null list means the filter produced nothing to read: a case-file filter, an
                // empty GUID list, an invalid filter, or a read error already recorded. The
                // transfer therefore stops here without writing counts.
                IEnumerable<IClient> clientList = GetClientList(waitingDialog, dataTransferOptions, transferResult);
                if (clientList == null)
                {
                    return transferResult;
                }

                // Reading may take long, so cancellation is checked before any write.
                // CheckWaitingCanceled marks the result as canceled, and CheckContinueWorkAllowed
                // then decides from the result whether to go on.
                CheckWaitingCanceled(waitingDialog, transferResult);
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }
                // Materializes the list once so the count and the later loop see the same items
                // without querying the provider again; an array is reused as it is.
                var clients = (clientList is IClient[]) ? clientList as IClient[] : (clientList != null ? clientList.ToArray() : new IClient[0]);
                var countTotal = clients.Count();

                // An empty source still produces a protocol entry with zero successes out of zero,
                // and client groups are then not read at all.
                if (countTotal == 0)
                {
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient");
                    return transferResult;
                }

                // Group assignments are read in one call for the whole filter and never come back
                // null. At worst the array below is empty, and every client then gets no group.
                IEnumerable<IClientGroupForClient> clientGroupForClientList = GetClientGroupForClientList(waitingDialog, dataTransferOptions, transferResult);
                CheckWaitingCanceled(waitingDialog, transferResult);
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                var clientGroupForClientArray = (clientGroupForClientList is IClientGroupForClient[]) ? clientGroupForClientList as IClientGroupForClient[] : (clientGroupForClientList != null ? clientGroupForClientList.ToArray() : new IClientGroupForClient[0]);
                
                // The stored property decides between the batched XML save and the
                // compare-and-save per client. Reading it can throw a business exception that ends
                // the whole transfer through ExecuteMasterDataTransfer.
                var isClientXml = TransferClientAsXml();
                // Collects each distinct group name assigned during the loop; the groups are
                // created only after all clients are written.
                IList<string> usedClientGroups = new List<string>();
                // progressCounter counts every client handled for the progress text, failed ones
                // included, while countSuccessful counts only clients whose save went through.
                var progressCounter = 0;
                var countSuccessful = 0;

                // The progress format receives the running position and the total, so the third of
                // 120 clients is formatted with 3 and 120.
                string waitingSubTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

                #region Sql XML transfer
                if (isClientXml)
                {
                    try
                    {
                        // Clients are gathered into batches of this size. With the default of
                        // 10000 and 25000 clients, batches of 10000 are saved after the 10000th
                        // and the 20000th client, and the last 5000 after the loop. A size of zero
                        // saves every client as its own batch, because the counter check already
                        // passes after one client.
                        int packageSize = PackageSizeXml();
                        int counter = 0;
                        string waitingSubTextWriteXml = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_AsXml_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        IList<IClient> clientForXmlList = new List<IClient>(packageSize);
                        
                        foreach (IClient clientSource in clients)
                        {
                            try
                            {
                                // Breaking out on cancellation still lets the partial batch
                                // collected so far be saved after the loop, so clients prepared
                                // before the cancel are written.
                                if (CheckWaitingCanceled(waitingDialog, transferResult))
                                {
                                    break;
                                }
                                progressCounter++;
                                SetWaitingSubText(waitingDialog, String.Format(waitingSubTextWrite, progressCounter, countTotal));

                                // Group assignment and reference resolution happen before the
                                // client joins the batch, so a failure in either keeps that client
                                // out of the XML and only logs a warning for it.
                                SetClientGroupToClient(clientSource, usedClientGroups, clientGroupForClientArray);
                                GetActualReferencedData(clientSource, dataTransferOptions.RefreshReferencedDataFromDataProvider);

                                clientForXmlList.Add(clientSource);
                                counter++;
                                // When the batch is full it is saved at once, and a new empty
                                // batch and a reset counter start collecting the next clients.
                                if (counter >= packageSize)
                                {
                                    // SaveClientPackageAsXml returns the running success total,
                                    // raised by the batch size only when the save worked; a failed
                                    // batch adds nothing and is recorded as an error in the
                                    // result.
                                    countSuccessful = SaveClientPackageAsXml(waitingDialog, waitingSubTextWriteXml, clientForXmlList, countSuccessful, transferResult);

                                    clientForXmlList = new List<IClient>(packageSize);
                                    counter = 0;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions the handler recognizes as DMS exceptions only mark
                                // this client with a warning naming it, and the loop goes on. Any
                                // other exception leaves the method, passing through the finally
                                // block.
                                if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                                {
                                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, ex, clientSource.GetBez(ResourceDataManager));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                        // Saves the remainder that did not fill a whole batch, or, after a cancel,
                        // the clients collected up to that point.
                        if (clientForXmlList.Any())
                        {
                            countSuccessful = SaveClientPackageAsXml(waitingDialog, waitingSubTextWriteXml, clientForXmlList, countSuccessful, transferResult);
                        }
                        // Totals are written only after all batches; countTotal is the full source
                        // count even when the loop was canceled early.
                        ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, countSuccessful, countTotal, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient");
                        // Group names are created only now, after the clients that carry them have
                        // been saved.
                        SaveClientGrouptoDms(usedClientGroups, transferResult);
                        // Stamps the time of a complete unfiltered transfer; that method itself
                        // checks whether the filter and the result code allow it.
                        SetPropertyTransAllClientsOk(dataTransferOptions, transferResult);
                    }
                    finally
                    {
                        // Dependent records are refreshed in one bulk call, even while an
                        // exception is escaping, but only when the result records at least one
                        // successful client.
                        if (transferResult.CountSuccessful > 0)
                        {
                            RefreshRedundantRelationClients();
                        }
                    }
                    return transferResult;
                }
                #endregion Sql XML transfer

                // One comparer is shared by every client of this loop to decide whether an
                // existing stored client needs an update.
                var clientEqualityComparer = new ClientEqualityComparer();

                try
                {
                    foreach (IClient source in clients)
                    {
                        try
                        {
                            // On cancel the loop stops before touching the next client; clients
                            // already saved stay saved, and the counts below are still written.
                            if (CheckWaitingCanceled(waitingDialog, transferResult))
                            {
                                break;
                            }

                            progressCounter++;
                            SetWaitingSubText(waitingDialog, String.Format(waitingSubTextWrite, progressCounter, countTotal));
                            // Each client is compared with its stored counterpart and inserted or
                            // updated on its own, so one failing client does not undo the others.
                            SaveClientToDms(source, clientEqualityComparer, usedClientGroups, clientGroupForClientArray, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                            // The cache entry is added only after the save returned, and
                            // countSuccessful rises only in that case.
                            this.MasterDataTransferCacheManager.AddClientToSddCache(source);
                            countSuccessful++;
                        }
                        catch (Exception ex)
                        {
                            // As in the XML path, a recognized DMS exception costs only this
                            // client and a warning; anything else ends the loop and the method.
                            if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                            {
                                ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, ex, source.GetBez(ResourceDataManager));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                    // The same totals, group creation and property stamp as in the XML path follow
                    // once the loop ends or breaks.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.ClientMasterDataTransferManagerModule.TransferMultipleClients, Namespace.TraceCategory, transferResult, countSuccessful, countTotal, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient");
                    SaveClientGrouptoDms(usedClientGroups, transferResult);
                    SetPropertyTransAllClientsOk(dataTransferOptions, transferResult);
                }
                finally
                {
                    // Bulk refresh of dependent data runs, as in the XML path, on success or
                    // failure whenever at least one client counts as successful.
                    if (transferResult.CountSuccessful > 0)
                    {
                        RefreshRedundantRelationClients();
                    }
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Serializes one batch and hands the XML to the client persistence service with the
        /// 'transferxml' argument, then caches every client of the batch. Returns the count passed
        /// in plus the batch size, or the unchanged count if any step failed.
        /// </summary>
        private int SaveClientPackageAsXml(IWaitDialog waitingDialog, string waitingSubTextWrite, IList<IClient> clientForXmlList, int countSuccessful, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.SaveClientPackageAsXml, null, Namespace.TraceCategory, this))
            {
                // Declared outside the try so the catch can dump whatever XML was produced, or an
                // empty string when serialization itself failed.
                string xml = string.Empty;
                try
                {
                    SetWaitingSubText(waitingDialog, waitingSubTextWrite);
                    xml = ClientListToXml(clientForXmlList);
                    ClientPersistenceService.SaveClients(xml, "transferxml");
                    // The batch counts as successful only after SaveClients returns, so a batch of
                    // 10000 lifts a running total of 20000 to 30000.
                    countSuccessful += clientForXmlList.Count;
                    foreach (IClient clientForXml in clientForXmlList)
                    {
                        this.MasterDataTransferCacheManager.AddClientToSddCache(clientForXml);
                    }
                }
                catch (Exception ex)
                {
                    // The XML of the failed batch is handed to the dump helper together with the
                    // exception before deciding whether to rethrow.
                    MasterDataTransferHelper.DumpXml("ClientXml", xml, ex);
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        // A DMS exception marks the result with an error for the whole batch and
                        // returns the count unchanged; other exceptions propagate to the
                        // per-client handler of the loop.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.SaveClientPackageAsXml, Namespace.TraceCategory, transferResult, ex, null,
                                                "Schwerer Fehler bei der Übernahme der Mandanten!");
                    }
                    else
                    {
                        throw;
                    }
                }
                return countSuccessful;
            }
        }

        #endregion TransferMultipleClients

        #region TransferSingleClient

        /// <summary>
        /// Reads one client, looks up its group and saves it with the same compare-and-save as the
        /// per-client bulk path. It then refreshes dependent data for that client only and creates
        /// its group. The outcome is always reported as exactly one success or one failure.
        /// </summary>
        private TransferResult TransferSingleClient(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient, null, Namespace.TraceCategory, this))
            {
                // GetClient returns null both when the client does not exist and when reading
                // failed; in the second case the result already holds an error.
                IClient clientSource = GetClient(waitingDialog, dataTransferOptions, transferResult);
                CheckWaitingCanceled(waitingDialog, transferResult);
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }


                // A missing client is reported as a failed single transfer, named after the
                // searched number or GUID from the filter since no client data exists.
                if (clientSource == null)
                {
                    string headerObjectName = GetBez(dataTransferOptions.FilterClients);
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient, Namespace.TraceCategory, transferResult, false, headerObjectName);
                    return transferResult;
                }

                // A null group is normal when group transfer is not possible. An unparsable client
                // GUID records an error in the result, on which the following check can stop.
                IClientGroupForClient clientGroupForClient = GetClientGroupForClient(clientSource, transferResult);
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                var clientComparer = new ClientEqualityComparer();

                var usedClientGroups = new List<string>();
                // The single group is wrapped in a list so SaveClientToDms uses the same lookup as
                // the bulk path; an empty list makes the client's group null.
                var clientGroupForClientList = new List<IClientGroupForClient>(1);
                if (clientGroupForClient != null)
                {
                    clientGroupForClientList.Add(clientGroupForClient);
                }

                // ok stays false unless every step in the try finished, and the finally reports it
                // either way.
                var ok = false;

                try
                {
                    string waitingSubTextWrite = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, waitingSubTextWrite);
                    // Saving comes first, then the targeted refresh of dependent data for this
                    // client, then creation of the group name if one was assigned.
                    SaveClientToDms(clientSource, clientComparer, usedClientGroups, clientGroupForClientList, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                    RefreshRedundantRelationClient(clientSource);
                    SaveClientGrouptoDms(usedClientGroups, transferResult);

                    // Caching happens last, so a client whose save or refresh failed is never
                    // added to the cache.
                    this.MasterDataTransferCacheManager.AddClientToSddCache(clientSource);

                    ok = true;
                }
                catch (Exception ex)
                {
                    // A recognized DMS exception becomes a warning naming the client; the finally
                    // below then reports the transfer as failed.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient, Namespace.TraceCategory, transferResult, ex, clientSource.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // Runs on every exit from the try, including a rethrown exception, so the
                    // protocol always gets one entry for this client.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.ClientMasterDataTransferManagerModule.TransferSingleClient, Namespace.TraceCategory, transferResult, ok, clientSource.GetBez(ResourceDataManager));
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Builds the protocol name for a client known only by GUID, using the single-client name
        /// format resource.
        /// </summary>
        private string GetBez(Guid clientGuid)
        {
            return String.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient", "Torderel.PeldeRel.AppComponents.Resources"), clientGuid);
        }

        /// <summary>
        /// Names the searched client for the protocol when it could not be found. A non-blank
        /// number wins over the GUID, and a null filter gives an empty name.
        /// </summary>
        private string GetBez(FilterClients filter)
        {
            if (filter == null)
            {
                return String.Empty;
            }
            var formatOfClientHeaderName = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient", "Torderel.PeldeRel.AppComponents.Resources");
            if (!String.IsNullOrWhiteSpace(filter.SearchClientNumber))
            {
                return String.Format(formatOfClientHeaderName, filter.SearchClientNumber);
            }
            return String.Format(formatOfClientHeaderName, filter.SearchClientGuid);
        }

        /// <summary>
        /// Refreshes all clients with one specific client that redundantly saves attributes of the client.
        /// </summary>
        /// <param name="client"></param>
        private void RefreshRedundantRelationClient(IClient client)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.RefreshRedundantRelationClient, null, Namespace.TraceCategory, this))
            {
                // The case-file, order and employee persistence services each refresh their
                // redundant relation data for this one client, in that order.
                CaseFilePersistenceService.RefreshRedundantRelationClient(client);
                OrderPersistenceService.RefreshRedundantRelationClient(client);
                EmployeePersistenceService.RefreshRedundantRelationClient(client);
            }
        }
        /// <summary>
        /// Refreshes all clients that redundantly saves attributes of the clients.
        /// </summary>
        private void RefreshRedundantRelationClients()
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.RefreshRedundantRelationClients, null, Namespace.TraceCategory, this))
            {
                // The same three services, but each refreshes across all clients at once; the bulk
                // paths call this once after their loop instead of once per client.
                CaseFilePersistenceService.RefreshRedundantRelationClients();
                OrderPersistenceService.RefreshRedundantRelationClients();
                EmployeePersistenceService.RefreshRedundantRelationClients();
            }
        }

        #endregion TransferSingleClient

        #region GetClient & GetClientList

        /// <summary>
        /// Getting single client
        /// </summary>
        private IClient GetClient(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClient, null, Namespace.TraceCategory, this))
            {
                IClient result = null;
                try
                {
                    // Only a specific-client filter is accepted; the GUID is used when set, and
                    // the number only when the GUID is empty.
                    if (dataTransferOptions.FilterClients.SpecificClient)
                    {
                        if (dataTransferOptions.FilterClients.SearchClientGuid != Guid.Empty)
                        {
                            // Starts the protocol section for a specific single client before the
                            // read.
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Single");
                            // The format type read from configuration accompanies every provider
                            // read of clients.
                            FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                            string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);
                            result = ClientDataProvider.GetClientByGuid(formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterClients.SearchClientGuid);
                        }
                        else if (!String.IsNullOrWhiteSpace(dataTransferOptions.FilterClients.SearchClientNumber))
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Single");
                            FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                            string waitingSubTextRead =
                                ResourceDataManager.Get<string>(
                                    "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SingleTransfer_Progress",
                                    "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);
                            // A lookup by number can return a client whose GUID the filter does
                            // not yet know.
                            result = ClientDataProvider.GetClientByNumber(formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterClients.SearchClientNumber);
                            if (result != null && !String.IsNullOrWhiteSpace(result.Guid))
                            {
                                Guid clientGuid;
                                if (Guid.TryParse(result.Guid, out clientGuid))
                                {
                                    // A parsable GUID is written back into the options, so from
                                    // here on the caller's options also name this client by GUID;
                                    // the refresh flag is passed back unchanged.
                                    dataTransferOptions.SetFilterSpecificClientGuid(clientGuid, dataTransferOptions.RefreshReferencedDataFromDataProvider);
                                }
                                else
                                {
                                    // An unparsable GUID is only logged. The client is still
                                    // returned and is rejected later by the GUID checks before
                                    // saving.
                                    DmsRecorder.RecordError(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClient, Namespace.TraceCategory,
                                        "Invalid clientGuid {0} for clientnumber: {1}!", result.Guid, dataTransferOptions.FilterClients.SearchClientNumber);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the filter is not a specific-client filter: only an error
                        // is logged, and null is returned without touching the result.
                        DmsRecorder.RecordError(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClient, Namespace.TraceCategory,
                                            "Invalid Filter for client set!");
                    }
                }
                catch (Exception ex)
                {
                    // Read failures that count as DMS exceptions become an error in the result and
                    // null is returned; others propagate.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClient, Namespace.TraceCategory, transferResult, ex,
                                              "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_Result_Error");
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
        /// Getting client collection
        /// </summary>
        private IEnumerable<IClient> GetClientList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientList, null, Namespace.TraceCategory, this))
            {
                IEnumerable<IClient> result = null;
                try
                {
                    // The filter flags are tested in a fixed order, so the first match wins: no
                    // filter, clients having a performance lawyer, case-file reference, then a
                    // GUID list.
                    if (dataTransferOptions.FilterClients.NoFilter)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_All");

                        FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                        string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);
                        // Without a dialog the read gets a default token, which can never be
                        // canceled, so the provider read runs to its end.
                        CancellationToken ct = waitingDialog?.CancellationToken ?? new CancellationToken();

                        result = ClientDataProvider.GetAllClients(formatTypeResponsibleEmployeeOrPartner, ct);
                    }
                    else if (dataTransferOptions.FilterClients.HavingPerformanceLawyer)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_All_HavingPerformanceLawyer");
                        FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                        string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_HavingPerformanceLawyer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);
                        CancellationToken ct = waitingDialog?.CancellationToken ?? new CancellationToken();

                        result = ClientDataProvider.GetAllClientsHavingPerformanceLawyer(formatTypeResponsibleEmployeeOrPartner, ct);
                    }
                    else if (dataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                    {
                        //use result = null
                    }
                    else if (dataTransferOptions.FilterClients.SpecificClientGuidList)
                    {
                        // A null or empty GUID list leaves the result null, which the caller
                        // treats as nothing to transfer, and no protocol header is written.
                        if (dataTransferOptions.FilterClients.SearchClientGuidList != null && dataTransferOptions.FilterClients.SearchClientGuidList.Any())
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Multi");
                            FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner = ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                            string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SpecificGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);
                            CancellationToken ct = waitingDialog?.CancellationToken ?? new CancellationToken();

                            result = ClientDataProvider.GetClientsHavingGuids(formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterClients.SearchClientGuidList, ct);
                            // Every requested GUID that the provider did not return is reported as
                            // a read warning.
                            CreateProtokollForNotExistingGuids(dataTransferOptions, transferResult, result);
                        }
                    }
                    else
                    {
                        // Any other filter combination only logs an error and returns null.
                        DmsRecorder.RecordError(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientList, Namespace.TraceCategory,
                                            "Invalid Filter for clients set!");
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClientList, Namespace.TraceCategory, transferResult, ex,
                                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_Result_Error");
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
        /// Compares the requested GUIDs with those of the returned clients and writes one read
        /// warning, named after the missing GUID, for each requested GUID not found. Requesting A,
        /// B and C and getting back A and C warns about B only.
        /// </summary>
        private void CreateProtokollForNotExistingGuids(DataTransferOptions dataTransferOptions, TransferResult transferResult, IEnumerable<IClient> clientList)
        {
            if (clientList == null)
            {
                return;
            }
            IEnumerable<Guid> searchClientGuidList = dataTransferOptions.FilterClients.SearchClientGuidList;
            // Nothing to compare when the request list is null or empty.
            if (searchClientGuidList == null || !(searchClientGuidList as Guid[] ?? searchClientGuidList.ToArray()).Any()) return;
            IList<Guid> successfulClientGuidList = new List<Guid>();
            foreach (var c in clientList)
            {
                // Empty GUIDs are left out of the found set, so a requested empty GUID is always
                // reported as missing.
                var clientGuid = new Guid(c.Guid);
                if (clientGuid != Guid.Empty)
                {
                    successfulClientGuidList.Add(clientGuid);
                }
            }

            foreach (Guid searchClientGuid in searchClientGuidList)
            {
                var found = false;
                // Linear search for each requested GUID, so the work grows with the number
                // requested times the number returned.
                foreach (Guid successfulClientGuid in successfulClientGuidList)
                {
                    if (successfulClientGuid.Equals(searchClientGuid))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObjectRead(OpCodes.ClientMasterDataTransferManagerModule.GetClientList, Namespace.TraceCategory, transferResult, null, GetBez(searchClientGuid));
                }
            }
        }

        #endregion GetClient & GetClientList

        #region GetClientGroupForClient

        /// <summary>
        /// Looks up the group assignment of one client. Returns null when there is no client, when
        /// group transfer is not possible, when the GUID cannot be parsed, or when reading failed.
        /// </summary>
        private IClientGroupForClient GetClientGroupForClient(IClient client, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, null, Namespace.TraceCategory, this))
            {
                IClientGroupForClient result = null;
                try
                {
                    if (client == null)
                    {
                        DmsRecorder.RecordInformation(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory,
                                                   "client == null!");
                        return null;
                    }
                    // Whether groups can be transferred at all is decided by the environment
                    // service; without it the client is saved with no group.
                    if (!MasterDataTransferEnvironmentService.IsClientGroupTransferPossible())
                    {
                        DmsRecorder.RecordInformation(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory,
                                                   "No ClientGroups - no MasterDataSystemEoComfort in SysTorderel!");
                        return null;
                    }
                    Guid clientGuid;
                    if (!Guid.TryParse(client.Guid, out clientGuid))
                    {
                        // An unparsable GUID is recorded as an error in the result without
                        // throwing, and null is returned.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory, transferResult, null,
                                                                             "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error",
                                                                             null, "No valid guid for client :" + client.Guid);
                    }
                    else
                    {
                        result = ClientDataProvider.GetClientGroup(clientGuid);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClient, Namespace.TraceCategory, transferResult,
                                                                                ex,
                                                                                "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }
                return result;
            }
        }

        private IEnumerable<IClientGroupForClient> GetClientGroupForClientList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClientList, null, Namespace.TraceCategory, this))
            {
                IEnumerable<IClientGroupForClient> result = null;
                try
                {
                    // Every path returns a list, never null, including read errors;
                    // SetClientGroupToClient then treats an empty list as no group for every
                    // client.
                    if (!MasterDataTransferEnvironmentService.IsClientGroupTransferPossible())
                    {
                        DmsRecorder.RecordInformation(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClientList, Namespace.TraceCategory,
                                                   "No ClientGroups - no MasterDataSystemEoComfort in SysTorderel!");
                        return new List<IClientGroupForClient>();
                    }
                    // Unfiltered and performance-lawyer transfers both read every group assignment
                    // rather than a matching subset.
                    if (dataTransferOptions.FilterClients.HavingPerformanceLawyer || dataTransferOptions.FilterClients.NoFilter)
                    {
                        string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);
                        CancellationToken ct = waitingDialog?.CancellationToken ?? new CancellationToken();
                        result = ClientDataProvider.GetAllClientGroups(ct);
                    }
                    else if (dataTransferOptions.FilterClients.ReferencingSelectedCaseFile)
                    {
                        // Case-file filtered transfers get no group assignments.
                        result = new List<IClientGroupForClient>();
                    }
                    else if (dataTransferOptions.FilterClients.SpecificClient && dataTransferOptions.FilterClients.SearchClientGuid != Guid.Empty)
                    {
                        // Only reached for a specific client with a GUID; a specific client known
                        // by number alone falls through to the error branch below.
                        string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, waitingSubTextRead);

                        // A missing assignment leaves the result null, which is replaced by an
                        // empty list on return.
                        IClientGroupForClient clientGroupForClient = ClientDataProvider.GetClientGroup(dataTransferOptions.FilterClients.SearchClientGuid);
                        if (clientGroupForClient != null)
                        {
                            var list = new List<IClientGroupForClient>();
                            list.Add(clientGroupForClient);
                            result = list;
                        }
                    }
                    else if (dataTransferOptions.FilterClients.SpecificClientGuidList)
                    {
                        // A null or empty GUID list reads nothing and also ends in an empty list.
                        if (dataTransferOptions.FilterClients.SearchClientGuidList != null && dataTransferOptions.FilterClients.SearchClientGuidList.Any())
                        {
                            string waitingSubTextRead = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_SpecificGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, waitingSubTextRead);
                            CancellationToken ct = waitingDialog?.CancellationToken ?? new CancellationToken();

                            result = ClientDataProvider.GetClientGroupsHavingGuids(dataTransferOptions.FilterClients.SearchClientGuidList, ct);
                        }
                    }
                    else
                    {
                        DmsRecorder.RecordError(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.GetClientGroupForClientList, Namespace.TraceCategory,
                                            "Invalid Filter for clients/clientgroupes set!");
                        // An unrecognized filter gets an empty list after logging, so the transfer
                        // can still proceed without groups.
                        result = new List<IClientGroupForClient>();
                    }
                }
                catch (Exception ex)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        // A read failure is recorded as an error in the result; the caller's
                        // continue check then decides whether clients are written at all.
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.ClientMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult,
                                                                             ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error");
                    }
                    else
                    {
                        throw;
                    }
                }
                return result ?? new List<IClientGroupForClient>();
            }
        }

        #endregion GetClientGroupForClient

        #region CheckWaitingCanceled & SetWaitingSubText

        /// <summary>
        /// Returns true and marks the result as canceled once the dialog's token requests
        /// cancellation. Without a dialog this check never reports a cancel, and nothing here
        /// resets a canceled result code.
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
            // A null dialog makes progress text a no-op, so all paths can run without a wait
            // dialog.
            if (waitDialog == null)
            {
                return;
            }
            waitDialog.SubStatusText = subText;
        }

        #endregion

        #region Common Save
        /// <summary>
        /// Creates, in list order, every collected group name that does not yet exist, marked as
        /// written by the transfer and ready for indexing. A null or empty list does nothing.
        /// </summary>
        private void SaveClientGrouptoDms(IList<string> clientGroupList, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.SaveClientGrouptoDms, null, Namespace.TraceCategory, this))
            {
                try
                {
                    if (clientGroupList == null || clientGroupList.Count <= 0)
                    {
                        return;
                    }
                    foreach (string clientGroupName in clientGroupList)
                    {
                        // Existence is checked by name against the store for each group, so names
                        // already present are skipped.
                        if (!ClientGroupPersistenceService.ExistsClientGroupByName(clientGroupName))
                        {
                            IClientGroup clientGroup = DmsServiceProvider.GetDto<IClientGroup>();
                            clientGroup.Name = clientGroupName;
                            clientGroup.SysModifyUser = "transfer";
                            clientGroup.SysIndexState = (int)IndexState.ReadyForIndexing;
                            ClientGroupPersistenceService.InsertClientGroup(clientGroup);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A DMS exception on any group stops creation of the remaining names and is
                    // recorded as a warning, not as an error.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.ClientMasterDataTransferManagerModule.SaveClientGrouptoDms, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_SaveClientGrouptoDms_Error", ex);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Saves one client: checks the arguments, parses the GUID, assigns the group and resolved
        /// references, and then compares with the stored client. The stored client is updated only
        /// if the comparer finds a difference, and a new one is inserted when none exists.
        /// </summary>
        private void SaveClientToDms(IClient client, ClientEqualityComparer clientComparer, IList<string> usedClientGroups, IEnumerable<IClientGroupForClient> clientGroupForClientList, bool refreshDataFromDataProvider)
        {
            using (DmsRecorder.RecordScope(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.SaveClientToDms, null, Namespace.TraceCategory, this))
            {
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(client, "client");
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(clientComparer, "clientComparer");
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(usedClientGroups, "clientGroups");
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(clientGroupForClientList, "clientGroupForClientList");

                Guid clientGuid;
                // An unparsable GUID throws a business exception before the client is modified, so
                // group and reference assignment never run for it.
                if (!Guid.TryParse(client.Guid, out clientGuid))
                {
                    throw new DmsAppComponentsBusinessException("No valid guid for client :" + client.Guid);
                }
                // Group and references are set on the source before comparing, so a changed group
                // or referenced company, branch or subject group also counts as a difference.
                SetClientGroupToClient(client, usedClientGroups, clientGroupForClientList);
                GetActualReferencedData(client, refreshDataFromDataProvider);

                var clientDto = GetClientByGuid(clientGuid);
                if (clientDto != null)
                {
                    // Equal clients are not written at all, which leaves their modify user and
                    // index state unchanged.
                    if (!clientDto.EqualsTo(client, clientComparer))
                    {
                        SetRelevantData(clientDto, client);
                        ClientPersistenceService.UpdateClient(clientDto);
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.SaveClientToDms, Namespace.TraceCategory, "No Change for Client Number: {0}",
                                                      clientDto.Number);
                    }
                }
                else
                {
                    // A new DTO is filled entirely from the source, including its GUID, so the
                    // inserted client keeps the source GUID.
                    clientDto = DmsServiceProvider.GetDto<IClient>();
                    SetRelevantData(clientDto, client);
                    ClientPersistenceService.InsertClient(clientDto);
                }
            }
        }

        /// <summary>
        /// Replaces the client's company, branch and subject group with the cached instances for
        /// their GUIDs. Each reference must already be set because its GUID is read, and only the
        /// company lookup receives the refresh flag.
        /// </summary>
        private void GetActualReferencedData(IClient client, bool refreshDataFromDataProvider)
        {
            client.Company = this.MasterDataTransferCacheManager.GetCompanyByGuid(client.Company.Guid, refreshDataFromDataProvider);
            client.Branch = this.MasterDataTransferCacheManager.GetBranchByGuid(client.Branch.Guid);
            client.SubjectGroup = this.MasterDataTransferCacheManager.GetSubjectGroupByGuid(client.SubjectGroup.Guid);
        }

        private IClient GetClientByGuid(Guid guid)
        {
            using (DmsRecorder.RecordScope(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.GetClientByGuid, null, Namespace.TraceCategory, this))
            {
                return ClientPersistenceService.GetClientByGuid(guid);
            }
        }

        /// <summary>
        /// Finds the first group assignment whose GUID matches the client and copies its name into
        /// the client's Group. A blank name or no match clears the group, and a null list returns
        /// without touching it.
        /// </summary>
        private void SetClientGroupToClient(IClient client, IList<string> usedClientGroups, IEnumerable<IClientGroupForClient> clientGroupForClientList)
        {
            using (DmsRecorder.RecordScope(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.SetClientGroupToClient, null, Namespace.TraceCategory, this))
            {
                if (clientGroupForClientList == null)
                {
                    return;
                }
                string clientGuid = client.Guid;
                IClientGroupForClient clientGroupForClient = null;
                foreach (IClientGroupForClient clientGroupForClient1 in clientGroupForClientList)
                {
                    if (clientGuid.GuidEquals(clientGroupForClient1.Guid))
                    {
                        clientGroupForClient = clientGroupForClient1;
                        break;
                    }
                }
                
                if (clientGroupForClient != null && !String.IsNullOrWhiteSpace(clientGroupForClient.Name))
                {
                    client.Group = clientGroupForClient.Name;
                    DmsRecorder.RecordInformation(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.SetClientGroupToClient, Namespace.TraceCategory,
                                               "ClientGroup for Client guid: {0} found: {1}", clientGuid, clientGroupForClient.Name);
                    // Each distinct name is recorded once for later group creation: two clients in
                    // group A add A only once, and the comparison is case-sensitive.
                    if (!String.IsNullOrWhiteSpace(client.Group) && !usedClientGroups.Contains(client.Group))
                    {
                        usedClientGroups.Add(client.Group);
                    }
                }
                else
                {
                    // Clearing to null means a client without an assignment is saved with an empty
                    // group rather than keeping a previous name.
                    client.Group = null;
                    DmsRecorder.RecordInformation(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.SetClientGroupToClient, Namespace.TraceCategory,
                                               "Client guid: {0} has no ClientGroup", clientGuid);
                }
            }
        }


        /// <summary>
        /// Stamps the target as modified by the transfer and ready for indexing, copies the scalar
        /// data through TransferClientData, and copies the three references afterwards.
        /// </summary>
        private void SetRelevantData(IClient target, IClient source)
        {
            using (DmsRecorder.RecordScope(Reasons.Assert, OpCodes.ClientMasterDataTransferManagerModule.SetRelevantData, null, Namespace.TraceCategory, this))
            {
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(target, "target");
                Torderel.Framework.Diagnostics.Guard.ArgumentNotNull(source, "source");
                target.SysModifyUser = "transfer";
                target.SysIndexState = (int)IndexState.ReadyForIndexing;

                TransferClientData(target, source);

                target.Company = source.Company;
                target.Branch = source.Branch;
                target.SubjectGroup = source.SubjectGroup;
            }
        }

        /// <summary>
        /// Copies the scalar and competence fields, the partner data and UstId from source to
        /// target, the GUID included; company, branch and subject group are not part of this copy.
        /// </summary>
        private void TransferClientData(IClient target, IClient source)
        {
            target.Guid = source.Guid;
            target.Number = source.Number;
            target.Name = source.Name;
            target.Group = source.Group;
            target.Street = source.Street;
            target.Zip = source.Zip;
            target.Location = source.Location;
            target.TaxNo = source.TaxNo;
            target.Email = source.Email;
            target.Fax = source.Fax;
            target.Status = source.Status;

            target.CompetenceMandateResponsibility = source.CompetenceMandateResponsibility;
            target.CompetenceAnnualAccounts = source.CompetenceAnnualAccounts;
            target.CompetenceAccounting = source.CompetenceAccounting;
            target.CompetenceWageAccounting = source.CompetenceWageAccounting;
            target.CompetenceTaxDeclaration = source.CompetenceTaxDeclaration;
            target.CompetenceTaxConsulting = source.CompetenceTaxConsulting;
            target.CompetenceNoticeAudit = source.CompetenceNoticeAudit;
            target.CompetenceAssetAccounting = source.CompetenceAssetAccounting;
            target.CompetenceBusinessCounselling = source.CompetenceBusinessCounselling;
            target.CompetenceLegalCounselling = source.CompetenceLegalCounselling;
            target.CompetenceNotarialTasks = source.CompetenceNotarialTasks;
            target.CompetenceFinancialAudit = source.CompetenceFinancialAudit;

            target.PartnerId = source.PartnerId;
            target.PartnerNo = source.PartnerNo;
            target.PartnerName = source.PartnerName;

            target.UstId = source.UstId;
        }

        /// <summary>
        /// Records the current time under TransAllClientsOk only after a client transfer with no
        /// filter whose result is still successful. A canceled, filtered or failed run leaves the
        /// previous stamp in place.
        /// </summary>
        private void SetPropertyTransAllClientsOk(DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.SetPropertyTransAllClientsOk, null, Namespace.TraceCategory, this))
            {
                try
                {
                    if (dataTransferOptions.Clients && dataTransferOptions.FilterClients.NoFilter && transferResult.ResultCode == ResultCode.Success)
                    {
                        const string propertyName = "TransAllClientsOk";
                        PropertyPersistenceService.SetPropertyDateTimeNow(propertyName);
                    }
                }
                catch (Exception ex)
                {
                    // A failure to write the stamp is only a warning; the transferred clients stay
                    // counted.
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.ClientMasterDataTransferManagerModule.SetPropertyTransAllClientsOk,
                                                                                  Namespace.TraceCategory, transferResult, null,
                                              "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_SetPropertyTransAllClientsOk_Error", ex, false, "TransAllClientsOk");
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }
        #endregion Common Save

        #region TransferClientAsXml

        /// <summary>
        /// Reads the TransClientXml property with 1 as default; only the value 1 selects the XML
        /// batch path, and any other value selects the per-client path.
        /// </summary>
        private bool TransferClientAsXml()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.TransferClientAsXml, null, Namespace.TraceCategory, this))
            {
                try
                {
                    const string propertyName = "TransClientXml";
                    const int defaultValue = 1;
                    const bool forceValue = true;
                    bool value = PropertyPersistenceService.GetProperty(propertyName, defaultValue, forceValue) == 1;
                    // The decision is attached to the recorder scope as its return value.
                    scope.SetScopeReturnValue(value);
                    return value;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.TransferClientAsXml, Namespace.TraceCategory, ex);
                    // System exceptions propagate unchanged; any other failure is rethrown as a
                    // business exception, which ExecuteMasterDataTransfer records as an error.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("Value 'TransClientXml' could not be read from table 'u_dms_eigenschaften'!", ex);
                }
            }
        }

        /// <summary>
        /// Reads the ClientPackSizeXml property with a default of 10000 clients per XML batch;
        /// errors are handled as in TransferClientAsXml.
        /// </summary>
        private int PackageSizeXml()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.PackageSizeXml, null, Namespace.TraceCategory, this))
            {
                try
                {
                    const string propertyName = "ClientPackSizeXml";
                    const int defaultValue = 10000;
                    const bool forceValue = true;
                    int value = PropertyPersistenceService.GetProperty(propertyName, defaultValue, forceValue);
                    scope.SetScopeReturnValue(value);
                    return value;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("Value 'ClientPackSizeXml' could not be read from table 'u_dms_eigenschaften'!", ex);
                }
            }
        }

        /// <summary>
        /// Wraps every client in a ClientXml and serializes the list to one XML string, without an
        /// XML declaration and without namespace declarations. A null list yields the XML of an
        /// empty list.
        /// </summary>
        public string ClientListToXml(IEnumerable<IClient> clientList)
        {
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.ClientMasterDataTransferManagerModule.ClientListToXml, null, Namespace.TraceCategory, this))
            {
                string xmlString;
                IList<ClientXml> clientXmlList = new List<ClientXml>();
                if (clientList == null)
                {
                    clientList = new List<IClient>(0);
                }
                foreach (IClient client in clientList)
                {
                    var clientXml = new ClientXml(client);
                    clientXmlList.Add(clientXml);
                }

                try
                {
                    using (var stringwriter = new StringWriter(CultureInfo.InvariantCulture))
                    {
                        var xws = new XmlWriterSettings();
                        // OmitXmlDeclaration drops the leading declaration, and turning
                        // CheckCharacters off lets characters that are not valid in XML be written
                        // instead of failing the serialization.
                        xws.OmitXmlDeclaration = true;
                        xws.CheckCharacters = false;
                        var namespaces = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                        // adding its default xsi and xsd declarations.
                        namespaces.Add("", "");

                        var serializer = new XmlSerializer(typeof(List<ClientXml>));
                        XmlWriter writer = XmlWriter.Create(stringwriter, xws);
                        serializer.Serialize(writer, clientXmlList, namespaces);
                        xmlString = stringwriter.ToString();
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(Reasons.Failure, OpCodes.ClientMasterDataTransferManagerModule.ClientListToXml, Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    // Any non-system failure becomes a business exception, which then reaches the
                    // catch of SaveClientPackageAsXml.
                    throw new DmsAppComponentsBusinessException("Error while generate xml for clients.", ex);
                }
                return xmlString;
            }
        }
        #endregion

        #endregion Private Methods
    }
}
