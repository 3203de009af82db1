/*
 * Answers, for the installed setup, whether each kind of master data may be selected or
 * transferred, and turns those answers into DataTransferOptions for single or multiple records.
 * The Selectable and Possible checks read lazily resolved sources: the environment service for
 * installed components, the configuration service for the EO-comfort master data system, the
 * SysTorderel settings object for the scheme and the case-file sync date, and, in one date check,
 * the order data provider. Each check runs inside a recorder scope, and most of them hand their
 * result to that scope before returning. The CreateOptions builders call only the Possible checks,
 * never the Selectable ones, to decide which data types and filters to switch on. Apart from the
 * cached service references, no state is kept between calls.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

#endregion

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Services
{
    /// <summary>
    /// Service für die Umgebungsabhängigkeit des Kernel (Stamm- und Mandantendaten)
    /// </summary>
    [Service(typeof(IMasterDataTransferEnvironmentService))]
    public class MasterDataTransferEnvironmentService : IMasterDataTransferEnvironmentService
    {
        /// <summary>
        /// Backing fields for the lazy properties below. Each stays null until its property is
        /// first read. After that it holds the same reference for the life of this instance, so
        /// later calls reuse it instead of asking the work item or the configuration service again.
        /// </summary>
        private IEnvironmentService _environmentService;
        private IConfigurationService _configurationService;
        private ISysTorderel _sysTorderel;
        private IOrderDataProvider _orderDataProvider;

        /// <summary>
        /// Set once in the constructor. EnvironmentService, ConfigurationService and
        /// OrderDataProvider resolve through its Services collection, and SysTorderel goes through
        /// ConfigurationService. A null work item therefore shows up as a NullReferenceException at
        /// the first property read, not at construction.
        /// </summary>
        private WorkItem Workitem { get; set; }

        private IEnvironmentService EnvironmentService
        {
            // The null-coalescing assignment looks the service up on the first read only. Every
            // later read returns the cached field, so all checks in this instance talk to the same
            // environment service object.
            get { return _environmentService ?? (_environmentService = Workitem.Services.Get<IEnvironmentService>(true)); }
        }

        private IConfigurationService ConfigurationService
        {
            get { return _configurationService ?? (_configurationService = Workitem.Services.Get<IConfigurationService>(true)); }
        }

        private ISysTorderel SysTorderel
        {
            // Unlike the other properties, this one asks ConfigurationService rather than the work
            // item, so reading it first also triggers resolution of ConfigurationService. The
            // object returned by that first GetSysTorderel call is the one whose Scheme and
            // CaseFileSyncDate every later check reads.
            get { return _sysTorderel ?? (_sysTorderel = ConfigurationService.GetSysTorderel()); }
        }

        private IOrderDataProvider OrderDataProvider
        {
            // Only IsOrderTransferDateAvailable reads this property, and only after the EO-comfort
            // check has passed. On setups without that configuration the provider is therefore
            // never resolved.
            get { return _orderDataProvider ?? (_orderDataProvider = Workitem.Services.Get<IOrderDataProvider>(true)); }
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MasterDataTransferEnvironmentService" /> Klasse.
        /// </summary>
        /// <param name="workItem">Das WorkItem.</param>
        public MasterDataTransferEnvironmentService([ServiceDependency] WorkItem workItem)
        {
            // Only the work item is stored here. No service is looked up during construction, so
            // constructing the object never touches the services the checks depend on.
            Workitem = workItem;
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Unternehmen/Strukturen wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsCompaniesAndStructuresTransferSelectable()
        {
            // The using block ends the recorder scope whenever the method leaves, including on an
            // exception. The result is handed to the scope before the return so that the recorded
            // value equals the returned one. Selectable and Possible use the same condition for
            // companies and structures, so they can never disagree.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsCompaniesAndStructuresTransferSelectable, null, Namespace.TraceCategory, this))
            {
                //
                // Unternehmen/Strukturen sind wählbar, wenn die Unternehmensstrukturen-Komponente installiert ist
                //

                var returnValue = EnvironmentService.IsUnternehmensstrukturenInstalled();
                // Recording happens inside the scope, before it is disposed by the end of the
                // using block; once the scope has ended the value could no longer be attached to
                // it.
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Unternehmen/Strukturen möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsCompaniesAndStructuresTransferPossible()
        {
            // Every builder that involves companies and structures consults this method, not the
            // Selectable one. Because it only asks whether the component is installed, those
            // builders switch CompaniesAndStructures on exactly when the component is present.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsCompaniesAndStructuresTransferPossible, null, Namespace.TraceCategory, this))
            {
                //
                // Unternehmen/Strukturen sind übertragbar, wenn die Unternehmensstrukturen-Komponente installiert ist
                //

                var returnValue = EnvironmentService.IsUnternehmensstrukturenInstalled();
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Mandanten wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsClientTransferSelectable()
        {
            // C# string inequality is an ordinal, case-sensitive comparison, so any Scheme other
            // than exactly "02_RA" makes clients selectable, including null or a value that
            // differs only in case. Example: Scheme "01_STB" gives true, and "02_RA" gives false.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsClientTransferSelectable, null, Namespace.TraceCategory, this))
            {
                //
                // Mandanten sind wählbar, wenn die Schema-Einstellung nicht RA ist
                //

                var returnValue = SysTorderel.Scheme != "02_RA";
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Mandanten möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsClientTransferPossible()
        {
            // Possible is unconditional, unlike IsClientTransferSelectable. As a result every
            // client-based builder below always passes its early-return guard and always sets
            // Clients. CreateOptionsForMultipleCaseFilesWithClientAndOrder also always enables its
            // client part.
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsClientTransferPossible, null, Namespace.TraceCategory, this))
            {
                //
                // Mandaten sind im Kernel immer möglich
                //

                return true;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Mandantengruppen wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsClientGroupTransferSelectable()
        {
            // Constant false. Client groups are never offered for selection, whatever
            // IsClientGroupTransferPossible reports, and no builder in this class switches client
            // groups on.
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsClientGroupTransferSelectable, null, Namespace.TraceCategory, this))
            {
                //
                // Mandantengruppen sind im Kernel immer nicht wählbar
                //

                return false;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Mandantengruppen möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsClientGroupTransferPossible()
        {
            // Depends only on the EO-comfort master data system setting, the same call that
            // IsOrderTransferPossible makes. As long as that setting returns the same answer,
            // client groups and orders are transferable together or not at all.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsClientGroupTransferPossible, null, Namespace.TraceCategory, this))
            {
                //
                // Mandantengruppen sind nur bei EO-Konfiguration übertragbar
                //
                var returnValue = ConfigurationService.IsMasterDataSystemEoComfort();
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der POST-FRISTEN-UND-BESCHEIDE wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsPfbTransferSelectable()
        {
            // Selectable and Possible are identical for post, deadlines and notices: both return
            // whether that component is installed, asked again through the environment service on
            // each call.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsPfbTransferSelectable, null, Namespace.TraceCategory, this))
            {
                //
                // POST-FRISTEN-UND-BESCHEIDE sind wählbar, wenn die POST-FRISTEN-UND-BESCHEIDE-Komponente installiert ist
                //
                var returnValue = EnvironmentService.IsPostFristenUndBescheideInstalled();
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der POST-FRISTEN-UND-BESCHEIDE möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsPfbTransferPossible()
        {
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsPfbTransferPossible, null, Namespace.TraceCategory, this))
            {
                // Mirrors IsPfbTransferSelectable exactly. None of the option builders below
                // consults it, so it has no effect on the options they return.
                var returnValue = EnvironmentService.IsPostFristenUndBescheideInstalled();
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Sachbearbeiter/Empfängeradressen wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsAddressorRecipientsIndividualSelectable()
        {
            using (DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsAddressorRecipientsIndividualSelectable, null, Namespace.TraceCategory, this))
            {
                // Constant false. Handler and recipient addresses are never offered for selection,
                // even when IsAddressorRecipientsIndividualTransferPossible reports true.
                return false;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Sachbearbeiter/Empfängeradressen möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsAddressorRecipientsIndividualTransferPossible()
        {
            // Transfer depends only on the individual-tables component being installed. As with
            // the other pairs, this kind of data can be transferable while not being selectable.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsAddressorRecipientsIndividualTransferPossible, null, Namespace.TraceCategory, this))
            {
                //
                // Sachbearbeiter/Empfängeradressen sind übertragbar, wenn die Individuelle-Tabellen-Komponente installiert ist
                //

                var returnValue = EnvironmentService.IsIndividuelleTabellenInstalled();
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Akten wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsOrderTransferSelectable()
        {
            // Both conditions are evaluated and logged before they are combined, so the recorder
            // shows each part even when the first is false. Example: EO comfort true with Scheme
            // "02_RA" gives true && false = false, while IsOrderTransferPossible still returns
            // true for the same setup.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsOrderTransferSelectable, null, Namespace.TraceCategory, this))
            {
                //
                // Akten sind wählbar, wenn die Schema-Einstellung nicht RA und eine EO-Comfort-Konfiguration vorhanden ist
                //
                
                var isTorderelAnwaltNeu = ConfigurationService.IsMasterDataSystemEoComfort();
                scope.RecordInformation("Is master data system EO-comfort?: {0}", isTorderelAnwaltNeu);

                // Same ordinal comparison as in IsClientTransferSelectable; a null Scheme counts
                // as not "02_RA".
                var isNoRA = SysTorderel.Scheme != "02_RA";
                scope.RecordInformation("Scheme is not lawyer?: {0}", isNoRA);

                // Plain conjunction of two values that are already computed, so no call is skipped
                // here, unlike a short-circuit written directly over the two service calls.
                var returnValue = isTorderelAnwaltNeu && isNoRA;
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Akten möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsOrderTransferPossible()
        {
            // Only the EO-comfort setting matters here, not the scheme. Every order-related
            // builder uses this check, so on an EO-comfort setup orders are added to options even
            // where IsOrderTransferSelectable would return false.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsOrderTransferPossible, null, Namespace.TraceCategory, this))
            {
                //
                // Akten sind übertragbar, wenn eine EO-Comfort-Konfiguration vorhanden ist
                //

                var isTorderelAnwaltNeu = ConfigurationService.IsMasterDataSystemEoComfort();
                // The value is logged as information before it is returned, so the recorder shows
                // the configuration answer that decided the result.
                scope.RecordInformation("Is master data system EO-comfort?: {0}", isTorderelAnwaltNeu);

                return isTorderelAnwaltNeu;
            }
        }

        /// <summary>
        /// Prüft ob der letzte Synchronisationszeitpunkt für Akten verfügbar ist.
        /// </summary>
        public bool IsOrderTransferDateAvailable()
        {
            // Starts from false and asks the order data provider only on EO-comfort setups. On any
            // other setup the answer is false, and the provider is never resolved.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsOrderTransferDateAvailable, null, Namespace.TraceCategory, this))
            {
                bool returnValue = false;
                if (ConfigurationService.IsMasterDataSystemEoComfort())
                {
                    // Whether a last transfer time for changed orders exists is decided entirely
                    // by the provider. This method adds no check of its own on the answer.
                    returnValue = OrderDataProvider.ExistsLastDateTimeForMasterDataTransferOfChangedOrders();
                }

                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Akten wählbar ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang selektierbar ist, sonst <c>false</c>.
        /// </returns>
        public bool IsCaseFileTransferSelectable()
        {
            // Case files require the scheme not to be exactly "01_STB" and the Anwalt data base to
            // be installed. Both parts are computed and logged before the && so the log shows
            // which one caused a false. Example: Scheme "02_RA" with the data base installed gives
            // true && true = true, and Scheme "01_STB" gives false whatever is installed.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsCaseFileTransferSelectable, null, Namespace.TraceCategory, this))
            {
                //
                // Akten sind wählbar, wenn die Schema-Einstellung nicht STB ist und die Anwalt-Datenbasis installiert ist
                //

                var isNoSTB = SysTorderel.Scheme != "01_STB";
                scope.RecordInformation("Scheme is not tax consultant?: {0}", isNoSTB);

                var isAnwaltDatenbasisInstalled = EnvironmentService.IsAnwaltDatenBasisInstalled();
                scope.RecordInformation("Is TORDEREL Anwalt base installed?: {0}", isAnwaltDatenbasisInstalled);

                var returnValue = isNoSTB && isAnwaltDatenbasisInstalled;
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Überprüft, ob der Stammdatenübertragungsvorgang der Akten möglich ist.
        /// </summary>
        /// <returns>
        ///   <c>true</c> falls der Stammdatenübertragungsvorgang möglich ist, sonst <c>false</c>.
        /// </returns>
        public bool IsCaseFileTransferPossible()
        {
            // Possible ignores the scheme, so case files can be transferred on a "01_STB" setup
            // where they are not selectable. All case-file and unit builders below are gated on
            // this check.
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsCaseFileTransferPossible, null, Namespace.TraceCategory, this))
            {
                //
                // Torderel-Anwalt Datenbasis ist installiert
                //

                var returnValue = EnvironmentService.IsAnwaltDatenBasisInstalled();
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }
        
        /// <summary>
        /// Prüft ob ein letzter Synchronisationszeitpunkt für Akten verfügbar ist.
        /// </summary>
        public bool IsCaseFileTransferDateAvailable()
        {
            using (var scope = DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Resources, MasterDataTransferEnvironmentServiceModule.IsCaseFileTransferDateAvailable, null, Namespace.TraceCategory, this))
            {
                // True exactly when the nullable CaseFileSyncDate on the cached SysTorderel object
                // holds a value. The date itself is not inspected, so any stored value counts.
                var returnValue = SysTorderel.CaseFileSyncDate.HasValue;
                scope.SetScopeReturnValue(returnValue);
                return returnValue;
            }
        }
        
        /// <summary>
        /// Erzeugt Optionen, um die Unternehmen/Strukturen zu einer gegebenen GUID aus den Daten zu holen.
        /// </summary>
        /// <param name="companyGuid">Die Guid der Unternehmen/Struktur.</param>
        /// <param name="refreshReferencedDataFromDataProvider">Gibt an ob referenzierte Daten vom DataProvider aktualisiert werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleCompanyOnly(Guid companyGuid, bool refreshReferencedDataFromDataProvider)
        {
            // Every builder follows the same pattern: start from fresh options, return them early
            // when the main data type is not transferable, otherwise switch on data types and
            // filters. SingleMasterDataTransfer is set before the guard, so even the early result
            // is marked as a single transfer, just without CompaniesAndStructures switched on by
            // this method.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsCompaniesAndStructuresTransferPossible())
            {
                return options;
            }

            options.CompaniesAndStructures = true;
            // The company filter is narrowed to the one GUID passed in. With the component
            // installed, the result is CompaniesAndStructures = true plus this filter and the
            // caller's refresh flag.
            options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(companyGuid);
            options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein einen Mandanten (optional mit Referenzen) zu einer gegebenen GUID aus den Daten zu holen.
        /// </summary>
        /// <param name="clientGuid">Die Guid des Mandanten.</param>
        /// <param name="refreshReferencedDataFromDataProvider">Gibt an ob referenzierte Daten vom DataProvider aktualisiert werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleClientOnlyForCache(Guid clientGuid, bool refreshReferencedDataFromDataProvider)
        {
            // Cache-style builder. SingleMasterDataTransfer is not set here, and
            // RefreshReferencedDataFromDataProvider follows the caller's argument instead of being
            // forced to true as in CreateOptionsForSingleClientOnly.
            var options = new DataTransferOptions();
            // IsClientTransferPossible always returns true, so this guard never takes the early
            // return.
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;
            options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
            // Single-GUID overload of the client filter; the list variant below uses the overload
            // that takes a sequence.
            options.FilterClients.SetFilterSpecificClientGuid(clientGuid);
            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein Mandanten (optional mit Referenzen) zu den gegebenen GUIDs aus den Daten zu holen.
        /// </summary>
        /// <param name="clientGuidList">Die Guid der Mandanten.</param>
        /// <param name="refreshReferencedDataFromDataProvider">Gibt an ob referenzierte Daten vom DataProvider aktualisiert werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForMultipleClientsOnlyForCache(IEnumerable<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider)
        {
            // Same shape as the single-client cache builder, but it filters on a sequence of
            // GUIDs. The sequence is handed to the filter as it is, without being materialised
            // here, unlike in CreateOptionsForMultipleClientsWithOrders.
            var options = new DataTransferOptions();
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;
            options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
            options.FilterClients.SetFilterSpecificClientGuid(clientGuidList);
            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um mehrere Mandanten einschließlich zugehöriger Akten zu übertragen.
        /// </summary>
        /// <param name="clientGuidList">Die Liste mit GUIDs der Mandanten, die übertragen werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForMultipleClientsWithOrders(IEnumerable<Guid> clientGuidList)
        {
            // Builds a client transfer that also pulls in companies and structures and the
            // clients' orders when those are transferable. Example: on an EO-comfort setup with
            // the company structures component installed, Clients, CompaniesAndStructures, Orders
            // and RefreshReferencedDataFromDataProvider are all true. With neither, only Clients
            // and the refresh flag are set.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;
            // The sequence is materialised once, or reused if it already is an IList, because both
            // the client filter and the order filter receive it. A deferred query could otherwise
            // be evaluated once per consumer. A null argument makes ToList throw
            // ArgumentNullException here.
            var clientGuidListAsList = clientGuidList as IList<Guid> ?? clientGuidList.ToList();
            options.FilterClients.SetFilterSpecificClientGuid(clientGuidListAsList);
            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // Evaluated independently of the companies step, so orders can be included on an
            // EO-comfort setup even when the company structures component is missing.
            if (IsOrderTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Akten zugeordnet sein
                // und die Akten müssen entsprechenden Benutzern zugeordnet werden
                options.Orders = true;
                // Orders are filtered by the clients they reference, using the same materialised
                // list as the client filter, so both filters see the same GUIDs.
                options.FilterOrders.SetFilterReferencingClient(clientGuidListAsList);
            }

            // immer die vom Datenprivider geholten Daten verwenden, damit die betreffenden Mandanten/Akten mit
            // Berechtigung ausgestattet werden und die Cache-Objekte korrekt aktualisiert werden.
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein einen Mandanten zu übertragen.
        /// </summary>
        /// <param name="clientGuid">Die Guid des Mandanten.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleClientOnly(Guid clientGuid)
        {
            // Unlike CreateOptionsForSingleClientOnlyForCache, this variant marks the options as a
            // single transfer and always forces the refresh flag on, so the caller has no way to
            // skip refreshing from the data provider.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;

            // immer die vom Datenprivider geholten Daten verwenden, damit der betreffenden Mandant mit
            // Berechtigung ausgestattet wird und das Cache-Objekt korrekt aktualisiert wird.
            options.RefreshReferencedDataFromDataProvider = true;

            options.FilterClients.SetFilterSpecificClientGuid(clientGuid);
            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein einen Mandant mit zugehörige Akten zu übertragen.
        /// </summary>
        /// <param name="guid">Die Guid des Mandanten.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleClientByGuidWithOrders(Guid guid)
        {
            // Single-GUID counterpart of CreateOptionsForMultipleClientsWithOrders, with the same
            // three steps for clients, companies and orders and the same forced refresh.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;
            options.FilterClients.SetFilterSpecificClientGuid(guid);

            // Called only after Clients has been set, so companies and structures are always added
            // on top of a client transfer, never instead of it.
            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            if (IsOrderTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Akten zugeordnet sein
                // und die Akten müssen entsprechenden Benutzern zugeordnet werden
                options.Orders = true;
                // The order filter is given the same GUID as the client filter, tying the selected
                // orders to this one client.
                options.FilterOrders.SetFilterReferencingClient(guid);
            }

            // immer die vom Datenprivider geholten Daten verwenden, damit der betreffenden Mandant mit
            // Berechtigung ausgestattet wird und das Cache-Objekt korrekt aktualisiert wird.
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein einen Mandant mit zugehörige Akten zu übertragen.
        /// </summary>
        /// <param name="clientNumber">Die Nummer des Mandanten.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleClientByNumberWithOrders(string clientNumber)
        {
            // Identifies the client by number rather than by GUID. The companies/structures and
            // orders steps follow the same transferability checks as in
            // CreateOptionsForSingleClientByGuidWithOrders.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;
            // String overload of the client filter. The number is passed on unchanged, with no
            // null or empty check in this method.
            options.FilterClients.SetFilterSpecificClientNumber(clientNumber);

            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            if (IsOrderTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Akten zugeordnet sein
                // und die Akten müssen entsprechenden Benutzern zugeordnet werden
                options.Orders = true;
                options.FilterOrders.SetFilterReferencingClient(Guid.Empty);
            }

            // immer die vom Datenprivider geholten Daten verwenden, damit der betreffenden Mandant mit
            // Berechtigung ausgestattet wird und das Cache-Objekt korrekt aktualisiert wird.
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein einen Mandant mit zugehöriger Akte zu übertragen.
        /// </summary>
        /// <param name="guid">Die Guid des Mandanten.</param>
        /// <param name="yearNumber">Das Jahr und die Aktennummer der Akte.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleClientByGuidWithOrder(Guid guid, string yearNumber)
        {
            // Transfers one client plus at most one order, identified by its year and number
            // string, along with companies and structures when those are transferable.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsClientTransferPossible())
            {
                return options;
            }

            options.Clients = true;
            options.FilterClients.SetFilterSpecificClientGuid(guid);

            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // The string check comes first and && short-circuits. With a null or empty yearNumber,
            // IsOrderTransferPossible is not called at all and Orders stays off, leaving a client
            // transfer, possibly with companies. Example: yearNumber null gives no orders, even on
            // an EO-comfort setup.
            if (!string.IsNullOrEmpty(yearNumber) && IsOrderTransferPossible())
            {
                // die übertragene Akte muss entsprechenden Benutzern zugeordnet werden
                options.Orders = true;
                // Narrows orders to the single year/number string; no client filter is applied to
                // the orders in this variant.
                options.FilterOrders.SetFilterSpecificYearNumber(yearNumber);
            }

            // immer die vom Datenprivider geholten Daten verwenden, damit der betreffenden Mandant mit
            // Berechtigung ausgestattet wird und das Cache-Objekt korrekt aktualisiert wird.
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein einen Akte (optional mit Referenzen) zu einer gegebenen GUID aus den Daten zu holen.
        /// </summary>
        /// <param name="yearNumber">Das Jahr und die Aktennummer der Akte.</param>
        /// <param name="refreshReferencedDataFromDataProvider">Gibt an ob referenzierte Daten vom DataProvider aktualisiert werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleOrderOnlyForCache(string yearNumber, bool refreshReferencedDataFromDataProvider)
        {
            // Marks the options as a single transfer, unlike the multi-order cache variant, but
            // passes the caller's refresh flag through instead of forcing it.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            // The only gate is the EO-comfort setting; clients and companies are not considered in
            // this builder.
            if (!IsOrderTransferPossible())
            {
                return options;
            }

            options.Orders = true;
            options.FilterOrders.SetFilterSpecificYearNumber(yearNumber);

            options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein mehrere Akten (optional mit Referenzen) zum gegebenen Jahr und zur gegebenen Aktennummer aus den Daten zu holen.
        /// </summary>
        /// <param name="orderYearNumberList">Die Jahr und Aktennummer-Liste der Akten.</param>
        /// <param name="refreshReferencedDataFromDataProvider">Gibt an ob referenzierte Daten vom DataProvider aktualisiert werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForMultipleOrdersOnlyForCache(IList<string> orderYearNumberList, bool refreshReferencedDataFromDataProvider)
        {
            // Neither SingleMasterDataTransfer nor any company or client data is set here. The
            // result contains only orders filtered by the list of year/number strings, with the
            // refresh flag as the caller chose.
            var options = new DataTransferOptions();
            if (!IsOrderTransferPossible())
            {
                return options;
            }

            options.Orders = true;
            options.FilterOrders.SetFilterSpecificYearNumber(orderYearNumberList);

            options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein eine Akte mit zugehörigem Mandanten zu übertragen.
        /// </summary>
        /// <param name="yearNumber">Das Jahr und die Aktennummer der Akte.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleOrderByYearNumberWithClient(string yearNumber)
        {
            // Order-centred transfer: orders filtered by year and number, plus companies and
            // structures when the component is installed.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;

            if (!IsOrderTransferPossible())
            {
                return options;
            }

            options.Orders = true;
            options.FilterOrders.SetFilterSpecificYearNumber(yearNumber);
            // Checked only after the order guard has passed, so on setups without EO comfort the
            // result carries no companies even when the component is installed.
            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragene Akte muss den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // Assigned explicitly, so the options carry Clients = false whatever
            // DataTransferOptions initialises it to.
            options.Clients = false;

            // immer die vom Datenprivider geholten Daten verwenden, damit die betreffende Akte mit
            // Berechtigung ausgestattet wird und das Cache-Objekt korrekt aktualisiert wird.
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um mehrere Akten zu übertragen.
        /// </summary>
        /// <param name="orderYearNumberList">Das Jahr und die Aktennummer-Liste der Akten.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForMultipleOrdersWithClient(IEnumerable<string> orderYearNumberList)
        {
            // Multi-order counterpart of CreateOptionsForSingleOrderByYearNumberWithClient. The
            // sequence goes to the order filter as given, and the rest of the result is built the
            // same way.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;

            if (!IsOrderTransferPossible())
            {
                return options;
            }

            options.Orders = true;
            options.FilterOrders.SetFilterSpecificYearNumber(orderYearNumberList);
            // Same companies step as in the single-order variant; it applies to all orders in the
            // sequence together, not per order.
            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragene Akte muss den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // Explicit assignment keeps clients out of this transfer regardless of the default
            // value.
            options.Clients = false;

            // immer die vom Datenprivider geholten Daten verwenden, damit die betreffende Akte mit
            // Berechtigung ausgestattet wird und das Cache-Objekt korrekt aktualisiert wird.
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein eine Akte (optional mit Referenzen) zu einer gegebenen GUID aus den Daten zu holen.
        /// </summary>
        /// <param name="guid">Die Guid der Akte.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleCaseFileByGuidWithClientAndOrder(Guid guid)
        {
            // Case-file builders are gated on IsCaseFileTransferPossible, which ignores the
            // scheme. Besides the case-file filter, they always add a unit filter.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsCaseFileTransferPossible())
            {
                return options;
            }
            
            options.CaseFiles = true;
            // Narrows case files to the single GUID passed in.
            options.FilterCaseFiles.SetFilterSpecificGuid(guid);

            // immer für die IsOwn Einheit holen
            options.FilterUnits.SetFilterSpecificUnitNumber(-1);

            // Companies and structures are added only when their component is installed. The
            // Clients and Orders assignments that follow switch those two data types off
            // explicitly.
            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Akten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // keine Akten und Mandanten übertragen
            options.Clients = false;
            options.Orders = false;

            // immer die vom Datenprivider geholten Daten verwenden
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein eine Akte mit ihrer Registernummer zu übertragen.
        /// </summary>
        /// <param name="registerNumber">Die Registernummer der Akte.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleCaseFileByRegisterNumberWithClientAndOrder(string registerNumber)
        {
            // Built the same way as the GUID variant, except that the case file is identified by
            // its register number string.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsCaseFileTransferPossible())
            {
                return options;
            }

            options.CaseFiles = true;
            // The register number is passed to the filter unchanged, with no null or empty check
            // in this method.
            options.FilterCaseFiles.SetFilterSpecificRegisterNumber(registerNumber);

            // immer für die IsOwn Einheit holen
            options.FilterUnits.SetFilterSpecificUnitNumber(-1);

            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Akten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // keine Akten und Mandanten übertragen
            options.Clients = false;
            options.Orders = false;

            // immer die vom Datenprivider geholten Daten verwenden
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um mehrere Akten einschließlich zugehöriger Akte und Mandant zu übertragen.
        /// </summary>
        /// <param name="casefileGuidList">Die Guids der Akten, die übertragen werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForMultipleCaseFilesWithClientAndOrder(IEnumerable<Guid> casefileGuidList)
        {
            // Unlike the two single case-file builders, this one also enables clients and orders,
            // selected through the case files rather than by explicit keys. Example: on an
            // EO-comfort setup with company structures and the Anwalt data base installed,
            // CaseFiles, CompaniesAndStructures, Clients, Orders and the refresh flag are all
            // true.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsCaseFileTransferPossible())
            {
                return options;
            }
            
            options.CaseFiles = true;
            // Sequence overload of the case-file GUID filter; the sequence is passed on without
            // being materialised here.
            options.FilterCaseFiles.SetFilterSpecificGuid(casefileGuidList);

            // immer für die IsOwn Einheit holen
            options.FilterUnits.SetFilterSpecificUnitNumber(-1);

            if (IsCompaniesAndStructuresTransferPossible())
            {
                // die übertragenen Akten und Mandanten müssen den selben Unternehmen/Strukturen zugeordnet sein
                // und die Unternehmen/Strukturen müssen den entsprechenden Benutzern zugeordnet werden
                options.CompaniesAndStructures = true;
                options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
            }

            // IsClientTransferPossible always returns true, so this block always runs and clients
            // are always included whenever case files are.
            if (IsClientTransferPossible())
            {
                // die übertragene Akten müssen die selben Mandanten zugeordnet sein
                // und die Mandanten müssen entsprechenden Benutzern zugeordnet werden
                options.Clients = true;
                // Clients are selected by their link to the selected case files instead of by
                // GUID, so the caller only supplies case-file GUIDs.
                options.FilterClients.ReferencingSelectedCaseFile = true;
            }

            if (IsOrderTransferPossible())
            {
                // die übertragenen Mandanten müssen den selben Akten zugeordnet sein
                // und die Akten müssen entsprechenden Benutzern zugeordnet werden
                options.Orders = true;
                // Orders are chosen the same way as clients, through the selected case files, and
                // only on EO-comfort setups because of the guard above.
                options.FilterOrders.ReferencingSelectedCaseFile = true;
            }

            // immer die vom Datenprivider geholten Daten verwenden
            options.RefreshReferencedDataFromDataProvider = true;

            return options;
        }

        /// <summary>
        /// Erzeugt Optionen, um allein eine Einheit (optional mit Referenzen) zu einer gegebenen GUID aus den Daten zu holen.
        /// </summary>
        /// <param name="unitNumber">Die UnitNummer der Einheit.</param>
        /// <param name="refreshReferencedDataFromDataProvider">Gibt an ob referenzierte Daten vom DataProvider aktualisiert werden sollen.</param>
        /// <returns>Die Optionen.</returns>
        public DataTransferOptions CreateOptionsForSingleUnitOnly(int unitNumber, bool refreshReferencedDataFromDataProvider)
        {
            // Gated on case-file transferability. Unit filtering here always comes together with
            // CaseFiles switched on, and the refresh flag follows the caller's argument, as in the
            // other cache-style builders.
            var options = new DataTransferOptions();
            options.SingleMasterDataTransfer = true;
            if (!IsCaseFileTransferPossible())
            {
                return options;
            }
            
            options.CaseFiles = true;
            options.FilterCaseFiles.SetFilterSpecificGuid(Guid.Empty);
            // The unit is chosen by the number passed in, unchanged and with no range check in
            // this method.
            options.FilterUnits.SetFilterSpecificUnitNumber(unitNumber);

            options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;

            return options;
        }
    }
}
