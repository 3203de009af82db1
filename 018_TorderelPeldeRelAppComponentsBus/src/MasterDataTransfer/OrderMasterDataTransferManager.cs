/*
 * Copies order records read from an accounting data provider into the document management store,
 * either for one year number or for filtered batches. ExecuteMasterDataTransfer picks the
 * single-number path or TransferMultipleOrders, which runs each selected filter in turn. Each
 * filter opens a reader per order type, Client first and then Manage, and hands it to
 * TransferOrder or TransferOrders. Every order has its company, branch, subject group, cost centre
 * and client swapped for cached instances, and is then either compared and inserted or updated one
 * by one, or buffered into XML packages for a bulk save. Partial TransferResult objects are merged
 * upward with AddResult, cancellation is read from the wait dialog's token, and all services are
 * resolved lazily from the work item.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
    using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes;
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
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    [Service(typeof(IOrderMasterDataTransferManager))]
    public sealed class OrderMasterDataTransferManager : IOrderMasterDataTransferManager
    {
        #region Private Members

        /// <summary>
        /// Work item whose service collection supplies every dependency of this class; it is the
        /// only state set at construction.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Backing fields for the lazy properties below. Each stays null until its property is
        /// first read and is then reused for the life of this instance, so a manager resolves each
        /// service at most once per successful lookup.
        /// </summary>
        private IResourceDataManager _resourceDataManager;
        private IOrderDataProvider _orderDataProvider;
        private ICaseFilePersistenceService _caseFilePersistenceService;
        private IClientPersistenceService _clientPersistenceService;
        private IOrderPersistenceService _orderPersistenceService;
        private IPropertyPersistenceService _propertyPersistenceService;
        private IConfigurationService _configurationService;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        private IMasterDataTransferCacheManager _masterDataTransferCacheManager;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <c>OrderMasterDataTransferManager</c>-Klasse.
        /// </summary>
        public OrderMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            // Only the work item is stored here. No service is resolved yet, so a missing
            // registration surfaces on first use of a property rather than when the manager is
            // built.
            this.workItem = workItem;
        }
        #endregion

        #region Private Properties

        private IResourceDataManager ResourceDataManager
        {
            // Resolves the service on the first read and caches it in the field; every property
            // below follows the same pattern. There is no locking, so two threads reading a
            // property at the same moment may both call Get, and the last assignment wins.
            get { return this._resourceDataManager ?? (this._resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }

        private IClientPersistenceService ClientPersistenceService
        {
            get { return this._clientPersistenceService ?? (this._clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true)); }
        }

        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return this._caseFilePersistenceService ?? (this._caseFilePersistenceService = workItem.Services.Get<ICaseFilePersistenceService>(true)); }
        }

        private IOrderPersistenceService OrderPersistenceService
        {
            get { return this._orderPersistenceService ?? (this._orderPersistenceService = workItem.Services.Get<IOrderPersistenceService>(true)); }
        }

        private IPropertyPersistenceService PropertyPersistenceService
        {
            get { return this._propertyPersistenceService ?? (this._propertyPersistenceService = workItem.Services.Get<IPropertyPersistenceService>(true)); }
        }

        private IOrderDataProvider OrderDataProvider
        {
            get { return this._orderDataProvider ?? (this._orderDataProvider = workItem.Services.Get<IOrderDataProvider>(true)); }
        }

        private IConfigurationService ConfigurationService
        {
            get { return this._configurationService ?? (this._configurationService = workItem.Services.Get<IConfigurationService>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return this._protocolMasterDataTransferManager ?? (this._protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        private IMasterDataTransferCacheManager MasterDataTransferCacheManager
        {
            get { return this._masterDataTransferCacheManager ?? (this._masterDataTransferCacheManager = this.workItem.Services.Get<IMasterDataTransferCacheManager>(true)); }
        }

        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// Transfer master data of type orders to the database.
        /// </summary>
        /// <param name="waitingDialog">WaitDialog</param>
        /// <param name="dataTransferOptions">DataTransferOptions</param>
        /// <param name="dataTransferResult">DataTransferResult</param>
        /// <returns>TransferResult</returns>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            // The recorder scope spans the whole call and is closed by the using block on every
            // return path, including the early returns and the catch paths below.
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, this))
            {
                // This check sits outside the try, so a null options object reaches the caller as
                // an exception instead of being turned into an error entry in the returned result.
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");
                // The aggregate handed back on every path. When an exception is caught below, the
                // protocol call writes the error into this object and it is returned after the
                // catch blocks.
                var transferResult = new TransferResult();

                try
                {
                    // With the Orders option switched off nothing is read or written, and an empty
                    // result is returned without any protocol entry.
                    if (!dataTransferOptions.Orders)
                    {   // keine Vorgänge zu transferieren
                        return transferResult;
                    }
                    // From here on the filter object is required. Because this check is inside the
                    // try, a null FilterOrders ends in one of the catch blocks below rather than
                    // escaping directly.
                    Guard.ArgumentNotNull(dataTransferOptions.FilterOrders, "DataTransferOptions.FilterOrders");

                    // A specific order takes precedence over every other filter flag: when it is
                    // set, TransferMultipleOrders is never called, so the year, changed, client
                    // and list filters are ignored even if their flags are also set.
                    if (dataTransferOptions.FilterOrders.SpecificOrder)
                    {   // einzelner Vorgang (über Suche "Datensatz Finden"
                        // A null or empty year number yields an empty result with no protocol
                        // entry and no reader opened.
                        if (string.IsNullOrEmpty(dataTransferOptions.FilterOrders.SearchYearNumber))
                        {   // Methodenparameter falsch
                            return transferResult;
                        }

                        // The single transfer builds its own result, which is merged into the
                        // aggregate so the caller receives one object whatever path ran.
                        TransferResult singleTransfer =
                            this.TransferSingleOrder(waitingDialog, dataTransferOptions,
                                dataTransferOptions.FilterOrders.SearchYearNumber,
                                dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        transferResult.AddResult(singleTransfer);

                        return transferResult;
                    }

                    // The aggregate created above is passed in, filled by TransferMultipleOrders
                    // and returned by it, so the caller gets the same instance either way.
                    return this.TransferMultipleOrders(waitingDialog, dataTransferOptions, transferResult, dataTransferResult);
                }
                catch (DmsAppComponentsBusinessException e)
                {
                    // Business exceptions are protocolled and recorded in transferResult;
                    // execution then falls through to the final return, so the caller sees the
                    // error only through the result.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OrderMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_Result_Error"
                        );
                }
                catch (Exception e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OrderMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_Result_Error"
                        );

                    // Other exceptions are recorded the same way. Only those that
                    // IsSystemException classes as system exceptions are rethrown; all others end
                    // as an error inside the returned result.
                    if (e.IsSystemException())
                    {
                        throw;
                    }
                }

                return transferResult;
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Looks up one year number, first among Client orders and, only if that did not succeed,
        /// among Manage orders. The specific header is written only when SpecificOrder is set;
        /// TransferOrdersForYearNumbers calls this with that flag off, so the per-number header and
        /// the single-transfer counts inside TransferOrder are skipped and the list caller writes
        /// one summary instead. The dialog may be null, in which case no progress text is shown and
        /// no cancellation is seen here.
        /// </summary>
        private TransferResult TransferSingleOrder(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, string yearNumber, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, this))
            {
                if (dataTransferOptions.FilterOrders.SpecificOrder)
                {
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Single");
                }

                bool orderTransferred = false;

                var transferResult = new TransferResult();

                // Read once from configuration and used for both readers, so the Client and Manage
                // lookups use the same format for the responsible employee or partner.
                FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner =
                    this.ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterSpecificOrder(OrderType.Client,
                    formatTypeResponsibleEmployeeOrPartner,
                    yearNumber))
                {
                    // Count is taken before any record is processed. More than one hit is only
                    // logged as information; TransferOrder writes just the first record the reader
                    // returns.
                    long anzahl = orderDataReader.Count();
                    if (anzahl > 0)
                    {
                        if (anzahl > 1)
                        {
                            DmsRecorder.RecordInformation(Reasons.RecorderLogically, OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, "Client:Order exists more then once: {0} - YearNumber: {1}", anzahl, yearNumber);
                        }

                        string waitingSubText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        TransferResult singleTransfer = this.TransferOrder(waitingDialog, dataTransferOptions, waitingSubText, orderDataReader,
                            refreshReferencedDataFromDataProvider, dataTransferResult);

                        transferResult.AddResult(singleTransfer);
                        // Only a Success code marks the number as transferred. Any other code
                        // leaves the flag false, so the Manage lookup below is still tried.
                        if (singleTransfer.ResultCode == ResultCode.Success)
                        {
                            orderTransferred = true;
                        }
                    }
                }

                // Returns early when the Client lookup worked or when the merged result no longer
                // allows further work, so the Manage reader is never opened in either case.
                if (orderTransferred || !transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                // The same lookup for Manage orders. A number present in both types is written
                // only once, from the Client reader, because a successful Client transfer returned
                // above.
                using (var orderDataReader = OrderDataProvider.CreateReaderFilterSpecificOrder(OrderType.Manage,
                    formatTypeResponsibleEmployeeOrPartner,
                    yearNumber))
                {
                    long anzahl = orderDataReader.Count();
                    if (anzahl > 0)
                    {
                        if (anzahl > 1)
                        {
                            DmsRecorder.RecordInformation(Reasons.RecorderLogically, OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, "Manage:Order exists more then once: {0} - YearNumber: {1}", anzahl, yearNumber);
                        }

                        string waitingSubText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        TransferResult singleTransfer =
                            this.TransferOrder(waitingDialog, dataTransferOptions, waitingSubText, orderDataReader,
                                refreshReferencedDataFromDataProvider, dataTransferResult);

                        transferResult.AddResult(singleTransfer);
                        if (singleTransfer.ResultCode == ResultCode.Success)
                        {
                            orderTransferred = true;
                        }
                    }
                }

                // Neither reader produced a Success. The counts are set to one attempted and zero
                // transferred, and a warning naming the year number is protocolled. Example: a
                // number found in neither type gives Count() of 0 twice, TransferOrder is never
                // called, the flag stays false, and the result reports 1 of which 0 succeeded.
                if (!orderTransferred)
                {
                    transferResult.SetCounts(1, 0);
                    ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, transferResult, null, this.GetBez(yearNumber)
                        );
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Runs the chosen filters one after another into the caller's aggregate. NoFilter
        /// transfers everything and returns at once, ignoring the other flags. Otherwise the year,
        /// changed, case-file, single-client, number-list and client-list filters each run when
        /// their flag and value are set, so several can be combined; an order matching two filters
        /// is read and saved twice. After the year, changed and case-file steps the aggregate is
        /// checked and the method returns when further work is not allowed.
        /// </summary>
        private TransferResult TransferMultipleOrders(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferMultipleOrders, Namespace.TraceCategory, this))
            {
                try
                {
                    // One format value read from configuration serves every reader opened by the
                    // filters below, so all filters of one run use the same setting.
                    FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner =
                        ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();
                    // With no filter the header is written and TransferAllOrders, which also
                    // stores the completion timestamp, does the whole job; the return inside the
                    // try still runs the finally block below.
                    if (dataTransferOptions.FilterOrders.NoFilter)
                    {   // keine Filter
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_All");

                        TransferResult allOrderstransfer = this.TransferAllOrders(waitingDialog, formatTypeResponsibleEmployeeOrPartner,
                            dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        transferResult.AddResult(allOrderstransfer);
                        return transferResult;
                    }
                    // FilterOrderYear is nullable; Value is read only after this null check, and
                    // the year is passed both into the protocol header and to the reader.
                    if (dataTransferOptions.FilterOrders.FilterOrderYear != null)
                    {   // Filter Geschäftsjahr
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_OrderYear", 0, dataTransferOptions.FilterOrders.FilterOrderYear.Value);

                        int year = dataTransferOptions.FilterOrders.FilterOrderYear.Value;
                        TransferResult allOrderstransfer = TransferAllOrderFilterOrderYear(waitingDialog, formatTypeResponsibleEmployeeOrPartner,
                            year, dataTransferOptions.RefreshReferencedDataFromDataProvider,
                            dataTransferResult);
                        transferResult.AddResult(allOrderstransfer);
                    }
                    // This check follows the year step even when the year filter did not run; in
                    // that case it tests the aggregate as it arrived from the caller.
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }
                    if (dataTransferOptions.FilterOrders.ChangesSinceLastTransfer)
                    {   // Änderung seit letzte Datentransfer
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Changed");

                        TransferResult oOrdersChangedTransfer = this.TransferChangedOrders(waitingDialog, formatTypeResponsibleEmployeeOrPartner,
                            dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        transferResult.AddResult(oOrdersChangedTransfer);
                    }
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    if (dataTransferOptions.FilterOrders.ReferencingCaseFile)
                    {   // Vorgangsreferenz
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_HavingCaseFile");

                        TransferResult allOrderstransfer = this.TransferAllOrderFilterHavingCaseFile(waitingDialog,
                            formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        transferResult.AddResult(allOrderstransfer);
                    }
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    // The single-client filter needs both the flag and a non-empty Guid;
                    // Guid.Empty disables it even when ReferencingClient is set.
                    if (dataTransferOptions.FilterOrders.ReferencingClient &&
                        dataTransferOptions.FilterOrders.SearchClientGuid != Guid.Empty)
                    {   // Mandantenreferenz
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_All");

                        TransferResult clientTransfer = this.TransferOrdersReferencingClient(waitingDialog,
                            formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterOrders.SearchClientGuid, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                        transferResult.AddResult(clientTransfer);
                    }
                    // The number list must be non-null and non-empty; Any() on a null list would
                    // throw, so the null test must come first in this condition.
                    if (dataTransferOptions.FilterOrders.SpecificOrderList &&
                        dataTransferOptions.FilterOrders.SearchYearNumberList != null &&
                        dataTransferOptions.FilterOrders.SearchYearNumberList.Any())
                    {   // speziell Liste Geschäftsjahr-Nr.
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Multi");

                        TransferResult yearNumberTransfer = this.TransferOrdersForYearNumbers(waitingDialog, dataTransferOptions, dataTransferResult);
                        transferResult.AddResult(yearNumberTransfer);
                    }
                    // Same rule for the client Guid list: a null or empty list is skipped without
                    // writing a header.
                    if (dataTransferOptions.FilterOrders.ReferencingClientList &&
                        dataTransferOptions.FilterOrders.SearchClientGuidList != null &&
                        dataTransferOptions.FilterOrders.SearchClientGuidList.Any())
                    {   // speziell Liste Mandanten-Guids
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Multi");

                        TransferResult clientTransfer = this.TransferOrdersForReferencingClients(waitingDialog,
                            dataTransferOptions, formatTypeResponsibleEmployeeOrPartner, dataTransferResult);
                        transferResult.AddResult(clientTransfer);
                    }
                }
                finally
                {
                    // The finally block also runs on the early returns and when an exception
                    // leaves the try. Redundant order relations of case files are refreshed once
                    // for the whole run, and only when the aggregate reports at least one
                    // successful order.
                    if (transferResult.CountSuccessful > 0)
                    {   // es wurde etwas gelesen/geschrieben
                        CaseFilePersistenceService.RefreshRedundantRelationOrders();
                    }
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Chooses between bulk XML saving and per-order saving in TransferOrders. It returns true
        /// only when the TransOrderXml property reads exactly 1; any other number selects the
        /// per-order path. It is called again for every reader TransferOrders handles, so the
        /// choice can differ between readers of one run.
        /// </summary>
        private bool TransferOrderAsXml()
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrderAsXml, Namespace.TraceCategory, this))
            {
                try
                {
                    bool value = this.PropertyPersistenceService.GetProperty("TransOrderXml", 1, true) == 1;
                    // The decision is stored as the scope's return value so that it appears in the
                    // performance trace.
                    recorderScope.SetScopeReturnValue(value);
                    return value;
                }
                catch (Exception e)
                {
                    // Read errors are recorded first. System exceptions then propagate unchanged,
                    // and every other exception is wrapped in a business exception, so
                    // TransferOrders stops before reading any further orders from that reader.
                    DmsRecorder.RecordError(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrderAsXml, Namespace.TraceCategory, e);

                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("Value 'TransOrderXml' could not be read from table 'u_dms_eigenschaften'!", e);
                }
            }
        }

        /// <summary>
        /// Returns the package size for the XML path, read from OrderPackSizeXml with 10000 passed
        /// alongside the key. The value is both the capacity of each buffer and the count at which
        /// TransferOrders flushes. Because the check runs after each add, a value of 0 or 1 makes
        /// every order its own package. Read errors are handled exactly as in TransferOrderAsXml.
        /// </summary>
        private int PackageSizeXml()
        {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, this))
            {
                try
                {
                    int value = this.PropertyPersistenceService.GetProperty("OrderPackSizeXml", 10000, true);
                    recorderScope.SetScopeReturnValue(value);
                    return value;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, e);

                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("Value 'OrderPackSizeXml' could not be read from table 'u_dms_eigenschaften'!", e);
                }
            }
        }

        /// <summary>
        /// Turns a list of orders into one XML string for OrderPersistenceService.SaveOrders. Each
        /// IOrder is wrapped in an OrderXml, because XmlSerializer cannot serialize an interface
        /// type, and the wrappers are serialized as List&lt;OrderXml&gt;. A null list is treated as
        /// empty and gives a root element with no children. Serialization errors are recorded;
        /// system exceptions propagate and all others are wrapped in a business exception.
        /// </summary>
        public string OrderListToXml(IEnumerable<IOrder> orderList)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.OrderListToXml, Namespace.TraceCategory, this))
            {
                string result;
                IList<OrderXml> normalizedOrders = new List<OrderXml>();

                if (orderList == null)
                {
                    orderList = new List<IOrder>(0);
                }

                foreach (IOrder order in orderList)
                {
                    var orderNormalized = new OrderXml(order);
                    normalizedOrders.Add(orderNormalized);
                }

                try
                {
                    using (var buffer = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // No XML declaration is written, and with CheckCharacters off characters
                        // that are not valid in XML are written out instead of raising an
                        // exception during serialization.
                        XmlWriterSettings settings = new XmlWriterSettings()
                        {
                            OmitXmlDeclaration = true,
                            CheckCharacters = false
                        };
                        var normalizedOrdersNamespace = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                        // adding its default xsi and xsd namespace declarations to the root
                        // element.
                        normalizedOrdersNamespace.Add("", "");
                        var sz = new XmlSerializer(typeof(List<OrderXml>));
                        XmlWriter writer = XmlWriter.Create(buffer, settings);
                        sz.Serialize(writer, normalizedOrders, normalizedOrdersNamespace);
                        // The writer has written into the StringWriter, whose whole content
                        // becomes the result; the serializer is created per call, so each package
                        // builds a fresh serializer.
                        result = buffer.ToString();
                    }
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(Reasons.RecorderZeroCase, OrderMasterDataTransferManagerModule.OrderListToXml, Namespace.TraceCategory, e);

                    if (e.IsSystemException())
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("Error while generate xml for orders.", e);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns true and marks the given result CanceledByUser when the dialog's token has been
        /// cancelled. A null dialog never reports a cancel, so nested calls that receive null run
        /// to the end and are interrupted only by the loop of their caller.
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
        /// A null dialog is accepted and ignored; nested calls receive null so the outer counter
        /// text stays visible instead of being overwritten.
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
        /// Transfers every Client order and then every Manage order. The Manage pass is skipped
        /// when the Client pass left the aggregate in a state that does not allow further work;
        /// that early return also skips SetPropertyTransAllOrdersOk, so the completion timestamp is
        /// written only after both passes ran, and then only for a Success code.
        /// </summary>
        private TransferResult TransferAllOrders(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferAllOrders, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                using (var orderDataReader = OrderDataProvider.CreateReaderAllOrders(OrderType.Client,
                    formatTypeResponsibleEmployeeOrPartner))
                {
                    // Progress and protocol header texts come from the resource store; the header
                    // is written by TransferOrders before it reads the first record.
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClient_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    string protokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");

                    TransferResult clientTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(clientTransfer);
                }

                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                using (var orderDataReader = OrderDataProvider.CreateReaderAllOrders(OrderType.Manage,
                    formatTypeResponsibleEmployeeOrPartner))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManage_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    string protokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", "Torderel.PeldeRel.AppComponents.Resources");
                    TransferResult manageTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(manageTransfer);
                }

                // Called with the merged result of both passes, so any non-Success code from
                // either pass prevents the timestamp from being stored.
                this.SetPropertyTransAllOrdersOk(transferResult);

                return transferResult;
            }
        }

        /// <summary>
        /// Same two-pass scheme as TransferAllOrders, restricted to one year. The year is inserted
        /// into each progress text with string.Format; no completion timestamp is written here.
        /// </summary>
        private TransferResult TransferAllOrderFilterOrderYear(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, int year, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferAllOrderFilterOrderYear, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterOrderYear(OrderType.Client,
                    formatTypeResponsibleEmployeeOrPartner,
                    year))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientOrderYear_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    waitingSubText = string.Format(waitingSubText, year);
                    string protokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");
                    TransferResult clientTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(clientTransfer);
                }

                // Stops before the Manage pass when the Client pass does not allow further work,
                // for example after a cancel.
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterOrderYear(OrderType.Manage,
                    formatTypeResponsibleEmployeeOrPartner,
                    year))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageOrderYear_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    waitingSubText = string.Format(waitingSubText, year);
                    string ProtokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", "Torderel.PeldeRel.AppComponents.Resources");
                    TransferResult manageTransfer = this.TransferOrders(waitingDialog, ProtokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(manageTransfer);
                }
                return transferResult;
            }
        }

        /// <summary>
        /// Only one pass: the reader from CreateReaderFilterAllOrderTypeClientHavingCaseFile takes
        /// no order type, so no Manage reader is opened here and no second check is needed.
        /// </summary>
        private TransferResult TransferAllOrderFilterHavingCaseFile(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferAllOrderFilterHavingCaseFile, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterAllOrderTypeClientHavingCaseFile(formatTypeResponsibleEmployeeOrPartner))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientHavingCaseFile_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    string protokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");
                    TransferResult clientTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(clientTransfer);
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Transfers changed orders, Client first and Manage second, with the same stop check
        /// between the passes as the other two-pass methods.
        /// </summary>
        private TransferResult TransferChangedOrders(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferChangedOrders, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterChangedOrders(OrderType.Client,
                    formatTypeResponsibleEmployeeOrPartner))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientChanged_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    string protokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");
                    TransferResult oClientTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(oClientTransfer);
                }

                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterChangedOrders(OrderType.Manage,
                    formatTypeResponsibleEmployeeOrPartner))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageChanged_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    string protokolHeader = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", "Torderel.PeldeRel.AppComponents.Resources");
                    TransferResult oManageTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(oManageTransfer);
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Transfers Client and then Manage orders of one client. When no client exists for the
        /// Guid, a fresh result is returned without opening a reader and without any protocol
        /// entry. The client's display name is built once and inserted into both progress texts and
        /// both protocol headers.
        /// </summary>
        private TransferResult TransferOrdersReferencingClient(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clientGuid, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrdersReferencingClient, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                IClient client = ClientPersistenceService.GetClientByGuid(clientGuid);
                if (client == null)
                {
                    return transferResult;
                }

                string clientBezName = client.GetBez(ResourceDataManager);

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterClient(OrderType.Client,
                    formatTypeResponsibleEmployeeOrPartner,
                    clientGuid))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientReferencingClient_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    waitingSubText = string.Format(waitingSubText, clientBezName);
                    string protokolHeader =
                        string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header_HavingSpecificClient", "Torderel.PeldeRel.AppComponents.Resources"), clientBezName);
                    TransferResult clientTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(clientTransfer);
                }

                // The Manage pass is skipped when the Client pass does not allow further work; the
                // dialog passed in may be null when called from the client-list loop.
                if (!transferResult.CheckContinueWorkAllowed())
                {
                    return transferResult;
                }

                using (var orderDataReader = OrderDataProvider.CreateReaderFilterClient(OrderType.Manage,
                    formatTypeResponsibleEmployeeOrPartner, clientGuid))
                {
                    string waitingSubText =
                        ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageReferencingClient_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    waitingSubText = string.Format(waitingSubText, clientBezName);
                    string protokolHeader =
                        string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header_HavingSpecificClient", "Torderel.PeldeRel.AppComponents.Resources"), clientBezName);
                    TransferResult manageTransfer = this.TransferOrders(waitingDialog, protokolHeader, waitingSubText, orderDataReader,
                        refreshReferencedDataFromDataProvider, dataTransferResult);
                    transferResult.AddResult(manageTransfer);
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Transfers each year number of the list through TransferSingleOrder and writes one
        /// summary for the list. The loop checks for a cancel before each number, and the cancel is
        /// recorded on this method's result, which is then merged into the caller's aggregate.
        /// </summary>
        private TransferResult TransferOrdersForYearNumbers(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrdersForYearNumbers, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                IEnumerable<string> yearNumbers = dataTransferOptions.FilterOrders.SearchYearNumberList;
                // The list is materialized once because it is used both for the count and for the
                // loop; an array input is used as it is without copying.
                var allYearNumbers = yearNumbers as string[] ?? yearNumbers.ToArray();

                int workInProgress = 0;
                int allYearNumbersCount = allYearNumbers.Count();
                int successfulCount = 0;
                string waitingSubText =
                    ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientSpecificYearNumbers_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                foreach (string yearNumber in allYearNumbers)
                {
                    if (this.CheckWaitingCanceled(waitingDialog, transferResult))
                    {
                        break;
                    }

                    workInProgress++;
                    // Progress text for, e.g., the third of ten numbers reads the resource text
                    // followed by "3 von 10".
                    this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, workInProgress, allYearNumbersCount));

                    // A null dialog keeps the single transfer from overwriting this counter text
                    // and from reacting to a cancel itself.
                    TransferResult singleTransfer = TransferSingleOrder(null, dataTransferOptions, yearNumber,
                        dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
                    // Only a Success code is counted; warnings and not-found numbers still add
                    // their results to the aggregate below.
                    if (singleTransfer.ResultCode == ResultCode.Success)
                    {
                        successfulCount++;
                    }

                    transferResult.AddResult(singleTransfer);
                }

                // The summary compares successes with the full list length, even after a cancel.
                // Example: ten numbers, cancelled before the fifth, four of the first four
                // succeeded gives 4 of 10.
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OrderMasterDataTransferManagerModule.TransferOrdersForYearNumbers, Namespace.TraceCategory, transferResult, successfulCount, allYearNumbersCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder");

                return transferResult;
            }
        }

        /// <summary>
        /// Transfers the orders of each listed client through TransferOrdersReferencingClient.
        /// There is no summary at the end, because each inner TransferOrders call already writes
        /// its own counts; the loop only shows progress and honours a cancel before each client.
        /// </summary>
        private TransferResult TransferOrdersForReferencingClients(IWaitDialog waitingDialog,DataTransferOptions dataTransferOptions, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrdersForReferencingClients, Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();

                IEnumerable<Guid> clientGuids = dataTransferOptions.FilterOrders.SearchClientGuidList;

                var allClientGuids = clientGuids as Guid[] ?? clientGuids.ToArray();
                int workInProgress = 0;
                int allClientGuidsCount = allClientGuids.Count();
                string waitingSubText =
                    ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllReferencingClientGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                foreach (Guid clientGuid in allClientGuids)
                {
                    if (this.CheckWaitingCanceled(waitingDialog, transferResult))
                    {
                        break;
                    }

                    workInProgress++;
                    this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, workInProgress, allClientGuidsCount));

                    TransferResult singleTransfer = TransferOrdersReferencingClient(null,
                        formatTypeResponsibleEmployeeOrPartner,
                        clientGuid,
                        dataTransferOptions.RefreshReferencedDataFromDataProvider,
                        dataTransferResult);
                    transferResult.AddResult(singleTransfer);
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Protocol label for a year number; a null or blank number gives an empty string, so the
        /// resource text is not formatted.
        /// </summary>
        private string GetBez(string yearNumber)
        {
            if (string.IsNullOrWhiteSpace(yearNumber))
            {
                return string.Empty;
            }

            return string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOrder", "Torderel.PeldeRel.AppComponents.Resources"), yearNumber);
        }

        /// <summary>
        /// Same label built from an order; a null order or a blank YearNumber gives an empty
        /// string, which keeps the catch and finally blocks of the callers from failing on a
        /// missing order.
        /// </summary>
        private string GetBez(IOrder order)
        {
            if (order == null || string.IsNullOrWhiteSpace(order.YearNumber))
            {
                return string.Empty;
            }

            return string.Format(ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOrder", "Torderel.PeldeRel.AppComponents.Resources"), order.YearNumber);
        }

        /// <summary>
        /// Writes only the first order of the reader; used by the single-number lookup. The result
        /// starts as Success and is returned unchanged when nothing can be read. After saving, the
        /// order's redundant case-file relations are refreshed and the order is added to the cache.
        /// A DMS exception becomes a warning naming the order, other exceptions are rethrown, and
        /// when SpecificOrder is set the finally block writes the single-transfer protocol with the
        /// success flag, also before a rethrow.
        /// </summary>
        private TransferResult TransferOrder(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, string waitingSubText, IOrderDataReader orderDataReader, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrder, Namespace.TraceCategory, this))
            {
                if (dataTransferOptions.FilterOrders.SpecificOrder)
                {
                    // The header key follows the reader's order type, so a Client reader gets the
                    // Client header and every other type gets the Manage header.
                    string protokolHeaderKey = orderDataReader.OrderType == OrderType.Client
                        ? "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header"
                        : "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header";

                    ProtocolMasterDataTransferManager.HeaderObject(protokolHeaderKey);
                }

                var transferResult = new TransferResult(ResultCode.Success);

                var orderEqualityComparer = new OrderEqualityComparer();
                IOrder order = orderDataReader.GetFirst();

                if (order == null)
                {   // noch nichts gelesen
                    return transferResult;
                }

                // Count is checked after GetFirst, so a reader that returns a record but reports a
                // count of zero also ends here without writing anything.
                if (orderDataReader.Count() == 0)
                {
                    return transferResult;
                }

                bool orderTransferred = false;
                try
                {
                    this.SetWaitingSubText(waitingDialog, waitingSubText);

                    // The three steps run in this order; if saving throws, the relation refresh
                    // and the cache update are skipped and the flag stays false for the protocol
                    // in the finally block.
                    SaveOrderToDms(order, orderEqualityComparer, refreshReferencedDataFromDataProvider, dataTransferResult);
                    CaseFilePersistenceService.RefreshRedundantRelationOrderForOder(order);

                    MasterDataTransferCacheManager.AddOrderToSddCache(order);

                    orderTransferred = true;
                }
                catch (Exception e)
                {
                    if (e.IsDmsException())
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OrderMasterDataTransferManagerModule.TransferOrder, Namespace.TraceCategory, transferResult, e, GetBez(order)
                        );
                    }
                    else
                    {
                        throw;
                    }

                }
                finally
                {
                    if (dataTransferOptions.FilterOrders.SpecificOrder)
                    {
                        ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OrderMasterDataTransferManagerModule.TransferOrder, Namespace.TraceCategory, transferResult,
                            orderTransferred,
                            GetBez(order)
                            );
                    }
                }

                return transferResult;
            }
        }

        /// <summary>
        /// Reads every record of one reader and saves them either in XML packages or one at a time,
        /// depending on TransferOrderAsXml. A cancel is checked before each record; a DMS exception
        /// for one order is protocolled as a warning and the loop goes on with the next record,
        /// while any other exception ends the whole transfer. At the end the successful count is
        /// protocolled against the reader's total count.
        /// </summary>
        private TransferResult TransferOrders(IWaitDialog waitingDialog, string protokolHeaderText, string waitingSubText, IOrderDataReader orderDataReader, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, this))
            {
                ProtocolMasterDataTransferManager.HeaderObjectText(protokolHeaderText);

                var transferResult = new TransferResult(ResultCode.Success);

                string waitingSubStepText =
                    ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                this.SetWaitingSubText(waitingDialog, waitingSubStepText);

                var orderEqualityComparer = new OrderEqualityComparer();
                // GetFirst both tells whether anything was read and supplies the first record for
                // the loops below.
                IOrder order = orderDataReader.GetFirst();

                if (order == null)
                {   // noch nichts gelesen
                    // An empty reader writes zero of zero to the protocol and returns Success
                    // without reading the save-mode property.
                    ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder");
                    return transferResult;
                }

                bool writeInXmlBuffer = this.TransferOrderAsXml();

                int workInProgress = 0;
                // The total count feeds the progress text and the final summary, where it is cast
                // from long to int.
                long allOrdersCount = orderDataReader.Count();
                int successfulCount = 0;

                // The XML path resolves each order's referenced data and buffers it; nothing
                // reaches the store until a package is full or the loop ends.
                if (writeInXmlBuffer)
                {   // schnelles schreiben der Orders mittels Xml
                    int packageSize = this.PackageSizeXml();
                    int elementsInArray = 0;
                    waitingSubStepText =
                        this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AsXml_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    IList<IOrder> orderForXmlList = new List<IOrder>(packageSize);
                    while (order != null)
                    {
                        try
                        {
                            if (this.CheckWaitingCanceled(waitingDialog, transferResult))
                            {
                                // On a cancel the reader is given DeleteLastTimestampOnClose
                                // before the loop ends. Orders already buffered are still saved by
                                // the flush after the loop, so a cancel does not discard a partly
                                // filled package.
                                orderDataReader.DeleteLastTimestampOnClose = true;
                                break;
                            }

                            ++workInProgress;
                            this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, workInProgress, allOrdersCount));

                            // An error here, such as an unknown client, skips only this order: the
                            // add below does not run, so the order is never saved.
                            this.GetActualReferencedData(order, refreshReferencedDataFromDataProvider, dataTransferResult);

                            orderForXmlList.Add(order);
                            elementsInArray++;
                            // Example with a package size of 10000 and 25000 orders: packages are
                            // saved after the 10000th and 20000th order, and the remaining 5000
                            // are saved after the loop, giving three SaveOrders calls.
                            if (elementsInArray >= packageSize)
                            {
                                // The running count is passed in and the updated value comes back;
                                // a package that fails is not added to it.
                                successfulCount = SaveOrderPackageAsXml(waitingDialog, waitingSubStepText, 
                                    orderForXmlList, successfulCount, transferResult);

                                // A new buffer replaces the saved one and the counter restarts at
                                // zero for the next package.
                                orderForXmlList = new List<IOrder>(packageSize);
                                elementsInArray = 0;
                            }
                        }
                        catch (Exception e)
                        {
                            // DMS exceptions are protocolled as a warning for this order and the
                            // loop continues; all other exceptions leave the method at once.
                            if (e.IsDmsException())
                            {
                                this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, e, GetBez(order));
                            }
                            else
                            {
                                throw;
                            }
                        }

                        // GetNext sits after the try, so a failed order still advances the reader
                        // and the loop does not repeat the same record.
                        order = orderDataReader.GetNext();
                    }

                    // Saves the last, partly filled package; skipped when the order count was an
                    // exact multiple of the package size.
                    if (orderForXmlList.Any())
                    {
                        successfulCount = SaveOrderPackageAsXml(waitingDialog, waitingSubStepText,
                            orderForXmlList, successfulCount, transferResult);
                    }
                }
                else
                {
                    // The per-order path compares each order with the stored one, inserts or
                    // updates it, adds it to the cache and counts it.
                    while (order != null)
                    {
                        try
                        {
                            if (this.CheckWaitingCanceled(waitingDialog, transferResult))
                            {
                                orderDataReader.DeleteLastTimestampOnClose = true;
                                break;
                            }

                            ++workInProgress;
                            this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, workInProgress, allOrdersCount));
                            this.SaveOrderToDms(order, orderEqualityComparer, refreshReferencedDataFromDataProvider, dataTransferResult);
                            MasterDataTransferCacheManager.AddOrderToSddCache(order);
                            // Counted as successful even when SaveOrderToDms found the stored
                            // order equal and wrote nothing.
                            successfulCount++;
                        }
                        catch (Exception e)
                        {
                            if (e.IsDmsException())
                            {
                                this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, e, GetBez(order)
                                    );
                            }
                            else
                            {
                                throw;
                            }
                        }

                        order = orderDataReader.GetNext();
                    }
                }

                // The cast narrows the long count to int for the protocol call, and the same
                // summary is written whether the loop ended normally or on a cancel.
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, successfulCount, (int)allOrdersCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder");

                return transferResult;
            }
        }

        /// <summary>
        /// Saves one package: the orders are serialized to XML and passed to SaveOrders with the
        /// mode "transferxml", then added to the cache. It returns the running count plus the
        /// package size on success. On a DMS failure the whole package counts as failed, the XML is
        /// dumped through DumpXml, an error is protocolled and the count comes back unchanged;
        /// other exceptions are rethrown after the dump, so the caller must store the returned
        /// value.
        /// </summary>
        private int SaveOrderPackageAsXml(IWaitDialog waitingDialog, string waitingSubTextWrite, IList<IOrder> orderForXmlList, int countSuccessful, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.SaveOrderPackageAsXml, Namespace.TraceCategory, this))
            {
                // Starts empty so the dump in the catch block has a value even when serialization
                // itself failed.
                string orderAsXml = string.Empty;
                try
                {
                    SetWaitingSubText(waitingDialog, waitingSubTextWrite);

                    orderAsXml = OrderListToXml(orderForXmlList);
                    OrderPersistenceService.SaveOrders(orderAsXml, "transferxml");

                    // The count grows only after SaveOrders returned, so a failing package adds
                    // nothing.
                    countSuccessful += orderForXmlList.Count;
                    foreach (var order in orderForXmlList)
                    {
                        MasterDataTransferCacheManager.AddOrderToSddCache(order);
                    }
                }
                catch (Exception e)
                {
                    MasterDataTransferHelper.DumpXml("OrderXml", orderAsXml, e);
                    if (e.IsDmsException())
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OrderMasterDataTransferManagerModule.SaveOrderPackageAsXml, Namespace.TraceCategory, transferResult, e, null, "Schwerer Fehler bei der Übernahme der Aufträge!"
                            );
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
        /// Resolves the referenced data of the source order, then finds the stored order by year
        /// number, which is the match key. If one exists and the comparer finds a difference, its
        /// data is overwritten and updated; if it is equal, nothing is written. If none exists, a
        /// new order object is created, filled and inserted. The source order itself is changed by
        /// the reference lookup.
        /// </summary>
        private void SaveOrderToDms(IOrder order, OrderEqualityComparer orderComparer, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.SaveOrderToDms, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(order, "order");
                Guard.ArgumentNotNull(orderComparer, "orderComparer");

                string yearNumber = order.YearNumber;
                GetActualReferencedData(order, refreshDataFromDataProvider, dataTransferResult);

                // The lookup runs after GetActualReferencedData, so the comparison below sees the
                // cached company, branch, subject group, cost centre and client on the source
                // order.
                IOrder orderForDms = OrderPersistenceService.GetOrderByYearNumber(yearNumber); // Hole Order aus DMS-System, falls vorahnden
                if (orderForDms != null)
                {
                    if (!orderForDms.EqualsTo(order, orderComparer))
                    {
                        this.SetRelevantData(orderForDms, order); // Auftragsdaten
                        OrderPersistenceService.UpdateOrder(orderForDms); // Aktualisieren Auftrag
                    }
                }
                else
                {
                    // A new order object comes from the service provider and is filled entirely
                    // through SetRelevantData before the insert.
                    orderForDms = DmsServiceProvider.GetDto<IOrder>();
                    this.SetRelevantData(orderForDms, order); // Auftragsdaten
                    OrderPersistenceService.InsertOrder(orderForDms); // Eintragen Auftrag
                }
            }
        }

        /// <summary>
        /// Replaces the order's references with cached instances found by Guid. Company, Branch,
        /// SubjectGroup, CostCentre and Client must not be null, because their Guid is read
        /// directly. Only the company and client lookups receive the refresh flag, and only the
        /// client lookup receives the transfer result.
        /// </summary>
        private void GetActualReferencedData(IOrder order, bool refreshDataFromDataProvider,
            DataTransferResult dataTransferResult)
        {
            // holen aktuell referenzierte Daten
            order.Company = this.MasterDataTransferCacheManager.GetCompanyByGuid(order.Company.Guid, refreshDataFromDataProvider);

            order.Branch = MasterDataTransferCacheManager.GetBranchByGuid(order.Branch.Guid);
            order.SubjectGroup = MasterDataTransferCacheManager.GetSubjectGroupByGuid(order.SubjectGroup.Guid);
            order.CostCentre = MasterDataTransferCacheManager.GetCostCentreByGuid(order.CostCentre.Guid);

            string clientGuid = order.Client.Guid; // always set

            // A blank client Guid skips the lookup, and the client object read from the data
            // provider stays on the order.
            if (!string.IsNullOrWhiteSpace(clientGuid))
            {
                IClient client = MasterDataTransferCacheManager.GetClientByGuid(clientGuid, refreshDataFromDataProvider, dataTransferResult);
                // A missing client, or one whose Guid does not match, raises a business exception,
                // so this order is neither buffered nor saved by its caller.
                if (client == null || !client.Guid.GuidEquals(clientGuid))
                {
                    throw new DmsAppComponentsBusinessException("No client for caseFile from DataProvider! Guid: " + clientGuid);
                }

                order.Client = client;
            }
        }

        /// <summary>
        /// Stores the current date and time under TransAllOrdersOk, only when the full transfer
        /// ended with Success. DMS exceptions from the store are recorded and written as a warning
        /// into the result without being rethrown, so the transfer result still reaches the caller;
        /// every other exception propagates.
        /// </summary>
        private void SetPropertyTransAllOrdersOk(TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderPerformanceContext, OrderMasterDataTransferManagerModule.SetPropertyTransAllOrdersOk, Namespace.TraceCategory, this))
            {
                try
                {
                    // speichern in Tabelle Einstellung das der gesamte Lauf durch ist
                    if (transferResult.ResultCode == ResultCode.Success)
                    {
                        this.PropertyPersistenceService.SetPropertyDateTimeNow("TransAllOrdersOk");
                    }
                }
                catch (Exception e)
                {
                    if (e.IsDmsException())
                    {
                        DmsRecorder.RecordError(Reasons.RecorderZeroCase, OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, e);
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OrderMasterDataTransferManagerModule.SetPropertyTransAllOrdersOk, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_SetPropertyTransAllOrdersOk_Error", e, false, new object[] { "TransAllOrdersOk" });
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Copies everything the store needs from the source order onto the target and is used for
        /// both insert and update. On update, any field not listed in TransferOrderData or below
        /// keeps the value already stored. The Guard calls reject a null target or source before
        /// anything is written.
        /// </summary>
        private void SetRelevantData(IOrder target, IOrder source)
        {
            using (DmsRecorder.RecordScope(Reasons.RecorderLogically, OrderMasterDataTransferManagerModule.SetRelevantData, Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                // Both values are written on every insert and update, before the order data is
                // copied.
                target.SysModifyUser = "transfer";
                target.SysIndexState = 0;

                this.TransferOrderData(target, source);

                // The references assigned here are the cached instances that
                // GetActualReferencedData placed on the source order.
                target.Company = source.Company;
                target.Branch = source.Branch;
                target.SubjectGroup = source.SubjectGroup;
                target.CostCentre = source.CostCentre;

                target.Client = source.Client;
            }
        }

        /// <summary>
        /// Copies the scalar order fields one by one, including Guid, so the stored order takes the
        /// Guid of the source. YearNumber is copied too; on update it equals the number used for
        /// the lookup in SaveOrderToDms.
        /// </summary>
        private void TransferOrderData(IOrder target, IOrder source)
        {
            target.YearNumber = source.YearNumber;
            target.StateOfOrder = source.StateOfOrder;
            target.StateOfSettlement = source.StateOfSettlement;
            target.AssessmentYear = source.AssessmentYear;
            target.CreationDate = source.CreationDate;
            target.FiscalYear = source.FiscalYear;
            target.Name = source.Name;
            target.Type = source.Type;
            target.TypeGroup = source.TypeGroup;
            target.TypeGroupName = source.TypeGroupName;
            target.TypeName = source.TypeName;
            target.PartnerNumber = source.PartnerNumber;
            target.PartnerName = source.PartnerName;
            target.ResponsibleEmployee = source.ResponsibleEmployee;
            target.Guid = source.Guid;
        }
        #endregion Private Methods
    }
}
