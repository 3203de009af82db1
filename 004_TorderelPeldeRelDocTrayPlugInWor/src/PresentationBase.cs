/*
 * Keeps the filing fields of the selected tray document as bindable properties, turns them into
 * XML index data and back, and hands them over from one document to the next. SelectDocument
 * drives the flow: it saves the previous document's fields when IndexDataComparer finds a change,
 * optionally takes that document's XML to copy through the BeforeCopyIndexData event, and then
 * resets every field with CreateNewIndexData. The area, folder and register lists cascade: a new
 * area rebuilds the folders, and a new folder rebuilds the registers. Each setter fires
 * PropertyChanged and UpdateTopic, and the change events are queued instead while
 * SuspendWhileRefreshingIndexData is set. ZUGFeRD results stored on PDF documents are deserialized
 * and checked, then turned into invoice amount, number and date, viewer highlights and a status
 * pair published to the viewer. Services are resolved lazily from the work item, and extenders
 * attached at run time get callbacks before and after each document switch.
 */
#region

using System;

#endregion

#region

using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.ObjectModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.Exceptions;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.EventModel;
using Torderel.Framework.ServiceBus.Crosscut;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Public.Viewer;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals;
using Torderel.Framework.Collections;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Windows.Controls;
using Torderel.ZUGFeRD.Interface.BusinessObjects;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using CommonComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using OfficeComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
#endregion

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// Teilimplementierung des Workflow für die Präsentation
    /// </summary>
    public class PresentationBase
    {
        /// <summary>
        /// Trace category of the derived presentations.
        /// </summary>
        protected static readonly string TraceCategory = Namespace.TraceCategory;

        /// <summary>
        /// Die WorkItem-Instanz.
        /// </summary>
        protected readonly WorkItem WorkItem;


        /// <summary>
        /// One serializer for the SerializedIndexData XML, built with the instance and reused by
        /// IndexDataComparer, DeserializeIndexData and SerializeIndexData, because building an
        /// XmlSerializer is costly and the type never changes.
        /// </summary>
        private readonly XmlSerializer _indexDataSerializer = new XmlSerializer(typeof(SerializedIndexData));

        /// <summary>
        /// Serializer for the analyser XML; only DeserializeAnalyserData uses it.
        /// </summary>
        private readonly XmlSerializer _analyzerDataSerializer = new XmlSerializer(typeof(AnalyserData));

        #region Services

        private ITypeCatalog _typeCatalog;

        /// <summary>
        /// Anschluss an den Katalog mit Module Views
        /// </summary>
        protected ITypeCatalog TypeCatalog
        {
            // The first read resolves the service from WorkItem.Services and caches it in the
            // backing field, so later reads skip the lookup. Every service property in this class
            // follows this pattern, so none of them can be read before the constructor has set
            // WorkItem.
            get { return _typeCatalog ?? (_typeCatalog = WorkItem.Services.Get<ITypeCatalog>(true)); }
        }

        /// <summary>
        /// Bereitstellung der Analyse des Dokumentes für den ViewerManager
        /// </summary>
        protected AnalyserData _analyzerData;

        /// <summary>
        /// Analysedaten des Dokumentes
        /// </summary>
        public AnalyserData AnalyzerData
        {
            get { return _analyzerData; }
            set { _analyzerData = value; }
        }

        /// <summary>
        /// Der SDD-Datenzugriff.
        /// </summary>
        private ISddDataAccess _sddDataAccess;

        /// <summary>
        /// Zugriff auf die Sdd-Daten
        /// </summary>
        protected ISddDataAccess SddDataAccess
        {
            get { return _sddDataAccess ?? (_sddDataAccess = WorkItem.Services.Get<ISddDataAccess>(true)); }
        }

        private IDmsDataAccess _dmsDataAccess;
        /// <summary>
        /// Der DMS-Datenzugriff.
        /// </summary>
        protected IDmsDataAccess DmsDataAccess
        {
            get { return _dmsDataAccess ?? (_dmsDataAccess = WorkItem.Services.Get<IDmsDataAccess>(true)); }
        }

        private ISaperionAccessController _saperionAccessController;
        /// <summary>
        /// Der DMS-Datenzugriff.
        /// </summary>
        protected ISaperionAccessController SaperionAccessController
        {
            get { return _saperionAccessController ?? (_saperionAccessController = WorkItem.Services.Get<ISaperionAccessController>(true)); }
        }

        private IEmployeeDataAccess _employeeDataAccess;

        /// <summary>
        /// Der Benutzer-Datenzugriff.
        /// </summary>
        public IEmployeeDataAccess EmployeeDataAccess
        {
            get { return _employeeDataAccess ?? (_employeeDataAccess = WorkItem.Services.Get<IEmployeeDataAccess>(true)); }
        }

        private IDocTrayAutomationManager _docTrayAutomationManager;

        /// <summary>
        /// Zugriff auf den Automations-Manager.
        /// </summary>
        public IDocTrayAutomationManager DocTrayAutomationManager
        {
            get { return _docTrayAutomationManager ?? (_docTrayAutomationManager = WorkItem.Services.Get<IDocTrayAutomationManager>(true)); }
        }

        #endregion Services

        private IDocTrayPlugInComponentManager _docTrayPlugInComponentManager;

        /// <summary>
        /// Zugriff auf den Plug-In-Komponenten-Manager.
        /// </summary>
        protected IDocTrayPlugInComponentManager DocTrayPlugInComponentManager
        {
            get { return _docTrayPlugInComponentManager ?? (_docTrayPlugInComponentManager = WorkItem.Services.Get<IDocTrayPlugInComponentManager>(true)); }
        }

        private IValidationManager _validationManager;

        internal IValidationManager ValidationManager
        {
            get { return _validationManager ?? (_validationManager = WorkItem.Services.Get<IValidationManager>(true)); }
        }

        private IMaskConfigurationManager _maskConfigurationManager;

        /// <summary>
        /// Zugriff auf die Maskenkonfiguration.
        /// </summary>
        public IMaskConfigurationManager MaskConfigurationManager
        {
            get { return _maskConfigurationManager ?? (_maskConfigurationManager = WorkItem.Services.Get<IMaskConfigurationManager>(true)); }
        }

        private IMessageManager _messageManager;

        public IMessageManager MessageManager
        {
            get { return _messageManager ?? (_messageManager = WorkItem.Services.Get<IMessageManager>(true)); }
        }

        private IBenchmarkTraceService _benchmarkTraceService;

        protected IBenchmarkTraceService BenchmarkTraceService
        {
            get { return _benchmarkTraceService ?? (_benchmarkTraceService = WorkItem.Services.Get<IBenchmarkTraceService>(true)); }
        }

        private IResourceDataManager _resourceDataManager;

        /// <summary>
        /// Zugriff auf den Resource-Manager
        /// </summary>
        protected IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = WorkItem.Services.Get<IResourceDataManager>(true)); }
        }


        /// <summary>
        /// Deaktivierung der Event-Fireing für Indexdaten-Änderungen
        /// </summary>
        protected bool SuspendWhileRefreshingIndexData;

        /// <summary>
        /// Deaktivierung des Auffrischens der Assignment-Daten bei Jahres-/Monatswechsel
        /// </summary>
        protected bool SuspendAssignmentRefresh;

        /// <summary>
        /// Änderungen der Indexdaten durch Datenübernahme
        /// </summary>
        protected bool SuspendWhileCopyingIndexData;

        /// <summary>
        /// Set to true by ProcessZUGFeRDResult when a checked ZUGFeRD result exists, and reset to
        /// false by CreateNewIndexData and by ProcessZUGFeRDResult when there is none; NoteEnabled
        /// and StoreIndexData read it.
        /// </summary>
        private bool _isZugferdInvoice;

        /// <summary>
        /// The document whose fields are shown. Only the Document setter changes it, and
        /// SelectDocument calls that setter after the previous document has been saved and before
        /// the new one is checked for ZUGFeRD.
        /// </summary>
        private ITrayDocument _document;

        /// <summary>
        /// Ursprüngliche Indexdaten des Dokuments
        /// </summary>
        protected string PreviousIndexData;

        private IDocTrayViewerManager _docTrayViewerManager;

        /// <summary>
        /// Zugriff auf den Viewer-Manager.
        /// </summary>
        protected IDocTrayViewerManager DocTrayViewerManager
        {
            get { return _docTrayViewerManager ?? (_docTrayViewerManager = WorkItem.Services.Get<IDocTrayViewerManager>(true)); }
        }

        /// <summary>
        /// Ergebnistyp von ZUGFeRD
        /// </summary>
        protected string ZugferdResultType { get; set; }

        /// <summary>
        /// Ergebnistext von ZUGFeRD
        /// </summary>
        protected string ZugferdResultText { get; set; }

        /// <summary>
        /// Ergebniswert von ZUGFeRD
        /// </summary>
        public decimal? ZugferdInvoiceAmount { get; set; }

        /// <summary>
        /// Ergebnisnummer von ZUGFeRD
        /// </summary>
        public string ZugferdInvoiceNumber { get; set; }

        /// <summary>
        /// Ergebnisdatum von ZUGFeRD
        /// </summary>
        public DateTime? ZugferdInvoiceDate { get; set; }

        /// <summary>
        /// Holds the result from GetZUGFeRDResult for the current document, or null when the
        /// document is not an accepted ZUGFeRD invoice. A non-null value blocks copying index data
        /// in SelectDocument and skips deserialization in DeserializeAnalyserData.
        /// </summary>
        private OperationResult _zugferdResult;
        /// <summary>
        /// Ergebnis der ZUGFeRD-Analyse
        /// </summary>
        protected OperationResult ZUGFeRDResult
        {
            get { return _zugferdResult; }
            set { _zugferdResult = value; }
        }


        /// <summary>
        /// Sicherung der Basis-Indexdaten
        /// </summary>
        protected SerializedIndexData BaselineIndexData;

        /// <summary>
        /// Sicherung der aktuell gespeicherten Indexdaten
        /// </summary>
        protected SerializedIndexData StoredIndexData;



        /// <summary>
        /// XML index data taken from the previous document when copying is requested.
        /// SelectDocument and ClearFields reset it to empty first, so data from an earlier switch
        /// cannot reach a later document.
        /// </summary>
        private string _copiedIndexData;

        #region Bereich

        /// <summary>
        /// Area master data, read once from the DMS and then kept for the life of the instance.
        /// </summary>
        private IList<IBereich> _bereich;

        /// <summary>
        /// Bereich
        /// </summary>
        public virtual IList<IBereich> Bereich
        {
            get
            {
                _bereich = _bereich ?? (_bereich = DmsDataAccess.ReadBereich());
                // Every read stores the list again in the root work item's state under this key,
                // so other components find the areas there even though the DMS is read only once.
                WorkItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveAreas"] = _bereich;
                return _bereich;
            }
        }

        private string _selectedBereich;

        /// <summary>
        /// Ausgewählter Bereich
        /// </summary>
        public virtual string SelectedBereich
        {
            get { return _selectedBereich; }
            set
            {
                // Only a real change cascades; setting the same area again does nothing. On a
                // change the folder list is rebuilt for the new area, which also rebuilds the
                // registers, and only then are listeners and the topic updated.
                if (_selectedBereich != value)
                {
                    _selectedBereich = value;

                    // Runs before PropertyChanged, so a listener that reacts to the new area
                    // already finds the folder list of that area.
                    RefreshOrdner();
                    FirePropertyChanged("SelectedBereich");
                    UpdateTopic();
                }
            }
        }

        #endregion Bereich

        #region Ordner

        /// <summary>
        /// Created on first read and then filled in place. The same BindingList instance is kept,
        /// so bound controls stay attached across area changes.
        /// </summary>
        private BindingList<IOrdner> _ordner;

        /// <summary>
        /// Ordner
        /// </summary>
        public BindingList<IOrdner> Ordner
        {
            get
            {
                // The list is assigned before RefreshOrdner runs, because RefreshOrdner reads
                // Ordner itself and would otherwise come back into this branch again and again.
                if (_ordner == null)
                {
                    _ordner = new BindingList<IOrdner>();
                    RefreshOrdner();
                }
                return _ordner;
            }
        }

        private string _selectedOrdner;

        /// <summary>
        /// Ausgewählter Ordner
        /// </summary>
        public virtual string SelectedOrdner
        {
            get { return _selectedOrdner; }
            set
            {
                // A new folder rebuilds the register list for the current area and folder before
                // listeners are told, so they see matching registers.
                if (_selectedOrdner != value)
                {
                    _selectedOrdner = value;

                    RefreshRegister();
                    FirePropertyChanged("SelectedOrdner");
                    UpdateTopic();
                }
            }
        }

        #endregion Ordner

        #region Register

        private BindingList<IRegister> _register;

        /// <summary>
        /// Register
        /// </summary>
        public BindingList<IRegister> Register
        {
            get
            {
                if (_register == null)
                {
                    // Assigned before RefreshRegister for the same reason as in Ordner: the
                    // refresh reads Register itself.
                    _register = new BindingList<IRegister>();
                    RefreshRegister();
                }

                return _register;
            }
        }

        private string _selectedRegister;

        /// <summary>
        /// Ausgewähltes Register
        /// </summary>
        public virtual string SelectedRegister
        {
            get { return _selectedRegister; }
            set
            {
                if (_selectedRegister != value)
                {
                    _selectedRegister = value;

                    FirePropertyChanged("SelectedRegister");
                    UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Merges the registers for the selected area and folder into the existing list in place
        /// instead of replacing it, so kept entries stay the same objects. Example: an existing
        /// list [R1, R2] and master data [R2, R3] ends as [R2, R3], with R2 untouched and R3
        /// appended. A duplicate ID in the master data or in the list throws through
        /// ThrowExceptionWithMessagId with message DKO10052.
        /// </summary>
        private void RefreshRegister()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var masterdata = DmsDataAccess.ReadRegister(SelectedBereich, SelectedOrdner);

                // List events are switched off during the merge, so bound controls get a single
                // reset at the end instead of one event per added or removed entry.
                Register.RaiseListChangedEvents = false;

                // Items deren Ordner neu sind, werden hinzugefügt
                var filteredEntryHash = new Hashtable();
                // First pass: index the master data by ID. The table detects duplicate IDs and
                // also serves as the keep-or-remove test below.
                foreach (var newEntry in masterdata)
                {
                    var key = newEntry.ID;
                    if (!filteredEntryHash.ContainsKey(key))
                    {
                        filteredEntryHash.Add(newEntry.ID, newEntry);
                    }
                    else
                    {
                        ThrowExceptionWithMessagId("DKO10052", key, newEntry.Description);
                    }
                }

                // Items deren Ordner nicht mehr existiert, werden entfernt
                foreach (var removedItem in Register.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.ID)).ToList())
                {
                    // ToList above takes a snapshot, because removing from the BindingList while
                    // the query is still enumerating it would break the enumeration.
                    Register.Remove(removedItem);
                }

                // Second pass: the table is refilled with the IDs that survived, so the next loop
                // adds only master entries that are not yet in the list. A duplicate that already
                // sits in the list also throws here.
                filteredEntryHash.Clear();
                foreach (var existingItem in Register)
                {
                    var key = existingItem.ID;
                    if (!filteredEntryHash.ContainsKey(key))
                    {
                        filteredEntryHash.Add(existingItem.ID, existingItem);
                    }
                    else
                    {
                        ThrowExceptionWithMessagId("DKO10052", key, existingItem.Description);
                    }
                }

                // New entries go to the end, so the resulting order is the surviving entries
                // first, then the new master entries in master order.
                foreach (var newEntry in masterdata.Where(newEntry => !filteredEntryHash.ContainsKey(newEntry.ID)))
                {
                    Register.Add(newEntry);
                }

                // The selection is cleared when no folder is chosen or when the selected register
                // is no longer in the list. Going through the setter fires its change event and
                // UpdateTopic while list events are still off.
                if (SelectedOrdner == null ||
                    (_selectedRegister != null && Register.All(r => r.ID != _selectedRegister)))
                {
                    SelectedRegister = null;
                }

                Register.RaiseListChangedEvents = true;

                // One reset after the merge makes bound controls reload the whole list at once.
                Register.ResetBindings();

                // Stores the register list in the root work item's state, as Bereich and
                // RefreshOrdner do for their lists.
                WorkItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveRegisters"] = Register;
            }
        }

        #endregion Register

        private string _topic;

        /// <summary>
        /// Topic
        /// </summary>
        public string Topic
        {
            get { return _topic; }
            set
            {
                if (_topic != value)
                {
                    _topic = value;
                    FirePropertyChanged("Topic");
                }
            }
        }

        /// <summary>
        /// The note can be edited only for documents that are not ZUGFeRD invoices.
        /// </summary>
        public bool NoteEnabled
        {
            get { return !IsZugferdInvoice; }
        }

        #region Topics

        private IList<IBetreff> _topics;

        /// <summary>
        /// Betreffe
        /// </summary>
        public IList<IBetreff> Topics
        {
            // The subjects are read from the DMS once and cached.
            get { return _topics ?? (_topics = DmsDataAccess.ReadBetreff()); }
        }

        #endregion Topics

        private short? _selectedYearOfAssessment;

        /// <summary>
        /// Ausgewähltes Jahr der Feststellung
        /// </summary>
        public short? SelectedYearOfAssessment
        {
            get { return _selectedYearOfAssessment; }
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    // Korrektur eines zweistelligen Jahres
                    if (value.HasValue && value >= 0 && value <= 80)
                    {
                        // Two-digit years are completed: 0 to 80 becomes 2000 to 2080, and 81 to
                        // 99 becomes 1981 to 1999. For example 5 becomes 2005 and 95 becomes 1995,
                        // while four-digit and negative values pass through unchanged.
                        value = (short)(value + 2000);
                    }
                    if (value.HasValue && value > 80 && value <= 99)
                    {
                        value = (short)(value + 1900);
                    }

                    // The comparison runs after the completion, so typing 5 while 2005 is selected
                    // changes nothing and fires no event.
                    if (_selectedYearOfAssessment == value)
                    {
                        return;
                    }

                    _selectedYearOfAssessment = value;
                    FirePropertyChanged("SelectedYearOfAssessment");

                    // The assignment data follows the year unless SuspendAssignmentRefresh is set.
                    // The call passes false, whereas the method's default is true.
                    if (!SuspendAssignmentRefresh)
                    {
                        RefreshAssignments(false);
                    }
                    UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Abrechnungsmonat
        /// </summary>
        public IList<IMonthOfAssessment> MonthOfAssessment
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
                {
                    // The month list is read once through IPfbDataAccess and cached. The service
                    // is looked up in place, not through a cached service property, because it is
                    // needed only for this first read.
                    var monthOfAssessment = _monthOfAssessment ?? (_monthOfAssessment = WorkItem.Services.Get<IPfbDataAccess>(true).ReadMonthOfAssessment());
                    Tracer.SetMethodReturnValue(methodTrace, monthOfAssessment);
                    return monthOfAssessment;
                }
            }
        }

        private IList<IMonthOfAssessment> _monthOfAssessment;

        private short? _selectedMonthOfAssessment;

        /// <summary>
        /// Ausgewähltes monat der Feststellung
        /// </summary>
        public short? SelectedMonthOfAssessment
        {
            get { return _selectedMonthOfAssessment; }
            set
            {
                // A month change only notifies and updates the topic; unlike the year, it does not
                // refresh the assignments.
                if (_selectedMonthOfAssessment != value)
                {
                    _selectedMonthOfAssessment = value;
                    FirePropertyChanged("SelectedMonthOfAssessment");
                    UpdateTopic();
                }
            }
        }

        private DateTime? _reminderDate;

        /// <summary>
        /// Ereignisdatum
        /// </summary>
        public DateTime? ReminderDate
        {
            get { return _reminderDate; }
            set
            {
                // Equal nullable dates return early, so going from null to null fires nothing.
                if (_reminderDate == value)
                {
                    return;
                }

                _reminderDate = value;
                FirePropertyChanged("ReminderDate");

                UpdateTopic();
            }
        }

        /// <summary>
        /// Dokumentenstatus
        /// </summary>
        public virtual IList<IDocumentStatus> DocumentStatus
        {
            // Read once and cached. CreateNewIndexData searches this list for the default status.
            get { return _documentStatus ?? (_documentStatus = DmsDataAccess.ReadDocumentStatus()); }
        }

        private IList<IDocumentStatus> _documentStatus;

        private string _selectedDocumentStatus;

        /// <summary>
        /// Ausgewählter Dokumentenstatus
        /// </summary>
        public virtual string SelectedDocumentStatus
        {
            get { return _selectedDocumentStatus; }
            set
            {
                if (_selectedDocumentStatus != value)
                {
                    _selectedDocumentStatus = value;
                    FirePropertyChanged("SelectedDocumentStatus");
                    UpdateTopic();
                }
            }
        }

        private bool _showNote;

        /// <summary>
        /// Notiz anzeigen
        /// </summary>
        public bool ShowNote
        {
            get { return _showNote; }
            set
            {
                // No UpdateTopic here: showing or hiding the note does not change the topic,
                // unlike the filing fields.
                if (_showNote != value)
                {
                    _showNote = value;
                    FirePropertyChanged("ShowNote");
                }
            }
        }

        private string _note;

        /// <summary>
        /// Notiz
        /// </summary>
        public string Note
        {
            get { return _note; }
            set
            {
                // OnNewOcrNoteAvailable also writes through this setter, so bound controls see
                // appended OCR text.
                if (_note != value)
                {
                    _note = value;
                    FirePropertyChanged("Note");
                }
            }
        }

        /// <summary>
        /// ZUGFeRD Rechnung
        /// </summary>
        public bool IsZugferdInvoice
        {
            get { return _isZugferdInvoice; }
            set
            {
                _isZugferdInvoice = value;
            }
        }

        /// <summary>
        /// Ausgewähltes Dokument.
        /// </summary>
        public ITrayDocument Document
        {
            set
            {
                // Only a different reference is stored and traced; assigning the current document
                // again is ignored.
                if (_document != value)
                {
                    _document = value;
                    Tracer.Information(Namespace.TraceCategory, "Das intern verwendete Dokument wurde auf {0} gesetzt.", _document != null
                        ? _document.Id.ToString()
                        : "<null>");
                }
            }
            get { return _document; }
        }

        /// <summary>
        /// Ein Dokument ist ausgewählt
        /// </summary>
        public bool DocumentSelected
        {
            // This setter raises no event; SelectDocument fires DocumentSelected once at the end
            // of each switch.
            get { return Document != null; }
        }

        /// <summary>
        /// Ereignis PropertyChanged feuern
        /// </summary>
        /// <param name="propertyName"></param>
        protected void FirePropertyChanged(string propertyName)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, propertyName))
            {
                // While SuspendWhileRefreshingIndexData is set, events are not raised but queued
                // by name, so a bulk load does not start handler work for every single field.
                if (!SuspendWhileRefreshingIndexData)
                {
                    using (new TraceScope(CommonComponent.WorkflowModule.HandleNewDocument, string.Format("PropertyChanged: {0}", propertyName)))
                    {
                        // The delegate is copied to a local, so a handler removed between the null
                        // check and the call cannot lead to a call on null.
                        var temp = PropertyChanged;
                        if (temp != null)
                        {
                            temp(this, new PropertyChangedEventArgs(propertyName));
                        }
                    }
                }
                else
                {
                    // Ereignis merken, wird am Ende an Schluss abgearbeitet
                    if (!QueuedPropertyChanges.Contains(propertyName))
                    {
                        // Each name is queued at most once; changing the same field three times
                        // while suspended leaves a single entry.
                        QueuedPropertyChanges.Add(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Names of properties changed while notifications were suspended, in the order of their
        /// first change and without duplicates.
        /// </summary>
        protected readonly List<string> QueuedPropertyChanges = new List<string>();

        /// <summary>
        /// Extenders attached at run time; AddExtender keeps each one in the collection at most
        /// once.
        /// </summary>
        private readonly Collection<IExtender> _extenders = new Collection<IExtender>();

        /// <summary>
        /// Stores the work item that every service property resolves from, and adds this instance
        /// to the work item's items.
        /// </summary>
        public PresentationBase(WorkItem workItem)
        {
            WorkItem = workItem;
            WorkItem.Items.Add(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Anreichern mit Extender

        /// <summary>
        /// Fügt der aktuellen Präsentation einen Extender hinzu.
        /// </summary>
        /// <param name="extender">hinzuzufügender Extender</param>
        public void AddExtender(IExtender extender)
        {
            // Adding the same extender twice does nothing, so its change handler is never attached
            // twice.
            if (_extenders.Contains(extender))
            {
                return;
            }

            _extenders.Add(extender);
            Tracer.Information(Namespace.TraceCategory, "Neuer Extender hinzugefügt: {0}", extender.ToString());
            // Only extenders that report property changes get the handler; the others are stored
            // but send nothing back.
            var notifyExtender = extender as INotifyPropertyChanged;
            if (notifyExtender != null)
            {
                notifyExtender.PropertyChanged += ExtenderPropertyChanged;
            }
        }

        /// <summary>
        /// Reagiert, wenn sich ein Extender ändert.
        /// </summary>
        /// <param name="sender">der Sender</param>
        /// <param name="e">der Eventargument</param>
        protected virtual void ExtenderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only visibility changes of index mask presentation extenders are passed on. The
            // extender's Key is raised as if it were a property of this presentation, through
            // FirePropertyChanged, so it is also queued while refreshing.
            if (e.PropertyName == "Visible")
            {
                var masker = sender as IIndexMaskPresentationExtender;
                if (masker != null)
                {
                    FirePropertyChanged(masker.Key);
                }
            }
        }

        /// <summary>
        /// Entferne Extender aus der Extender-Liste
        /// </summary>
        /// <param name="extender"></param>
        public void RemoveExtender(IExtender extender)
        {
            // Unknown extenders are ignored. Known ones are detached from the change handler
            // before removal, so the extender's event no longer references this presentation.
            if (_extenders.Contains(extender))
            {
                var notifyExtender = extender as INotifyPropertyChanged;
                if (notifyExtender != null)
                {
                    notifyExtender.PropertyChanged -= ExtenderPropertyChanged;
                }
                _extenders.Remove(extender);
            }
        }

        public void RemoveAllExtenders()
        {
            // Iterates a copy, because RemoveExtender changes the collection being removed from.
            foreach (var extender in _extenders.ToList())
            {
                RemoveExtender(extender);
            }
        }

        /// <summary>
        /// Gibt alle Extender <typeparamref name="TExtender"/> aktiven Extender einer bestimmten Art zurück.
        /// </summary>
        /// <typeparam name="TExtender">die Art der zurückzugebenden Extender</typeparam>
        /// <returns></returns>
        public IEnumerable<TExtender> GetActiveExtenders<TExtender>() where TExtender : class, IExtender
        {
            // The query is deferred, so IsActive is read when the result is enumerated, not when
            // this method returns.
            return from extender in _extenders where extender is TExtender && extender.IsActive select extender as TExtender;
        }

        /// <summary>
        /// Alle Extender
        /// </summary>
        public ICollection<IExtender> Extenders
        {
            get
            {
                return _extenders;
            }
        }


        #endregion Anreichern mit Extender

        /// <summary>
        /// Switches to another document in a fixed order. Extenders hear about the switch first,
        /// and the previous document's fields are saved if changed and optionally taken for
        /// copying. The new document is then set and checked for ZUGFeRD, copied data is placed
        /// only where it has none, and all fields are reset through CreateNewIndexData. A null
        /// document resets the fields without storing those of the previous document.
        /// </summary>
        public void SelectDocument(ITrayDocument selectedDocument, bool copyIndexData)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, selectedDocument))
            using (BenchmarkTraceService.TraceScope("PlugIn: Select document"))
            using (var selectScope = new TraceScope(CommonComponent.WorkflowModule.SelectDocument, "Dokumentwechsel durchführen"))
            {

                // Cleared first, so data taken during an earlier switch is not copied when
                // copyIndexData is false or there is no previous document.
                _copiedIndexData = string.Empty;
                // Runs while Document still points to the previous document, so the extenders
                // receive the old document and its Guid.
                FireOnBeforeNewDocumentSelected();
                if (selectedDocument != null)
                {
                    // Vorhergehendes Dokument behandeln
                    using (var previousScope = new TraceScope(CommonComponent.WorkflowModule.HandlePreviousDocument, "Dokumentwechsel: Vorgängerdokument verarbeiten"))
                    {
                        // With no previous document nothing is saved or taken, so the first
                        // selection starts from the new document's own data.
                        if (Document != null)
                        {
                            Tracer.Information(Namespace.TraceCategory, "***********************************************");
                            Tracer.Information(Namespace.TraceCategory, "Aktuelles Dokument {0} wird behandelt", Document.Id);
                            Tracer.Information(Namespace.TraceCategory, "***********************************************");

                            // IndexDataChanged compares the current fields with PreviousIndexData.
                            // Saving has to happen here, before CreateNewIndexData below
                            // overwrites the fields with the new document's state.
                            if (IndexDataChanged)
                            {
                                Tracer.Information(Namespace.TraceCategory, "Indexdaten haben sich geändert und werden nun am Dokumentenkorb gespeichert.");

                                // A document in a container keeps its index data on the container,
                                // so all documents of that container share one set of fields.
                                if (Document.Container != null)
                                {
                                    Document.Container.IndexData = StoreIndexData();
                                }
                                else
                                {
                                    Document.IndexData = StoreIndexData();
                                }

                                // Lists the keys that StoreIndexData has just put into
                                // StoredIndexData; this is for tracing only.
                                foreach (var item in StoredIndexData.IndexDataItems)
                                {
                                    Tracer.Information(Namespace.TraceCategory, "Indexfeld: {0}", item.Key);
                                }
                            }
                            else
                            {
                                Tracer.Information(Namespace.TraceCategory, "Indexdaten haben sich nicht geändert -> Speichern des vorherigen Dokuments nicht erforderlich");
                            }

                            // Datenübernahme durchführen
                            if (copyIndexData)
                            {
                                // The container's data wins when present and not empty; otherwise
                                // the document's own data is taken, even when empty, and the empty
                                // check before copying filters that case out.
                                if (Document.Container != null && !string.IsNullOrEmpty(Document.Container.IndexData))
                                {
                                    _copiedIndexData = Document.Container.IndexData;
                                }
                                else
                                {
                                    _copiedIndexData = Document.IndexData;
                                }
                            }
                        }

                        previousScope.Done();
                    }

                    // Neues Dokument behandeln
                    using (var newScope = new TraceScope(CommonComponent.WorkflowModule.HandleNewDocument, "Dokumentwechsel: Neues Dokument verarbeiten"))
                    {
                        // Document must be set before the ZUGFeRD lookup and the reset, because
                        // both read the new document.
                        Document = selectedDocument;

                        Tracer.Information(Namespace.TraceCategory, "***********************************************");
                        Tracer.Information(Namespace.TraceCategory,
                                          "Neu selektiertes Dokument {0} wird behandelt",
                                          Document != null ? Document.Id.ToString() : "<null>");
                        Tracer.Information(Namespace.TraceCategory, "***********************************************");

                        // Wenn Dokument aus einem Dokumentenkorb selektiert wurde, in diesem aber noch keine Indexdaten vorhanden sind aber per Datenübernahme welche zum Schleppen vom vorigen Doukment vorhanden sind, selbige im Korb ablegen
                        ZUGFeRDResult = GetZUGFeRDResult(Document);

                        // Schleppen nicht durchführen, wenn es eine ZUGFeRD-Rechnung ist.
                        if (ZUGFeRDResult == null && (copyIndexData && !string.IsNullOrEmpty(_copiedIndexData)))
                        {
                            // Daten anpassen
                            _copiedIndexData = AdjustCopiedIndexData(_copiedIndexData, selectedDocument.AnalyzerData);

                            // Copied data is written only where the target holds no index data, so
                            // existing index data of the new document is not overwritten here. A
                            // document in a container receives it on the container.
                            if (Document.Container != null && string.IsNullOrEmpty(Document.Container.IndexData))
                            {
                                Tracer.Information(Namespace.TraceCategory, "Felder des vorhergehenden Dokuments werden zum Schleppen vorgesehen.");
                                Document.Container.IndexData = _copiedIndexData;
                            }
                            else if (selectedDocument.Container == null && string.IsNullOrEmpty(Document.IndexData) && Document != null)
                            {
                                Tracer.Information(Namespace.TraceCategory, "Felder des vorhergehenden Dokuments werden zum Schleppen vorgesehen.");
                                Document.IndexData = _copiedIndexData;
                            }
                        }

                        // The flag is set only while CreateNewIndexData runs, so code that reads
                        // it during the reset can tell a copying switch from a plain one.
                        SuspendWhileCopyingIndexData = copyIndexData;
                        CreateNewIndexData(true);
                        SuspendWhileCopyingIndexData = false;

                        newScope.Done();
                    }
                }
                else
                {
                    Tracer.Information(Namespace.TraceCategory, "***********************************************");
                    Tracer.Information(Namespace.TraceCategory, "Leeres Dokument wird selektiert");
                    Tracer.Information(Namespace.TraceCategory, "***********************************************");
                    // With no document there is nothing to check for ZUGFeRD, so the old result is
                    // dropped before the fields are reset.
                    ZUGFeRDResult = null;
                    Document = null;
                    CreateNewIndexData(false);
                }

                // Runs after the reset, so the extenders see the new document and its Guid.
                FireOnAfterNewDocumentSelected();

                // DocumentSelected is announced last, after the field events of the reset.
                FirePropertyChanged("DocumentSelected");

                selectScope.Done();
            }
        }

        /// <summary>
        /// Holt die entsprechenden Extender und gibt deren ereingnis weiter
        /// </summary>
        private void FireOnBeforeNewDocumentSelected()
        {
            // Only active index mask automation extenders are told about the coming switch.
            var indexMask = GetActiveExtenders<IIndexMaskAutomationExtender>();
            if (indexMask == null)
            {
                return;
            }

            // Materializes the deferred query once, so IsActive is not evaluated again by the
            // count check and the loop.
            var indexerMasks = indexMask as IList<IIndexMaskAutomationExtender> ?? indexMask.ToList();
            if (indexerMasks.Count < 1)
            {
                return;
            }

            foreach (var mask in indexerMasks)
            {
                // A document without a Guid, or no document at all, is reported with Guid.Empty.
                var documentGuid = Guid.Empty;
                if (Document != null && Document.Guid != null)
                {
                    documentGuid = (Guid)Document.Guid;
                }
                mask.OnBeforeNewDocumentSelected(documentGuid, Document);
            }
        }

        private void FireOnAfterNewDocumentSelected()
        {
            // Mirrors FireOnBeforeNewDocumentSelected but runs after the switch, so Document is
            // already the new one, or null.
            var indexMask = GetActiveExtenders<IIndexMaskAutomationExtender>();
            if (indexMask == null)
            {
                return;
            }

            var indexerMasks = indexMask as IList<IIndexMaskAutomationExtender> ?? indexMask.ToList();
            if (indexerMasks.Count < 1)
            {
                return;
            }

            foreach (var mask in indexerMasks)
            {
                var documentGuid = Guid.Empty;
                if (Document != null && Document.Guid != null)
                {
                    documentGuid = (Guid)Document.Guid;
                }
                mask.OnAfterNewDocumentSelected(documentGuid, Document);
            }
        }

        /// <summary>
        /// Behandelt kopierte Indexdaten.
        /// </summary>
        /// <param name="completeIndexData">
        /// Komplett Kopierte Indexdaten
        /// </param>
        /// <param name="analyzerDataOfSelectedDoc">
        /// Instanz vom der am Dokument hinterlegten Analyedaten  
        /// </param>
        protected virtual string AdjustCopiedIndexData(string completeIndexData, string analyzerDataOfSelectedDoc)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // Without subscribers to BeforeCopyIndexData, the copied XML is returned unchanged
                // and is never deserialized.
                var beforeHandler = BeforeCopyIndexData;

                if (beforeHandler != null)
                {
                    var serializedMaskIndexData = DeserializeIndexData(completeIndexData);
                    if (serializedMaskIndexData != null)
                    {
                        // Copies the items into a dictionary that handlers may edit.
                        // Dictionary.Add throws on a repeated key, so XML that holds the same key
                        // twice fails here.
                        var dictionary = new Dictionary<string, string>();
                        foreach (var item in serializedMaskIndexData.IndexDataItems)
                        {
                            dictionary.Add(item.Key, item.Value);
                        }
                        // Handlers change the dictionary in place;
                        // BeforeCopyIndexDataForZugferdInvoice is a helper they can call to blank
                        // invoice fields.
                        beforeHandler(this, new DataEventArgs<IDictionary<string, string>>(dictionary));

                        // The XML is rebuilt from the dictionary, so keys added by handlers are
                        // included, removed keys are gone, and the items follow the dictionary's
                        // enumeration order.
                        completeIndexData = GetSerializedIndexDataFromDictionary(dictionary);
                    }
                    else
                    {
                        // If the XML cannot be read, the original string is returned as it was and
                        // copying goes on with it.
                        Tracer.Error(Namespace.TraceCategory, "PresentationBase::AdjustCopiedIndexData canceled: DeserializeIndexData liefert Null!");
                    }
                }
                return completeIndexData;
            }
        }

        /// <summary>
        /// Returns Serialized XML from the Doc tray maskindexdaten
        /// </summary>
        /// <param name="dictionary">The IDictionary</param>
        /// <returns></returns>
        public string GetSerializedIndexDataFromDictionary(Dictionary<string, string> dictionary)
        {
            // Builds a fresh SerializedIndexData with one item per dictionary entry and serializes
            // it. For example, a single entry IndexMask.Area with value 1 yields XML with one item
            // of that key and value.
            var serializedMaskIndexData = new SerializedIndexData {IndexDataItems = new List<IndexDataItem>()};

            foreach (var item in dictionary)
            {
                serializedMaskIndexData.IndexDataItems.Add(new IndexDataItem(item.Key, item.Value));
            }

            return SerializeIndexData(serializedMaskIndexData);
        }

        #region Clear

        /// <summary>
        /// Löscht die Felder für das aktuelle Dokument
        /// </summary>
        public void ClearFields()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // Clears where SelectDocument stores data: on the container when there is one,
                // otherwise on the document.
                if (Document != null)
                {
                    if (Document.Container != null)
                    {
                        Document.Container.IndexData = null;
                    }
                    else
                    {
                        Document.IndexData = null;
                    }
                }

                // Also drops any data taken for copying, then resets the fields to their defaults
                // without a restore.
                _copiedIndexData = string.Empty;

                CreateNewIndexData(false);
            }
        }

        #endregion Clear

        #region Index

        /// <summary>
        /// Gibt TRUE zurück, wenn ein Indexfeld geändert und die neue Indexdaten gespeichert werden müssen.
        /// </summary>
        public bool IndexDataChanged
        {
            get
            {
                Tracer.Information(Namespace.TraceCategory, "Vergleich der aktuellen Indexdaten mit den ursprünglichen Indexdaten (direkt nach Selektion)");

                // Compares what StoreIndexData produces now with PreviousIndexData. Each read also
                // rebuilds StoredIndexData as a side effect.
                return IndexDataComparer(StoreIndexData(), PreviousIndexData);
            }
        }

        /// <summary>
        /// Vergleicht zwei Indexdaten-Sätze.
        /// </summary>
        /// <returns></returns>
        private bool IndexDataComparer(string newIndexData, string oldIndexData)
        {
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // Both empty means no change; exactly one empty means a change, whatever the other
                // one holds.
                if (string.IsNullOrEmpty(newIndexData) && string.IsNullOrEmpty(oldIndexData))
                {
                    Tracer.SetMethodReturnValue(methodTrace, false);
                    return false;
                }
                if (!string.IsNullOrEmpty(newIndexData) && string.IsNullOrEmpty(oldIndexData))
                {
                    Tracer.SetMethodReturnValue(methodTrace, true);
                    return true;
                }
                if (string.IsNullOrEmpty(newIndexData) && !string.IsNullOrEmpty(oldIndexData))
                {
                    Tracer.SetMethodReturnValue(methodTrace, true);
                    return true;
                }
                // Both sides are parsed with the shared serializer. Malformed XML throws out of
                // this method, because nothing here catches it.
                SerializedIndexData serializedMaskIndexData;
                using (var reader = new StringReader(newIndexData))
                {
                    serializedMaskIndexData = ((SerializedIndexData)_indexDataSerializer.Deserialize(reader));
                }
                SerializedIndexData serializedDocumentIndexData;
                using (var reader = new StringReader(oldIndexData))
                {
                    serializedDocumentIndexData = ((SerializedIndexData)_indexDataSerializer.Deserialize(reader));
                }
                var indexDataIsChanged = false;
                var bAreaWasSet = false;
                // Walks BaselineIndexData, records whether its IndexMask.DataType is RECORD
                // (ignoring case), and removes from the new data every item that the list's
                // Contains finds equal to a baseline item. Fields still at their baseline value
                // therefore take no part in the comparison.
                foreach (var indexDataItem in BaselineIndexData.IndexDataItems)
                {
                    if (indexDataItem.Key == "IndexMask.DataType" &&
                        string.Compare(indexDataItem.Value, "RECORD", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        bAreaWasSet = true;
                    }

                    // Beseitigt Änderungen die aus der Baseline-Datenmaske stammen
                    if (serializedMaskIndexData.IndexDataItems.Contains(indexDataItem))
                    {
                        serializedMaskIndexData.IndexDataItems.Remove(indexDataItem);
                        Tracer.Verbose(Namespace.TraceCategory,
                                       "serializedMaskIndexData.IndexDataItems.Remove: Key: {0} Value: {1}",
                                       indexDataItem.Key, indexDataItem.Value ?? "<null>");
                    }
                }

                // Each remaining new item is matched with the stored item of the same key, and the
                // first difference ends the loop with true. Example: the baseline has an empty
                // note, the new data has note x and the stored data note y, so the note stays in
                // the list, differs from the stored item, and the result is true.
                foreach (var indexDataItem in serializedMaskIndexData.IndexDataItems)
                {
                    var documentIndexDataItem =
                    serializedDocumentIndexData.IndexDataItems.FirstOrDefault(i => i.Key == indexDataItem.Key);
                    if (indexDataItem.Equals(documentIndexDataItem))
                    {
                        continue;
                    }
                    // Without a RECORD baseline, any difference counts as a change.
                    if (!bAreaWasSet)
                    {
                        indexDataIsChanged = true;
                        IndexDataComparerTraceChangedOldAndNewValue(indexDataItem, documentIndexDataItem);
                        break;
                    }

                    // Bereichsunterscheidung ist ignorierbar
                    // Wenn die Nummer 1/1 oder 33/1 seit der Kompatibilität nur fehlen, aber alles andere wie gewünscht ist
                    if (indexDataItem.Key == "IndexMask.Area")
                    {
                        // With a RECORD baseline, an area of 1 or 33 against an empty stored area
                        // counts as equal. Example: new area 33 against an empty stored area moves
                        // on to the next item, while new area 5 against an empty one reports a
                        // change.
                        if (documentIndexDataItem != null &&
                            string.IsNullOrEmpty(documentIndexDataItem.Value) &&
                            (string.Compare(indexDataItem.Value, "1", StringComparison.OrdinalIgnoreCase) == 0 || // Bereich 1/1 nicht gesetzt => ok
                             string.Compare(indexDataItem.Value, "33", StringComparison.OrdinalIgnoreCase) == 0    // Bereich 33/1 nicht gesetzt => ok
                            ))
                        {
                            continue;
                        }
                        indexDataIsChanged = true;
                        IndexDataComparerTraceChangedOldAndNewValue(indexDataItem, documentIndexDataItem);
                        break;
                    }

                    // Any other key that differs is a change, even with a RECORD baseline.
                    indexDataIsChanged = true;
                    IndexDataComparerTraceChangedOldAndNewValue(indexDataItem, documentIndexDataItem);
                    break;
                }

                Tracer.SetMethodReturnValue(methodTrace, indexDataIsChanged);
                return indexDataIsChanged;
            }
        }

        /// <summary>
        /// Trace des Unterschied, der für die Änderung verantwortlcih ist.
        /// </summary>
        /// <param name="indexDataItem">
        /// Der Unterschied
        /// </param>
        /// <param name="documentIndexDataItem">
        /// Die vorher hinterlegter Daten
        /// </param>
        private static void IndexDataComparerTraceChangedOldAndNewValue(
            IndexDataItem indexDataItem,
            IndexDataItem documentIndexDataItem)
        {
            // Builds the message only when verbose tracing is on for this category, so formatting
            // the arguments costs nothing in normal runs.
            if (!Tracer.IsTracingEnabled() || !Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                return;
            }

            Tracer.Verbose(
                Namespace.TraceCategory,
                "IndexDataComparer: First changed Property: Key: {0} New Value: {1} Old Value: {2}",
                indexDataItem != null ? indexDataItem.Key : "<null>",
                (indexDataItem != null && indexDataItem.Value != null) ? indexDataItem.Value : "<null>",
                (documentIndexDataItem != null && documentIndexDataItem.Value != null)
                    ? documentIndexDataItem.Value
                    : "<null>");
        }

        /// <summary>
        /// Ordner für den aktuellen Bereich aktualisieren.
        /// </summary>
        private void RefreshOrdner()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // Same in-place merge as RefreshRegister, here for the folders of the selected
                // area, with message DKO10051 for duplicate IDs.
                var masterdata = DmsDataAccess.ReadOrdner(_selectedBereich);

                Ordner.RaiseListChangedEvents = false;

                // Items deren Ordner neu sind, werden hinzugefügt
                var filteredEntryHash = new Hashtable();
                foreach (var newEntry in masterdata)
                {
                    var key = newEntry.ID;
                    if (!filteredEntryHash.ContainsKey(key))
                    {
                        filteredEntryHash.Add(newEntry.ID, newEntry);
                    }
                    else
                    {
                        ThrowExceptionWithMessagId("DKO10051", key, newEntry.Description);
                    }
                }

                // Items deren Ordner nicht mehr existiert, werden entfernt
                foreach (var removedItem in Ordner.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.ID)).ToList())
                {
                    Ordner.Remove(removedItem);
                }


                filteredEntryHash.Clear();
                foreach (var existingItem in Ordner)
                {
                    var key = existingItem.ID;
                    if (!filteredEntryHash.ContainsKey(key))
                    {
                        filteredEntryHash.Add(existingItem.ID, existingItem);
                    }
                    else
                    {
                        ThrowExceptionWithMessagId("DKO10051", key, existingItem.Description);
                    }
                }

                foreach (var newEntry in masterdata.Where(newEntry => !filteredEntryHash.ContainsKey(newEntry.ID)))
                {
                    Ordner.Add(newEntry);
                }

                // The folder is cleared when it no longer belongs to the area or when no area is
                // chosen. The SelectedOrdner setter then rebuilds the registers as well.
                if ((Ordner.All(o => o.ID != _selectedOrdner) && _selectedOrdner != null) || _selectedBereich == null)
                {
                    SelectedOrdner = null;
                }

                Ordner.RaiseListChangedEvents = true;
                Ordner.ResetBindings();

                WorkItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveFolders"] = Ordner;

                // Registers are rebuilt here too, because a folder that stays selected never goes
                // through its setter, and its register list would otherwise still belong to the
                // previous area.
                RefreshRegister();
            }
        }

        /// <summary>
        /// Wirft eine Exception mit einer entsprechenden Meldung
        /// </summary>
        /// <param name="messageId">Message-ID im XML-File</param>
        /// <param name="id">Log-Info</param>
        /// <param name="description">Log-Info</param>
        private void ThrowExceptionWithMessagId(string messageId, string id, string description)
        {
            // Null or empty arguments become empty strings, so neither the message parameters nor
            // the fallback text contain null.
            if (string.IsNullOrEmpty(messageId))
            {
                messageId = string.Empty;
            }

            if (string.IsNullOrEmpty(id))
            {
                id = string.Empty;
            }

            if (string.IsNullOrEmpty(description))
            {
                description = string.Empty;
            }



            var messageText = string.Empty;
            // The text comes from the message catalog with the ID and description filled in; the
            // built-in text is used only when the catalog has no entry for the message ID.
            var messageObject = MessageManager.GetMessageObject(messageId);

            if(messageObject != null)
            {
                messageObject.SetTextParams(id, description);
                messageText = messageObject.TextWithReplacedParameters;
            }
            else
            {
                // Fallback
                messageText = String.Format(
                    @"Die ID '{0}' von '{1}' exitiert mehrfach. Wenden Sie sich an den DMS-Service für die Datenkorrektur!", id, description);
            }

            Tracer.Error(Namespace.TraceCategory, messageText);
            // Always ends in an exception shown as a dialog, so the refresh methods stop at the
            // first duplicate ID.
            throw new DmsDocTrayPlugInException(messageId, messageText, ExceptionDisplayStyle.Dialog);
        }


        /// <summary>
        /// Speichert die Indexdaten
        /// </summary>
        /// <returns></returns>
        public virtual string StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                Tracer.Information(Namespace.TraceCategory, "Indexdaten werden in XML überführt (StoreIndexData)");

                // Rebuilds StoredIndexData from the current field values on every call. A missing
                // year or month is written as 0 because of GetValueOrDefault, and numbers use
                // invariant digits.
                StoredIndexData = new SerializedIndexData
                                  {
                                      IndexDataItems = new List<IndexDataItem>()
                                  };

                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.YearOfAssessment",
                                                                 SelectedYearOfAssessment.GetValueOrDefault().
                                                                     ToString(CultureInfo.InvariantCulture)));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.MonthOfAssessment",
                                                                 SelectedMonthOfAssessment.GetValueOrDefault().
                                                                     ToString(CultureInfo.InvariantCulture)));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Area", SelectedBereich));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Folder", SelectedOrdner));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Register", SelectedRegister));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Topic", Topic));
                // A missing reminder date is written as the formatted default DateTime, in the UI
                // culture, so the reading side must parse with that same culture.
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ReminderDate",
                    // ACHTUNG CurrentUICulture akzeptiert vorerst nur CurrentCulture! siehe OfficeMaskPresentationModel.InitMask()
                    ReminderDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)));

                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentState",
                                                                 SelectedDocumentStatus));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ShowNote",
                    ShowNote.ToString(CultureInfo.InvariantCulture)));
                // An empty or null note is written as an empty string.
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Note",
                                                                 string.IsNullOrEmpty(Note)
                                                                     ? string.Empty
                                                                     : Note.ToString(CultureInfo.InvariantCulture)));

                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.IsZugferdInvoice",
                                                                 IsZugferdInvoice.ToString()));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdResultType",
                                                                 ZugferdResultType));
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdResult",
                                                                 ZugferdResultText));

                // The amount item is written only when an amount is known; the other ZUGFeRD keys
                // are always written, null values included.
                if (ZugferdInvoiceAmount != null)
                {
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdInvoiceAmount",
                        ZugferdInvoiceAmount.Value.ToString(CultureInfo.InvariantCulture)));
                }
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdInvoiceNumber",
                                                                 ZugferdInvoiceNumber));

                // A missing invoice date is written like the reminder date, as the formatted
                // default DateTime in the UI culture.
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdInvoiceDate", 
                    ZugferdInvoiceDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)));

                return SerializeIndexData(StoredIndexData);
            }
        }

        /// <summary>
        /// Neue Maske mit leeren Indexdaten wird erzeugt
        /// </summary>
        public virtual void CreateNewIndexData(bool withRestore)
        {
            // Resets every field through its property setter, so each change fires
            // PropertyChanged, or is queued, and runs UpdateTopic.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "Leere Basis-Indexdaten erstellen"))
            {
                Tracer.Information(Namespace.TraceCategory, "Leere Indexdaten werden erzeugt (CreateNewIndexData)");

                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "SelectedYearOfAssessment null"))
                {
                    // A null year skips the two-digit completion and, unless
                    // SuspendAssignmentRefresh is set, refreshes the assignments.
                    SelectedYearOfAssessment = null;
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "SelectedMonthOfAssessment null"))
                {
                    SelectedMonthOfAssessment = null;
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "SelectedBereich null"))
                {
                    // Clearing the area rebuilds the folder list for no area, which clears the
                    // folder and register. The next two steps then find nothing to change, unless
                    // the area was already null.
                    SelectedBereich = null;
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "SelectedOrdner null"))
                {
                    SelectedOrdner = null;
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "SelectedRegister null"))
                {
                    SelectedRegister = null;
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "ShowNote null"))
                {
                    // A new mask starts with the note shown.
                    ShowNote = true; 
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "Note null"))
                {
                    Note = string.Empty;
                }
                using (new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "ReminderDate null"))
                {
                    ReminderDate = null;
                }
                // The ZUGFeRD values are plain properties and fire no events; ProcessZUGFeRDResult
                // fills them again for invoices.
                ZugferdResultType = null;
                ZugferdResultText = null;
                ZugferdInvoiceAmount = null;
                ZugferdInvoiceDate = null;
                ZugferdInvoiceNumber = null;
                IsZugferdInvoice = false;



                // The default status is the entry whose description is offen. Without such an
                // entry the status becomes an empty string, not null, and StoreIndexData writes it
                // as such.
                var theDocumentStatus =
                    DocumentStatus.FirstOrDefault(
                        d =>
                        d.Description ==
                        "offen");
                SelectedDocumentStatus = theDocumentStatus != null ? theDocumentStatus.ID : string.Empty;
            }
        }

        #endregion Index

        /// <summary>
        /// Aktualisiert das Topic
        /// </summary>
        protected virtual void UpdateTopic()
        {
        }

        /// <summary>
        /// Abrechnungsdatenzuweisung und TORDEREL-AuftragsNr aktualisieren
        /// </summary>
        protected virtual void RefreshAssignments(bool hash = true)
        {
        }

        #region IndexData Serializer

        /// <summary>
        /// Returns the parsed index data, or null for empty input or XML that fails to parse.
        /// Failures are traced, and only exceptions that DocTrayExceptionHelper.IsSystemException
        /// reports are rethrown.
        /// </summary>
        public SerializedIndexData DeserializeIndexData(string serializedIndexData)
        {
            try
            {
                if (!string.IsNullOrEmpty(serializedIndexData))
                {
                    SerializedIndexData serializedMaskIndexData;
                    using (var reader = new StringReader(serializedIndexData))
                    {
                        serializedMaskIndexData = ((SerializedIndexData)_indexDataSerializer.Deserialize(reader));
                    }
                    return serializedMaskIndexData;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(Namespace.TraceCategory, ex);
                if (DocTrayExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the data with the shared serializer into a string. Because it goes through a
        /// StringWriter, the XML declaration names UTF-16.
        /// </summary>
        public string SerializeIndexData(SerializedIndexData indexData)
        {
            using (var writer = new StringWriter())
            {
                _indexDataSerializer.Serialize(writer, indexData);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Returns null for empty input and for the two status markers, which are not XML. It also
        /// returns null when the document already has a ZUGFeRD result, or when parsing fails with
        /// an exception that is not a system exception.
        /// </summary>
        protected AnalyserData DeserializeAnalyserData(string serializedAnalyserData)
        {
            AnalyserData serializedAnalyserInstance = null;
            if (string.IsNullOrEmpty(serializedAnalyserData))
            {
                return null;
            }
            try
            {
                // ZUGFeRDResult has to be set before this runs; SelectDocument sets it before
                // CreateNewIndexData, so the analyser data of a ZUGFeRD invoice is skipped.
                if (ZUGFeRDResult == null && serializedAnalyserData != "waitforanalysis" && serializedAnalyserData != "analysiserroroccurred")
                {
                    using (var analyseScope = new TraceScope(OfficeComponent.WorkflowModule.DeserializeAnalyserData, "Analysedaten deserialisieren"))
                    {
                        using (var reader = new StringReader(serializedAnalyserData))
                        {
                            serializedAnalyserInstance = ((AnalyserData)_analyzerDataSerializer.Deserialize(reader));
                        }

                        analyseScope.Done();
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(Namespace.TraceCategory, ex);
                if (DocTrayExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
                serializedAnalyserInstance = null;
            }
            return serializedAnalyserInstance;
        }

        /// <summary>
        /// Erweitert die übergebenen Indexdaten um die nötigen ZUGFeRD-Information
        /// </summary>
        /// <param name="baseLineIndexdata"></param>
        protected void AddBaseLineZUGFeRDInfos(SerializedIndexData baseLineIndexdata)
        {
            // Adds the ZUGFeRD keys with the values that a non-invoice holds, so IndexDataComparer
            // drops them as unchanged baseline items when nothing invoice-related was set. A null
            // baseline is ignored.
            if (baseLineIndexdata == null)
            {
                return;
            }

            baseLineIndexdata.IndexDataItems.Add(new IndexDataItem("IndexMask.IsZugferdInvoice", "false"));
            baseLineIndexdata.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdResultType", null));
            baseLineIndexdata.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdResult", null));
            baseLineIndexdata.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdInvoiceAmount", null));
            baseLineIndexdata.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdInvoiceDate", null));
            baseLineIndexdata.IndexDataItems.Add(new IndexDataItem("IndexMask.ZugferdInvoiceNumber", null));
        }
        #endregion

        #region ZUGFeRD

        /// <summary>
        /// Liefert das ZUGFeRD-Ergebnis, falls es sich um eine ZUGFeRD-Rechnung handelt.
        /// </summary>
        /// <param name="currentDocument">Das Dokument, dessen ZUGFeRD-Infos abgefragt werden sollen.</param>
        public OperationResult GetZUGFeRDResult(ITrayDocument currentDocument)
        {
            using (var zugferdScope = new TraceScope(CommonComponent.WorkflowModule.HandleZUGFeRD, "Dokumentwechsel: ZUGFeRD-Aufruf für neues Dokument"))
            {
                OperationResult retVal = null;

                // Only documents whose application is .pdf (case ignored) and whose ZUGFeRD status
                // is Ok are examined; every other document yields null.
                if (currentDocument != null && string.Compare(currentDocument.Application, ".pdf", StringComparison.InvariantCultureIgnoreCase) == 0 && currentDocument.ZugferdStatus == ZugferdStatus.Ok)
                {
                    try
                    {
                        // The stored result XML is read with a DataContractSerializer. A failure
                        // that is not a system exception is traced and yields null.
                        OperationResult zugferdResult = DeserializeFromXmlString<OperationResult>(currentDocument.ZugferdResult);

                        // The result is accepted only when its first InvoiceInfo entry is Ok; a
                        // missing InvoiceInfo also yields null.
                        var invoiceInfo = zugferdResult.Results.Cast<Result>().Where(obj => obj as InvoiceInfo != null).Select(obj => obj as InvoiceInfo).FirstOrDefault();
                        if (invoiceInfo != null && invoiceInfo.ResultType == ResultType.Ok)
                        {
                            retVal = zugferdResult;
                        }
                        else
                        {
                            retVal = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure the result stays null, so SelectDocument treats the document
                        // as no ZUGFeRD invoice and allows copying.
                        retVal = null;
                        Tracer.Error(Namespace.TraceCategory, ex);
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                    }
                }

                zugferdScope.Done();

                // Wenn null, wird Zugferd im Schleppen nicht angerührt
                return retVal;
            }
        }

        /// <summary>
        /// Konvertiert das ZUGFeRD-Ergebnis zum anzeigbaren Resultat
        /// </summary>
        protected virtual void ProcessZUGFeRDResult()
        {
            // Zuerst ZUGFeRD verarbeiten
            if (ZUGFeRDResult != null)
            {
                // With a result present, the document counts as an invoice even when the Invoice
                // entry below is missing or not Ok. In that case the type is Warning and no values
                // or highlights are set.
                IsZugferdInvoice = true;
                string returnType = null;

                var invoiceInfo = ZUGFeRDResult.Results.Cast<Result>().Where(obj => obj is InvoiceInfo).Select(obj => obj as InvoiceInfo).FirstOrDefault();
                if (invoiceInfo != null)
                {
                    ZugferdResultText = invoiceInfo.InfoText;
                }

                var invoice = ZUGFeRDResult.Results.Cast<Result>().Where(obj => obj is Invoice).Select(obj => obj as Invoice).FirstOrDefault();
                if (invoice != null && invoice.ResultType == ResultType.Ok)
                {
                    // The order sets the final type: the legal check gives Information or Warning,
                    // and then a test invoice forces Warning. Example: a passed check on a test
                    // invoice first gives Information, then Warning.
                    DoZUGFeRDLegalCheck(ZUGFeRDResult, ref returnType);
                    DoTestInvoiceCheck(invoice, ref returnType);
                    ShowInvoiceInfoOnViewer(invoice);
                    SetIndexDataWithZUGFeRDInfo(invoice);
                }
                else
                {
                    // An invoice entry that is missing or not Ok leaves only InfoText as result
                    // text, shown with a warning.
                    returnType = "Warning";

                }

                ZugferdResultType = returnType;
            }
            else
            {
                // Without a result, all ZUGFeRD display state is cleared and the viewer tab goes
                // back to OCR. With automation on only the status bar is hidden; otherwise the
                // panels are hidden.
                IsZugferdInvoice = false;
                ZugferdResultText = null;
                ZugferdResultType = null;

                DocTrayViewerManager.SetTabHeader("OCR");

                if (DocTrayAutomationManager.IsAutomationEnabled)
                {
                    DocTrayViewerManager.HideStatusBar();
                }
                else
                {
                    DocTrayViewerManager.HidePanels();
                }
            }

            // Called in both branches, but it publishes only when a result exists.
            FireShowZUGFeRDInfo();
        }

        /// <summary>
        /// Builds a note text from an Ok invoice: the date as dd.MM.yyyy, the gross amount only for
        /// EUR with a comma as decimal separator, and the number cut to its last 12 characters,
        /// joined by spaces. Example: amount 1234.50 and number ABCDE-1234567890 give BetragBrutto
        /// "1234,50" BelegNr "E-1234567890". No result, or an invoice that is not Ok, gives an
        /// empty string.
        /// </summary>
        public string GetNoteByZUGFeRDInformation(OperationResult result)
        {
            if (result != null)
            {
                var invoice = result.Results.Cast<Result>().Where(obj => obj is Invoice).Select(obj => obj as Invoice).FirstOrDefault();

                if (invoice != null && invoice.ResultType == ResultType.Ok)
                {
                    string textForOCR = string.Empty;

                    if (invoice.InvoiceDateFormatted > DateTime.MinValue)
                    {
                        textForOCR += string.Format("BelegDatum \"{0}\"", invoice.InvoiceDateFormatted.ToString("dd.MM.yyyy"));
                    }

                    if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > decimal.MinValue && invoice.AmountFormatted.Currency == "EUR")
                    {
                        // Invariant formatting fixes a point as separator, which is then swapped
                        // for a comma whatever the user's culture is; no thousands separators are
                        // written.
                        var amountFormatted = invoice.AmountFormatted.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                        textForOCR += string.Format(" BetragBrutto \"{0}\"", amountFormatted);
                    }

                    if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
                    {
                        var validNum = GetValidInvoiceNumber(invoice.NumberFormatted);
                        textForOCR += string.Format(" BelegNr \"{0}\"", validNum);
                    }

                    // Trim removes the leading space that is left when the date part is missing.
                    return textForOCR.Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Bestätigungsverhalten bei der Konfiguration für Indexdaten
        /// </summary>
        public virtual string IndexDataFormConfigurationKey { get; set; }

        /// <summary>
        /// Bestätigungsverhalten bei der Konfiguration für Indexdaten.
        /// </summary>
        /// <param name="controlName">
        /// Der Kontrollname.
        /// </param>
        /// <param name="configuredProperty">
        /// Die Eigenschaft, die konfiguriert wird.
        /// </param>
        /// <param name="preferredValue">
        /// Der gewünschte Wert.
        /// </param>
        /// <returns>
        /// <see cref="bool"/>.
        /// </returns>
        public virtual bool ConfirmConfigurationValue(
          string controlName,
          ConfiguredProperty configuredProperty,
          bool preferredValue)
        {
            // The base accepts the preferred value unchanged; overrides can decide otherwise.
            return preferredValue;
        }

        #region Private Helper Methods
        private T DeserializeFromXmlString<T>(string xmlString)
        {
            // The known types let the serializer create the concrete Result subclasses inside
            // Results; a result holding any other subclass fails to deserialize.
            var knownTypeList = new List<Type>()
            {
                typeof(InvoiceInfo),typeof(Invoice),typeof(LegalCheckResult),typeof(Torderel.ZUGFeRD.Interface.BusinessObjects.Company)
            };

            var dataContractSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T), knownTypeList);
            using (StringReader stringReader = new StringReader(xmlString))
            {
                using (var xmlReader = XmlReader.Create(stringReader))
                {
                    return (T)dataContractSerializer.ReadObject(xmlReader);
                }
            }
        }

        private void DoZUGFeRDLegalCheck(OperationResult result, ref string returnType)
        {
            // Only the first LegalCheckResult counts: a missing one or one not Ok gives Warning,
            // and a passed check gives Information.
            var legalCheck = result.Results.Cast<Result>().Where(obj => obj is LegalCheckResult).Select(obj => obj as LegalCheckResult).FirstOrDefault();
            if (legalCheck != null && legalCheck.ResultType == ResultType.Ok)
            {
                returnType = legalCheck.CheckPassed ? "Information" : "Warning";
            }
            else
            {
                returnType = "Warning";
            }
        }

        private void DoTestInvoiceCheck(Invoice invoice, ref string returnType)
        {
            // Applied after the legal check, so it overrides an Information type.
            if(invoice != null &&invoice.IsTestInvoice)
            {
                // Wenn es eine Testrechnung ist, ist immer Warnung
                returnType = "Warning";
            }
        }

        /// <summary>
        /// Beriecht dem Informationsicon, dass es sich um eine Rechnung handelt
        /// </summary>
        /// <param name="invoice"></param>
        protected virtual void ShowInvoiceInfoOnViewer(Invoice invoice)
        {
            // Collects one highlight for each value present: date, number and EUR amount. Values
            // that are missing or out of range get none, and even an empty list is passed to the
            // viewer.
            IList<ViewerGeometry> coordinatesForRectangles = new List<ViewerGeometry>();

            if (invoice.InvoiceDateFormatted > DateTime.MinValue)
            {
                var dateParam = new ViewerGeometry
                {
                    Key = "Belegdatum",
                    Value = invoice.InvoiceDateFormatted.ToShortDateString(),
                    Confidence = ViewerConfidence.Match
                };
                coordinatesForRectangles.Add(dateParam);
            }

            if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
            {
                var labelArray = new ViewerGeometry
                {
                    Key = "Belegnummer",
                    Value = invoice.NumberFormatted,
                    Confidence = ViewerConfidence.Match
                };
                coordinatesForRectangles.Add(labelArray);
            }

            // The amount is formatted as currency in the current culture with an empty symbol and
            // then trimmed, so grouping and decimals follow the culture without a symbol. In a
            // culture that writes 1.234,50 followed by a space and the symbol, the result is
            // 1.234,50.
            if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > decimal.MinValue && invoice.AmountFormatted.Currency == "EUR")
            {
                // Die Waehrung loschlagen &z.T. weitere peinliche Sonderzeichen 
                var info = CultureInfo.CurrentCulture.NumberFormat;
                // Cloned so that clearing the symbol affects only this formatting and not the
                // current culture.
                info = (NumberFormatInfo)info.Clone();
                info.CurrencySymbol = "";
                var amountFormatted = invoice.AmountFormatted.Value.ToString("C", info).Trim();
                var labelArray = new ViewerGeometry
                {
                    Key = "Betrag",
                    Value = amountFormatted,
                    Confidence = ViewerConfidence.Match
                };
                coordinatesForRectangles.Add(labelArray);
            }
            DocTrayViewerManager.HighlightAreas(coordinatesForRectangles);
        }

        private void SetIndexDataWithZUGFeRDInfo(Invoice invoice)
        {
            if (invoice != null)
            {
                // A non-EUR amount is not taken; instead a resource text is appended to the result
                // text shown to the user.
                if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > decimal.MinValue)
                {
                    if (invoice.AmountFormatted.Currency == "EUR")
                    {
                        ZugferdInvoiceAmount = invoice.AmountFormatted.Value;
                    }
                    else
                    {
                        ZugferdResultText = ZugferdResultText + ResourceDataManager.Get<string>("IndexMask.ZUGFeRD_Message_Xml_Error", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    }
                }

                if (invoice.InvoiceDateFormatted > DateTime.MinValue)
                {
                    ZugferdInvoiceDate = invoice.InvoiceDateFormatted;
                }

                // The number is always cut to at most 12 characters, counted from the end; null
                // stays null.
                ZugferdInvoiceNumber = GetValidInvoiceNumber(invoice.NumberFormatted);
            }
        }

        /// <summary>
        /// Keeps the last 12 characters of longer numbers. For example ABCDE-1234567890, with 16
        /// characters, becomes E-1234567890, while shorter numbers and null are returned as they
        /// are.
        /// </summary>
        private string GetValidInvoiceNumber(string invoiceNumber)
        {
            var validNumber = invoiceNumber;
            if (invoiceNumber != null && invoiceNumber.Length > 12)
            {
                validNumber = invoiceNumber.Substring(invoiceNumber.Length - 12, 12);
            }
            return validNumber;
        }
        #endregion

        /// <summary>
        /// Raised by AdjustCopiedIndexData before copied index data is applied. Handlers receive
        /// the copied items as an editable dictionary, which is then serialized back.
        /// </summary>
        [EventPublication("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData")]
        public event EventHandler<DataEventArgs<IDictionary<string, string>>> BeforeCopyIndexData;

        /// <summary>
        /// Published globally with the pair of result type and result text for the viewer's invoice
        /// info.
        /// </summary>
        [EventPublication("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKeys.ViewerShowInvoiceInfo", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<KeyValuePair<string, string>>> ShowZUGFeRDInfo;
        private void FireShowZUGFeRDInfo()
        {
            if (ZUGFeRDResult != null)
            {
                var handler = ShowZUGFeRDInfo;
                if (handler != null)
                {
                    // The key is the type (Information or Warning) and the value is the result
                    // text.
                    handler(this, new DataEventArgs<KeyValuePair<string, string>>(new KeyValuePair<string, string>(ZugferdResultType, ZugferdResultText)));
                }

                DocTrayViewerManager.SetTabHeader("ZUGFeRD");
            }
        }

        /// <summary>
        /// Helper for BeforeCopyIndexData handlers: when the copied data belongs to a ZUGFeRD
        /// invoice, the invoice-specific values are blanked so they are not carried to the next
        /// document. Data without the flag, with a flag that does not parse, or with false stays
        /// untouched.
        /// </summary>
        protected static void BeforeCopyIndexDataForZugferdInvoice(DataEventArgs<IDictionary<string, string>> e)
        {
            if (e == null || e.Data == null)
            {
                return;
            }

            var indexData = e.Data;

            if (indexData.ContainsKey("IndexMask.IsZugferdInvoice"))
            {
                bool isZugferdInvoice;
                if (bool.TryParse(indexData["IndexMask.IsZugferdInvoice"], out isZugferdInvoice))
                {
                    if (!isZugferdInvoice)
                    {
                        return;
                    }

                    if (indexData.ContainsKey("IndexMask.Note"))
                    {
                        // Note and document date are overwritten only when present, the date with
                        // the text of DateTime.MinValue. The ZUGFeRD keys below are set whether
                        // present or not, so the copy always ends up marked as a non-invoice.
                        SetIndexDataValue(indexData, "IndexMask.Note", string.Empty);
                    }

                    if (indexData.ContainsKey("IndexMask.DocumentDate"))
                    {
                        // ACHTUNG CurrentUICulture akzeptiert vorerst nur CurrentCulture! siehe OfficeMaskPresentationModel.InitMask()
                        var dateTimeString = DateTime.MinValue.ToString(CultureInfo.CurrentUICulture);
                        SetIndexDataValue(indexData, "IndexMask.DocumentDate", dateTimeString);
                    }


                    // These are the same values that AddBaseLineZUGFeRDInfos writes into the
                    // baseline.
                    SetIndexDataValue(indexData, "IndexMask.IsZugferdInvoice", "false");
                    SetIndexDataValue(indexData, "IndexMask.ZugferdResultType", null);
                    SetIndexDataValue(indexData, "IndexMask.ZugferdResult", null);
                    SetIndexDataValue(indexData, "IndexMask.ZugferdInvoiceAmount", null);
                    SetIndexDataValue(indexData, "IndexMask.ZugferdInvoiceDate", null);
                    SetIndexDataValue(indexData, "IndexMask.ZugferdInvoiceNumber", null);
                }
            }
        }

        /// <summary>
        /// Replaces the value of an existing key or adds the key; a null dictionary or key is
        /// ignored.
        /// </summary>
        private static void SetIndexDataValue(IDictionary<string, string> indexDataItems, string key, string value)
        {
            if (indexDataItems == null)
            {
                return;
            }

            if (key == null)
            {
                return;
            }

            if (indexDataItems.ContainsKey(key))
            {
                indexDataItems[key] = value;
                return;
            }
            indexDataItems.Add(key, value);
        }



        #endregion

        /// <summary>
        /// Notiz um OCR Daten ergänzen
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataEventArgs{String}" /> instance containing the event data.</param>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.NewOcrNoteAvailable", ThreadOption.UserInterface)]
        public void OnNewOcrNoteAvailable(object sender, DataEventArgs<string> e)
        {
            Tracer.Information(Namespace.TraceCategory, "Viewer selektion wurde OCR erkannt und wird nun an die Notiz angefügt");
            // Appends the recognized text on a new line, or takes it as the whole note when the
            // note is empty; for example, note A and data B give A, CR LF, B. The subscription
            // runs this on the UI thread.
            Note = string.IsNullOrEmpty(Note) ? string.Format("{0}", e.Data) : string.Format("{0}\r\n{1}", Note, e.Data);
        }
    }
}
