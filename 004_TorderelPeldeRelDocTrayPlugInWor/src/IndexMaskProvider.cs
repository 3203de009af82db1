/*
 * Runs the document tray's index form: it creates and shows the form, highlights in the viewer the
 * values found by automatic analysis, checks the entries and files documents or receipts in the
 * archive. ShowIndexMask must run first, because it creates IndexMaskPresentation, which almost
 * every other member reads. Archive filters the selection and passes it to ArchiveDocuments.
 * ArchiveDocumentToDms checks the topic rule and the login, builds a property list according to
 * the selected index data type, checks it, adds the document and may create a follow-up task. The
 * cached client and the task-creation flag are shared state that is reset after every archive run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Public.Viewer;
using Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Extenders;
using Torderel.Framework.Interop.WinApi.WindowsMgt;
using Torderel.Framework.Messages;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using WorkflowModule = Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule;
using IRegister = Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.IRegister;


namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    using System.Collections.Generic;

    /// <summary>
    /// Kapselt die Kernfunktionen des Dokumentenkorbs
    /// </summary>
    [WorkItem(typeof (IIndexMaskProvider))]
    public class IndexMaskProvider : ProviderBase, ISingleSelectIndexMaskProvider
    {
        #region constructor

        /// <summary>
        /// Only stores the injected presentation manager; services are resolved lazily later, and
        /// the presentation itself is created in ShowIndexMask.
        /// </summary>
        [InjectionConstructor]
        public IndexMaskProvider([ServiceDependency] IPresentationManager presentationManager)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, presentationManager))
            {
                this.PresentationManager = presentationManager;
            }
        }

        #endregion
        #region local variables

        /// <summary>
        /// These are the Win32 message number of WM_SETCURSOR and the HTCLIENT hit-test code.
        /// DisableWaitCursorForModalCall sends them to the active form so the cursor is reset
        /// before a modal message box appears.
        /// </summary>
        private const int WmSetCursor = 0x0020;
        private const int HtClient = 1;

        /// <summary>
        /// Smart part that shows the form, created in ShowIndexMask. ArchiveDocuments casts it to
        /// IWindow to focus the first input control again after a successful archive.
        /// </summary>
        protected ISmartPart IndexMaskSmartPart;

        /// <summary>
        /// Backing fields for lazily resolved services. Each is fetched on first use and kept for
        /// the life of the provider, except _dmsClient, which ArchiveDocuments clears at the end of
        /// every run.
        /// </summary>
        private IDmsDataAccess _dmsDataAccess;
        private IDocTrayMasterDataTransferService _docTrayMasterDataTransferService;
        private IClient _dmsClient;
        private IRulesEngine _rulesEngine;
        private IConfigurationService _configurationService;

        /// <summary>
        /// Initially the Tray must allow the creation of Task. This Fact could be declined to false
        /// in some Savepoints in which it is not DesignAllowed to create Tasks. Afterwards
        /// This Set Back to True.
        /// </summary>
        private bool _isTaskCreationAllowedInContext = true;

        /// <summary>
        /// Presentation model of the form, set in ShowIndexMask. Nearly every method dereferences
        /// it without a null check, so those methods assume ShowIndexMask has already run.
        /// </summary>
        protected IndexMaskPresentation IndexMaskPresentation;

        /// <summary>
        /// Referenz auf den PresentationManager.
        /// Darüber können während der Laufzeit Actions/Menüs/Toolbars (erzeugt in .Resource.dll) hinzugefügt werden
        /// </summary>
        protected readonly IPresentationManager PresentationManager;

        #endregion

        #region local properties

        /// <summary>
        /// Resolved from the local Services container on first access, whereas the master-data and
        /// configuration services below come from DmsServiceProvider.
        /// </summary>
        private IDmsDataAccess DmsDataAccess
        {
            get { return _dmsDataAccess ?? (_dmsDataAccess = Services.Get<IDmsDataAccess>()); }
        }

        /// <summary>
        /// Fetched from DmsServiceProvider on first use. GetDmsClientInformation,
        /// GetDmsClientAndOrderInformation and GetDmsCasefileInformation all go through this
        /// instance.
        /// </summary>
        private IDocTrayMasterDataTransferService MasterDocTrayMasterDataTransferService
        {
            get
            {
                if (_docTrayMasterDataTransferService == null)
                {
                    _docTrayMasterDataTransferService = DmsServiceProvider.GetService<IDocTrayMasterDataTransferService>();
                }

                return _docTrayMasterDataTransferService;
            }
        }

        /// <summary>
        /// Also from DmsServiceProvider. It is used only to read the default client and order that
        /// law-file archiving falls back on.
        /// </summary>
        private IConfigurationService ConfigurationService
        {
            get
            {
                if (_configurationService == null)
                {
                    _configurationService = DmsServiceProvider.GetService<IConfigurationService>();
                }

                return _configurationService;
            }
        }

        /// <summary>
        /// Client record for the client number currently selected in the form. The getter looks the
        /// number up in the Clients list and, if the entry has a non-empty ID, fetches and caches
        /// the full record. If no entry matches, null is returned and nothing is cached, so the
        /// lookup repeats on the next read. Once cached, the value no longer follows later changes
        /// of the selection until it is set to null, which ArchiveDocuments does in its finally
        /// block.
        /// </summary>
        private IClient DmsClient
        {
            get
            {
                if (_dmsClient == null)
                {
                    // Prüfen, ob in der SDD ein Mandant ausgewählt wurde
                    var browseClient = IndexMaskPresentation.Clients.FirstOrDefault(c => c.Number == IndexMaskPresentation.SelectedClientNumber);
                    if (browseClient != null && browseClient.ID != Guid.Empty)
                    {
                        _dmsClient = GetDmsClientInformation(browseClient.ID);
                    }
                }
                return _dmsClient;
            }
            set { _dmsClient = value; }
        }

        /// <summary>
        /// Rules engine from Services, cached after the first use; ShowIndexMask registers the
        /// presentation as its target.
        /// </summary>
        protected IRulesEngine RulesEngine
        {
            get { return _rulesEngine ?? (_rulesEngine = Services.Get<IRulesEngine>(true)); }
        }

        // Events --------------------------------------------------

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region local methods

        /// <summary>
        /// Highlights in the viewer the area where the automatic analysis found the value of the
        /// form member named in e.Data. Nothing happens when automation is off, when no analyser
        /// data exist, when no document is shown, or when the document sits in a container whose
        /// first document is another one. So only a standalone document or the first document of a
        /// container is highlighted. Except for the client, each case highlights only while the
        /// form still holds the value the analyser proposed.
        /// </summary>
        [EventSubscription("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberSelected", ThreadOption.UserInterface)]
        public void OnHighlightingRelevantMemberSelected(object sender, DataEventArgs<string> e)
        {
            if (!DocTrayAutomationManager.IsAutomationEnabled)
                return;
            if (IndexMaskPresentation.AnalyzerData == null)
                return;

            var trayDocument = IndexMaskPresentation.Document;
            if (trayDocument == null || ( trayDocument.Container != null && trayDocument.Container.Documents.Count > 0 && trayDocument.Container.Documents[0] != trayDocument ))
                return;

            IList<ViewerGeometry> areas;
            switch (e.Data)
            {
                case "IndexMask.Client":
                    // The client case always highlights and passes the selected client number as
                    // an extra argument. No comparison against the analyser value is made here.
                    areas = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.Client", IndexMaskPresentation.AnalyzerData, IndexMaskPresentation.SelectedClientNumber.ToString());
                    if (areas != null)
                        DocTrayViewerManager.HighlightAreas(areas);
                    break;

                case "IndexMask.TopicRules":
                    // Skips highlighting when the selected rule differs from the analyser's DmsId
                    // parameter. The exception is when nothing is selected while Type is
                    // non-blank, DmsId is blank and IsBaseType is "0". For example, a selection
                    // "A" against a DmsId "B" breaks without highlighting, while a selection "A"
                    // against a DmsId "A" falls through to the highlighting below.
                    if (IndexMaskPresentation.SelectedTopicRule != PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", IndexMaskPresentation.AnalyzerData, "Dms.TopicRules.DmsId") &&
                        (!string.IsNullOrWhiteSpace(IndexMaskPresentation.SelectedTopicRule) ||
                        string.IsNullOrWhiteSpace(PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", IndexMaskPresentation.AnalyzerData, "Dms.TopicRules.Type")) ||
                        !string.IsNullOrWhiteSpace(PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", IndexMaskPresentation.AnalyzerData, "Dms.TopicRules.DmsId")) ||
                        PeaManager.GetAnalyserCustomParameter("IndexMask.TopicRules", IndexMaskPresentation.AnalyzerData, "Dms.TopicRules.IsBaseType") != "0"))
                        break;

                    areas = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.TopicRules", IndexMaskPresentation.AnalyzerData);
                    if (areas != null)
                        DocTrayViewerManager.HighlightAreas(areas);
                    break;

                case "IndexMask.YearOfAssessment":
                    // Compares the selected year as text with the analyser's value, so a selected
                    // 2019 matches only the string "2019". A cleared year never highlights.
                    if (IndexMaskPresentation.SelectedYearOfAssessment.HasValue && Convert.ToString(IndexMaskPresentation.SelectedYearOfAssessment.Value) == PeaManager.GetAnalyserValue("IndexMask.YearOfAssessment", IndexMaskPresentation.AnalyzerData))
                    {
                        areas = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.YearOfAssessment", IndexMaskPresentation.AnalyzerData);
                        if (areas != null)
                            DocTrayViewerManager.HighlightAreas(areas);
                    }
                    break;

                case "IndexMask.DocumentDate":
                    // The date is compared through ToShortDateString, which uses the current
                    // culture. The match therefore needs the analyser value in that same
                    // short-date format.
                    if (IndexMaskPresentation.DocumentDate.HasValue && IndexMaskPresentation.DocumentDate.Value.ToShortDateString() == PeaManager.GetAnalyserValue("IndexMask.DocumentDate", IndexMaskPresentation.AnalyzerData))
                    {
                        areas = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.DocumentDate", IndexMaskPresentation.AnalyzerData);
                        if (areas != null)
                            DocTrayViewerManager.HighlightAreas(areas);
                    }
                    break;

                case "IndexMask.Lawfile":
                    // Law-file IDs are compared ignoring case, so a selection that differs from
                    // the analyser value only in letter case still highlights.
                    if (String.Equals(IndexMaskPresentation.SelectedLawfile, PeaManager.GetAnalyserValue("IndexMask.Lawfile", IndexMaskPresentation.AnalyzerData), StringComparison.InvariantCultureIgnoreCase))
                    {
                        areas = PeaManager.GetGeometryInformationByKey(trayDocument, "IndexMask.Lawfile", IndexMaskPresentation.AnalyzerData);
                        if (areas != null)
                            DocTrayViewerManager.HighlightAreas(areas);
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors the automation switch into the same state key that ShowIndexMask fills. The
        /// state entry therefore follows later toggles, not just the value read when the form was
        /// built.
        /// </summary>
        [EventSubscription("topics://PeldeRel.Dokumentekorb.Workflow.AutomationEnablingChanged", ThreadOption.UserInterface)]
        public void OnAutomationEnablingChanged(object sender, DataEventArgs<bool> e)
        {
            State["PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled"] = e.Data;
        }

        #endregion

        #region state properties

        /// <summary>
        /// Bound to the IsLoaded state entry. OnRunStarted sets that entry to false, and
        /// OnStateLoadModeChanged copies every later change into this property.
        /// </summary>
        [State("PeldeRel.Dokumentenkorb.State.IsLoaded")]
        public bool LoadMode { get; set; }

        #endregion

        #region state change - event handler

        /// <summary>
        /// Copies the new IsLoaded value into LoadMode; the cast assumes the state entry always
        /// holds a bool.
        /// </summary>
        [StateChanged("PeldeRel.Dokumentenkorb.State.IsLoaded", ThreadOption.UserInterface)]
        public void OnStateLoadModeChanged(object sender, StateChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, sender, e))
            {
                LoadMode = (bool) e.NewValue;
            }
        }

        #endregion

        #region overrides

        protected override void OnInitialized()
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                base.OnInitialized();
            }
        }

        /// <summary>
        /// Initialises state, loads the index-form extension plug-ins, refreshes presentations from
        /// the default resource assembly and activates the work item, in that order. Any exception
        /// is traced and shown to the user instead of propagating. A failed start therefore leaves
        /// the work item in whatever state the completed steps reached.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                try
                {
                    base.OnRunStarted();

                    // Both flags start as false; ShowIndexMask later sets the Vgs flag from the
                    // presentation's VgsManager.
                    State["PeldeRel.Dokumentenkorb.State.IsLoaded"] = false;
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] = false;
                    LoadIndexMaskExtensionPlugIns("torderel.dmsdoctray.indexmask.extension");
                    PresentationManager.UpdatePresentations("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");

                    Activate();
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception, "OnRunStarted()");
                    ExceptionInfo.ShowException("Dokumenten" + "korb - DokumentekorbWorkItem", exception);
                }
            }
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, args))
            {
                base.OnTerminating(args);
            }
        }

        /// <summary>
        /// Any change to the data-quality message list makes the code decide again which messages
        /// are shown.
        /// </summary>
        private void OnMessagesListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshMessageFilter();
        }

        /// <summary>
        /// Decides for each data-quality message whether it is shown. A message is displayed if the
        /// presentation or any active presentation extender confirms it; otherwise it is hidden by
        /// default. When a hidden flag flips, a list reset is raised so that bound views redraw.
        /// Returns at once while ShowIndexMask has not yet set a listener.
        /// </summary>
        private void RefreshMessageFilter()
        {
            if (DataQualityMessageListener == null)
            {
                return;
            }

            var modified = false;
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                foreach (IMessageObject messageObject in DataQualityMessageListener.Messages)
                {
                    bool display = false;
                    // Display starts as false and is combined with OR, so a single confirming
                    // source is enough to show the message.
                    display |= IndexMaskPresentation.ConfirmMessageDisplay(messageObject);

                    var extenders = IndexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>();
                    display |= extenders.Any(extender => extender.ConfirmMessageDisplay(messageObject));

                    // True exactly when the old hidden flag equals the new display decision, that
                    // is, when the flag is about to flip. For example, hidden true and display
                    // true means the message now becomes visible.
                    modified |= messageObject.HiddenByDefault == display;
                    messageObject.HiddenByDefault = !display;

                    if (modified)
                    {
                        try
                        {
                            // The handler is detached while the reset is raised, because the reset
                            // fires ListChanged, which would otherwise call RefreshMessageFilter
                            // again and recurse. The finally block attaches it again even if the
                            // reset throws.
                            DataQualityMessageListener.Messages.ListChanged -= OnMessagesListChanged;
                            DataQualityMessageListener.Messages.DoRaiseListReset();
                        }
                        finally
                        {
                            DataQualityMessageListener.Messages.ListChanged += OnMessagesListChanged;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Archives the given documents and returns those that were filed. For receipts (index data
        /// type RECORD), each valid document is archived with its own stored index data. For any
        /// other type, only SelectedDocument is archived, using the data currently in the form, and
        /// the list passed in is not iterated. Non-system exceptions are traced, and the documents
        /// archived so far are returned; system exceptions propagate. The finally block always
        /// clears the cached client and allows task creation again.
        /// </summary>
        protected override IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                IList<ITrayDocument> archivedDocuments = new List<ITrayDocument>();

                try
                {
                    bool archivedSuccessfull = true;

                    // Without a selected document nothing can be archived, so an empty list is
                    // returned.
                    if (SelectedDocument == null)
                    {
                        Tracer.SetMethodReturnValue(methodTrace, false);
                        return archivedDocuments;
                    }

                    // Only this type archives several documents in one call; every other type
                    // files only the current selection.
                    if (IndexMaskPresentation.SelectedIndexDataType == "RECORD")
                    {
                        // Serialises the form's current entries and passes them to
                        // RemoveInvalidDocuments, whose result decides which selected documents
                        // are archived below.
                        string indexMaskData = IndexMaskPresentation.StoreIndexData();
                        bool atLeastOneDocumentIsNotValidForArchiving = false;
                        IList<ITrayDocument> validDocuments = RemoveInvalidDocuments(selectedDocuments, indexMaskData);
                        // Follow-up tasks are allowed only when at most one document will be
                        // archived. With three valid receipts, for example, ArchiveDocumentToDms
                        // creates a task for none of them.
                        _isTaskCreationAllowedInContext = validDocuments.Count <= 1;

                        try
                        {
                            string title = ResourceDataManager.Get<string>(selectedDocuments.Count <= 1 ? "Archive_Beleg_Dokument_Text" : "Archive_Belege_Dokument_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                            WaitDialogCreate(title, selectedDocuments.Count);

                            // The loop stops after the first failed archive, so later documents
                            // stay unarchived. It continues past invalid documents, which only set
                            // the flag used for the partial-success message.
                            foreach (ITrayDocument document in selectedDocuments)
                            {
                                if (!archivedSuccessfull)
                                    break;

                                WaitDialogStep();

                                if (validDocuments.Contains(document))
                                {
                                    // Prüfen, ob das Dokument der aktuell selektierten Liste hinzugefügt werden muss
                                    if (document.Container != null)
                                    {
                                        // A document inside a container is archived as the
                                        // container's first document, using the container's index
                                        // data. Those data are restored into the form first, since
                                        // the property-list builders read the form's values.
                                        SelectedDocument = document.Container.Documents.First();
                                        IndexMaskPresentation.RestoreIndexData(document.Container.IndexData, string.Empty);

                                        archivedSuccessfull = DoValidationAndArchiveDocument(SelectedDocument, IndexMaskPresentation, "DocumentBasketArchiveData", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask.IndexMaskPresentation");
                                        if (archivedSuccessfull)
                                            archivedDocuments.Add(SelectedDocument);
                                    }
                                    // Prüfen, ob das Dokument-Dokument der aktuell selektierten Liste hinzugefügt werden muss
                                    if (document.Container == null)
                                    {
                                        // A standalone document has its own stored index data
                                        // restored into the form before it is archived.
                                        SelectedDocument = document;
                                        IndexMaskPresentation.RestoreIndexData(document.IndexData, string.Empty);

                                        archivedSuccessfull = DoValidationAndArchiveDocument(SelectedDocument, IndexMaskPresentation, "DocumentBasketArchiveData", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask.IndexMaskPresentation");
                                        if (archivedSuccessfull)
                                            archivedDocuments.Add(SelectedDocument);
                                    }
                                }
                                else
                                {
                                    atLeastOneDocumentIsNotValidForArchiving = true;
                                }
                            }
                        }
                        finally
                        {
                            // The wait dialog is closed even when archiving throws.
                            WaitDialogClose();
                        }

                        // Es konnten nur einige Dokumente archiviert werden
                        if (atLeastOneDocumentIsNotValidForArchiving && archivedDocuments.Count > 0)
                        {
                            // Message DKO10039 covers only a partial result: some documents were
                            // skipped as invalid while at least one was archived. If none was
                            // archived, no message is shown here.
                            IMessageObject message = MessageManager.GetMessageObject("DKO10039");
                            if (message != null)
                                MessageManager.Show(message);
                        }

                    }
                    else
                    {
                        // Other index data types archive only the current selection, using the
                        // form's current entries.
                        archivedSuccessfull = DoValidationAndArchiveDocument(SelectedDocument, IndexMaskPresentation, "DocumentBasketArchiveData", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask.IndexMaskPresentation");
                        if (archivedSuccessfull)
                            archivedDocuments.Add(SelectedDocument);
                    }

                    // After success, the first bound input control of the form is focused, ready
                    // for the next document.
                    if (archivedSuccessfull)
                        Utilities.ActivateFirstBoundInputControl(((IWindow) IndexMaskSmartPart).PlatformObject as Control, false, false);

                    Tracer.SetMethodReturnValue(methodTrace, archivedSuccessfull);
                    return archivedDocuments;
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    if (DocTrayExceptionHelper.IsSystemException(exception))
                        throw;

                    Tracer.SetMethodReturnValue(methodTrace, false);
                    return archivedDocuments;
                }
                finally
                {
                    // Clears the cached client so that the next archive run resolves it again from
                    // the form's selection. It also restores the default that allows task
                    // creation.
                    DmsClient = null;
                    _isTaskCreationAllowedInContext = true;
                }
            }
        }

        /// <summary>
        /// Adds to resultCollection the results of a topic check and of two year-of-assessment
        /// format checks. The topic check runs only if a topic is entered and a topic validator
        /// extender is active. It receives the topic as its value and the selected topic rule in an
        /// extender context. That rule is null when none is selected or when its ID is not found.
        /// Both year checks need an active IYearOfAssessmentListValidatorExtender. The first check
        /// gets the year list, the second the single year as text, where a missing year becomes an
        /// empty string.
        /// </summary>
        protected override void CallValidationExtenders(IValidationResultCollection resultCollection)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                // Only the first active topic validator extender is used; any further ones are
                // ignored.
                string topic = IndexMaskPresentation.Topic;
                if (!String.IsNullOrEmpty(topic))
                {
                    // Topic+Kurzbezeichnung (Betreff)
                    var topicValidatorExtender = IndexMaskPresentation.GetActiveExtenders<ITopicValidatorExtender>().FirstOrDefault();
                    if (topicValidatorExtender != null)
                    {
                        topicValidatorExtender.ObjectToValidate = topic;
                        string rule = IndexMaskPresentation.SelectedTopicRule;
                        IBetreffKnigge selectedTopicRule = null;
                        if (String.IsNullOrEmpty(rule) == false)
                        {
                            selectedTopicRule = IndexMaskPresentation.TopicRules.FirstOrDefault(c => c.ID == rule);
                        }

                        ExtenderContext topicContext = new ExtenderContext();
                        IExtenderContextItem topicItem = new InstanceExtenderContextItem(selectedTopicRule);

                        topicContext.Push(topicItem);
                        // Validates the presentation for the panel named
                        // panelTopicLengthAndMessage, running only this extender with the pushed
                        // context.
                        IValidationResultCollection topicValidationResults = ValidationManager.Validate(IndexMaskPresentation, new ValidationParameters("panelTopicLengthAndMessage", new Collection<IExtender> {topicValidatorExtender}, topicContext));

                        resultCollection.AddRange(topicValidationResults);
                    }
                }

                // Prüft das Jahr der Veranlagung als Zeichenkette auf eine Zahl
                var extenderList = IndexMaskPresentation.GetActiveExtenders<IYearOfAssessmentListValidatorExtender>().FirstOrDefault();
                if (extenderList != null)
                {
                    extenderList.ObjectToValidate = IndexMaskPresentation.SelectedYearOfAssessmentList;
                    IValidationResultCollection resultSelectedYearOfAssessmentListFormat = ValidationManager.Validate(IndexMaskPresentation, new ValidationParameters("panelYearOfAssessmentListFormat", new Collection<IExtender>(), new ExtenderContext()));
                    resultCollection.AddRange(resultSelectedYearOfAssessmentListFormat);
                }

                // Prüft das Jahr der Veranlagung auf eine Zahl
                var extenderYear = IndexMaskPresentation.GetActiveExtenders<IYearOfAssessmentListValidatorExtender>().FirstOrDefault();
                if (extenderYear != null)
                {
                    extenderYear.ObjectToValidate = Convert.ToString(IndexMaskPresentation.SelectedYearOfAssessment);
                    IValidationResultCollection resultSelectedYearOfAssessmentFormat = ValidationManager.Validate(IndexMaskPresentation, new ValidationParameters("panelYearOfAssessmentFormat", new Collection<IExtender>(), new ExtenderContext()));
                    resultCollection.AddRange(resultSelectedYearOfAssessmentFormat);
                }

            }
        }

        /// <summary>
        /// Builds the archive property list for a tax-client document from the form's selections.
        /// Selected IDs are resolved against the form's lists, and the client, plus the order if
        /// one is chosen, are fetched from master data. Many keys are added only when a value
        /// exists. Some keys are always added, with an empty value when nothing is selected, and
        /// CheckDictionaryForEmptyValues rejects those later. Extender data are merged last; since
        /// Dictionary.Add throws on a duplicate key, an extender key that repeats a built-in key
        /// makes the method throw.
        /// </summary>
        private Dictionary<string, string> BuildArchiveData(Guid guid)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this, guid))
            {
                try
                {
                    Dictionary<string, string> propertyList = new Dictionary<string, string>();

                    // Mandant
                    IBrowseClient browseClient = IndexMaskPresentation.Clients.FirstOrDefault(c => c.Number== IndexMaskPresentation.SelectedClientNumber);
                    IComfortAssignment browseAssignment = IndexMaskPresentation.Assignments.FirstOrDefault(a => a.YearOfAssignmentAndNumber == IndexMaskPresentation.SelectedAssignment);
                    var selectedZugriffsliste = GetSelectedZugriffsliste();

                    short? yearOfAssessment = IndexMaskPresentation.SelectedYearOfAssessment;
                    string yearOfAssessmentList = IndexMaskPresentation.SelectedYearOfAssessmentList;
                    short? monthOfAssessment = IndexMaskPresentation.SelectedMonthOfAssessment;
                    IBereich bereich = IndexMaskPresentation.Bereich.FirstOrDefault(b => b.ID == IndexMaskPresentation.SelectedBereich);
                    IOrdner ordner = IndexMaskPresentation.Ordner.FirstOrDefault(o => o.ID == IndexMaskPresentation.SelectedOrdner);
                    IRegister register = IndexMaskPresentation.Register.FirstOrDefault(r => r.ID == IndexMaskPresentation.SelectedRegister);
                    string topic = IndexMaskPresentation.Topic;
                    string wiBez = IndexMaskPresentation.TopicExtension;
                    IDocumentStatus documentStatus = IndexMaskPresentation.DocumentStatus.FirstOrDefault(ds => ds.ID == IndexMaskPresentation.SelectedDocumentStatus);
                    IBrowseEmployee browseEmployee = IndexMaskPresentation.Employees.FirstOrDefault(e => e.Number == IndexMaskPresentation.SelectedEmployee);
                    IWorker worker = IndexMaskPresentation.Workers.FirstOrDefault(w => w.SysRowId == IndexMaskPresentation.SelectedWorker);
                    string note = IndexMaskPresentation.Note;
                    IBetreffKnigge selectedTopicRule = IndexMaskPresentation.TopicRules.FirstOrDefault(tr => tr.ID == IndexMaskPresentation.SelectedTopicRule);

                    ProviderBase.AddGuid(guid, propertyList);

                    IClient selectedDmsClient = null;
                    IOrder selectedDmsOrder = null;

                    // Mandant und evtl. Kanzlei bestimmen
                    if (browseClient != null && browseClient.ID != Guid.Empty) // DMS-Client
                    {
                        // The client record is fetched only for a client with a non-empty ID. When
                        // an order is selected, the client is taken from the order record returned
                        // by GetClientAndOrder; otherwise the client alone is fetched.
                        Guid clientGuid = browseClient.ID;
                        if (browseAssignment != null && String.IsNullOrEmpty(browseAssignment.YearOfAssignmentAndNumber) == false)
                        {
                            selectedDmsOrder = GetDmsClientAndOrderInformation(clientGuid, browseAssignment.YearOfAssignmentAndNumber);
                            selectedDmsClient = selectedDmsOrder.Client;
                        }
                        else
                        {
                            selectedDmsClient = GetDmsClientInformation(clientGuid);
                        }
                    }

                    // Mandant
                    if (selectedDmsClient != null && selectedDmsClient.Guid != null)
                    {
                        propertyList.Add("MANDANT_ID", selectedDmsClient.Identifier);
                        propertyList.Add("MANDANT_NR", selectedDmsClient.Number);
                        propertyList.Add("MANDANT_BEZ", selectedDmsClient.Name);
                        if (String.IsNullOrEmpty(selectedDmsClient.Group) == false)
                        {
                            propertyList.Add("MANDANT_GRUPPE", selectedDmsClient.Group);
                        }

                        // Firm, branch and subject-group keys come from the client only when the
                        // order has no company with a positive identifier; otherwise
                        // SetCompanyInformationByOrder adds them below. The two conditions exclude
                        // each other, so the KZL keys are never added twice.
                        if (selectedDmsOrder == null || selectedDmsOrder.Company == null || selectedDmsOrder.Company.Identifier <= 0)
                        {
                            SetCompanyInformationByClient(selectedDmsClient, propertyList);
                        }
                    }

                    // Kanzlei
                    if (selectedDmsOrder != null)
                    {
                        propertyList.Add("AUFTRAG_AJ_NR", selectedDmsOrder.YearNumber);
                        propertyList.Add("AUFTRAG_BEZ", selectedDmsOrder.Name);

                        if (selectedDmsOrder.Company != null && selectedDmsOrder.Company.Identifier > 0)
                        {
                            SetCompanyInformationByOrder(selectedDmsOrder, propertyList);
                        }
                    }

                    // Veranlagung, Zeitraum
                    if (yearOfAssessment.HasValue)
                    {
                        // VJ holds the single year first, then any year list after a semicolon.
                        // Year 2019 with the list "2017;2018" gives "2019;2017;2018"; the year
                        // alone gives "2019"; the list alone gives the list. With neither, VJ is
                        // omitted.
                        if (String.IsNullOrEmpty(yearOfAssessmentList) == false)
                        {
                            propertyList.Add("VJ", Convert.ToString(yearOfAssessment) + ";" + yearOfAssessmentList);
                        }
                        else
                        {
                            propertyList.Add("VJ", Convert.ToString(yearOfAssessment));
                        }
                    }
                    else if (String.IsNullOrEmpty(yearOfAssessmentList) == false)
                    {
                        propertyList.Add("VJ", yearOfAssessmentList);
                    }
                    if (monthOfAssessment.HasValue)
                    {
                        propertyList.Add("VM", Convert.ToString(monthOfAssessment));
                    }

                    // The area keys are always added, with empty values when no area matches. An
                    // unselected area therefore makes CheckDictionaryForEmptyValues stop archiving
                    // with a message naming ARP_BEREICH_ID. Folder and register keys are added
                    // only when they have a description.
                    propertyList.Add("ARP_BEREICH_ID", bereich != null ? bereich.ID : string.Empty);
                    propertyList.Add("ARP_BEREICH_BEZ", bereich != null ? bereich.Description_Dms : string.Empty);
                    if (ordner != null && !String.IsNullOrEmpty(ordner.Description))
                    {
                        propertyList.Add("ARP_ORDNER_ID", ordner != null ? ordner.ID : string.Empty);
                        propertyList.Add("ARP_ORDNER_BEZ", ordner != null ? ordner.Description : string.Empty);
                    }
                    if (register != null && !String.IsNullOrEmpty(register.Description))
                    {
                        propertyList.Add("ARP_REGISTER_ID", register.ID);
                        propertyList.Add("ARP_REGISTER_BEZ", register.Description);
                    }

                    // Dokumenten-Status Dms- Beschreibung!!!
                    propertyList.Add("DOKU_STATUS", documentStatus != null ? documentStatus.Description : string.Empty);

                    // Datum
                    if (IndexMaskPresentation.DocumentDate.HasValue)
                    {
                        // DOKU_STATUS above is always present and is empty when no status matches.
                        // Dates are written with ToShortDateString, so their text follows the
                        // current culture.
                        propertyList.Add("DOKU_DATUM", Convert.ToDateTime(IndexMaskPresentation.DocumentDate).ToShortDateString());
                    }
                    if (IndexMaskPresentation.ReminderDate.HasValue)
                    {
                        propertyList.Add("WV_DATUM", Convert.ToDateTime(IndexMaskPresentation.ReminderDate).ToShortDateString());
                        // A reminder date also sets WV_CHECK to "1"; without a reminder date,
                        // neither key is present.
                        propertyList.Add("WV_CHECK", "1");  // als Wiedervorlage markieren
                    }

                    // Worker name and worker number are each added only when they are non-empty.
                    if (worker != null)
                    {
                        if (String.IsNullOrEmpty(worker.Description) == false)
                        {
                            propertyList.Add("PERSONAL_NAME", worker.Description);
                        }
                        if (String.IsNullOrEmpty(worker.ID) == false)
                        {
                            propertyList.Add("PERSONAL_NR", worker.ID);
                        }
                    }

                    // BETREFF is always added, even when the topic is null or blank, and
                    // CheckDictionaryForEmptyValues then rejects the list. The completing-employee
                    // keys are also always present, empty when no employee matches.
                    // CheckDmsEmployee runs on them before the empty-value check.
                    propertyList.Add("BETREFF", topic);
                    propertyList.Add("ERLEDIGUNG_PNR", browseEmployee != null ? Convert.ToString(browseEmployee.Number) : string.Empty);
                    propertyList.Add("ERLEDIGUNG_BEZ", browseEmployee != null ? browseEmployee.Name : string.Empty);

                    // Creation time, creator and author come from the access controller's current
                    // user long name; BEST_PRACTICE is always "0".
                    ProviderBase.AddAttributesCreationDateTime(propertyList);
                    propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("BEST_PRACTICE", "0");

                    if (IndexMaskPresentation.ReferenceFile)
                    {
                        propertyList.Add("HANDAKTE_CHECK", "1"); // explizit als Handakte markieren
                    }

                    // DOKU_ACL appears only when the user has configured access-control visibility
                    // and chosen a list with a description.
                    if (selectedZugriffsliste != null && String.IsNullOrEmpty(selectedZugriffsliste.Description) == false)
                    {
                        propertyList.Add("DOKU_ACL", selectedZugriffsliste.Description);
                    }
                    // Bemerkung (Indexdaten und Hinweis einfügen)
                    if (!String.IsNullOrEmpty(note))
                    {
                        // The note is prefixed with a stamp of the form [<user long name> <current
                        // date and time>] followed by a line break. SHOW_BEMERKUNG is set only
                        // when a note exists and ShowNote is on.
                        propertyList.Add("BEMERKUNG", "[" + SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + note);

                        if (IndexMaskPresentation.ShowNote)
                        {
                            propertyList.Add("SHOW_BEMERKUNG", "1");
                        }
                    }
                    if (selectedTopicRule != null && String.IsNullOrEmpty(selectedTopicRule.Description) == false)
                    {
                        propertyList.Add("BETREFF_EXT", selectedTopicRule.Description);
                    }
                    if (!String.IsNullOrEmpty(wiBez))
                    {
                        propertyList.Add("WI_BEZ", wiBez);
                    }

                    // Custom Extenders befragen um weitere Meta-Daten (Benutzerdefinierte Felder)
                    foreach (var propertyListElement in IndexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Select(presentationExtender => presentationExtender.GetArchiveData()).SelectMany(extenderPropertyList => extenderPropertyList))
                    {
                        // Extender pairs are added in extender order, after all built-in keys are
                        // in place.
                        propertyList.Add(propertyListElement.Key, propertyListElement.Value);
                    }

                    Tracer.SetMethodReturnValue(methodTrace, propertyList);
                    return propertyList;
                }
                catch (Exception exception)
                {
                    // Any exception is traced and rethrown, so ArchiveDocumentToDms decides
                    // whether it ends the archive with null or propagates.
                    Tracer.Error(Namespace.TraceCategory, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the firm (KZL_UNT_*), branch (KZL_NL_*) and subject-group (KZL_SG_*,
        /// KZL_SACHGEBIET_BEZ) keys from the client record. Each block is written only when that
        /// part exists with a usable identifier: a positive number for the firm, a non-empty string
        /// for branch and subject group.
        /// </summary>
        static private void SetCompanyInformationByClient(IClient dmsClient, Dictionary<string, string> propertyList)
        {
            // Kanzlei
            if (dmsClient.Company != null && dmsClient.Company.Identifier > 0)
            {
                ICompany clientCompany = dmsClient.Company;
                propertyList.Add("KZL_UNT_ID", Convert.ToString(clientCompany.Identifier));
                propertyList.Add("KZL_UNT_NR", clientCompany.Number);
                propertyList.Add("KZL_UNTERNEHMEN_BEZ", clientCompany.Name);
            }

            // Kanzleiniederlassung
            if (dmsClient.Branch != null && String.IsNullOrEmpty(dmsClient.Branch.Identifier) == false)
            {
                IBranch clientBranch = dmsClient.Branch;
                propertyList.Add("KZL_NL_ID", clientBranch.Identifier);
                propertyList.Add("KZL_NL_NR", clientBranch.Number);
                propertyList.Add("KZL_NL_BEZ", clientBranch.Name);
            }

            // Kanzleisachgebiet
            if (dmsClient.SubjectGroup != null && String.IsNullOrEmpty(dmsClient.SubjectGroup.Identifier) == false)
            {
                ISubjectGroup clientSubjectGroup = dmsClient.SubjectGroup;
                propertyList.Add("KZL_SG_ID", clientSubjectGroup.Identifier);
                propertyList.Add("KZL_SG_NR", clientSubjectGroup.Number);
                propertyList.Add("KZL_SACHGEBIET_BEZ", clientSubjectGroup.Name);
            }
        }

        /// <summary>
        /// Uses the same key set and the same conditions as SetCompanyInformationByClient, read
        /// from the order record instead. The two are never both applied to one list, because both
        /// builders call them under opposite conditions.
        /// </summary>
        static private void SetCompanyInformationByOrder(IOrder dmsOrder, Dictionary<string, string> propertyList)
        {
            // Kanzlei
            if (dmsOrder.Company != null && dmsOrder.Company.Identifier > 0)
            {
                ICompany orderCompay = dmsOrder.Company;
                propertyList.Add("KZL_UNT_ID", Convert.ToString(orderCompay.Identifier));
                propertyList.Add("KZL_UNT_NR", Convert.ToString(orderCompay.Number));
                propertyList.Add("KZL_UNTERNEHMEN_BEZ", orderCompay.Name);
            }

            // Kanzleiniederlassung
            if (dmsOrder.Branch != null && String.IsNullOrEmpty(dmsOrder.Branch.Identifier) == false)
            {
                IBranch orderBranch = dmsOrder.Branch;
                propertyList.Add("KZL_NL_ID", orderBranch.Identifier);
                propertyList.Add("KZL_NL_NR", orderBranch.Number);
                propertyList.Add("KZL_NL_BEZ", orderBranch.Name);
            }

            // Kanzleisachgebiet
            if (dmsOrder.SubjectGroup != null && String.IsNullOrEmpty(dmsOrder.SubjectGroup.Identifier) == false)
            {
                ISubjectGroup clientSubjectGroup = dmsOrder.SubjectGroup;
                propertyList.Add("KZL_SG_ID", clientSubjectGroup.Identifier);
                propertyList.Add("KZL_SG_NR", clientSubjectGroup.Number);
                propertyList.Add("KZL_SACHGEBIET_BEZ", clientSubjectGroup.Name);
            }
        }

        /// <summary>
        /// Builds the archive property list for a law-file document. Client and order come from the
        /// case file of the selected law file rather than from the form's client and order fields.
        /// When the case file yields no client or no order, the configured default is written in
        /// its place, so MANDANT_* and AUFTRAG_* are always present. Case-file keys (RA_*) follow.
        /// After them come the same area, status, date, worker, topic, user, note and extender keys
        /// as in BuildArchiveData, but without any year or month of assessment.
        /// </summary>
        private Dictionary<string, string> BuildArchiveDataLawFile(Guid guid)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this, guid))
            {
                try
                {
                    Dictionary<string, string> propertyList = new Dictionary<string, string>();

                    var selectedZugriffsliste = GetSelectedZugriffsliste();

                    IBereich bereich = IndexMaskPresentation.Bereich.FirstOrDefault(b => b.ID == IndexMaskPresentation.SelectedBereich);
                    IOrdner ordner = IndexMaskPresentation.Ordner.FirstOrDefault(o => o.ID == IndexMaskPresentation.SelectedOrdner);
                    IRegister register = IndexMaskPresentation.Register.FirstOrDefault(r => r.ID == IndexMaskPresentation.SelectedRegister);
                    string topic = IndexMaskPresentation.Topic;
                    string wiBez = IndexMaskPresentation.TopicExtension;
                    IDocumentStatus documentStatus = IndexMaskPresentation.DocumentStatus.FirstOrDefault(ds => ds.ID == IndexMaskPresentation.SelectedDocumentStatus);
                    IBrowseEmployee browseEmployee = IndexMaskPresentation.Employees.FirstOrDefault(e => e.Number == IndexMaskPresentation.SelectedEmployee);
                    IWorker worker = IndexMaskPresentation.Workers.FirstOrDefault(w => w.SysRowId == IndexMaskPresentation.SelectedWorker);
                    string note = IndexMaskPresentation.Note;
                    IBetreffKnigge selectedTopicRule = IndexMaskPresentation.TopicRules.FirstOrDefault(tr => tr.ID == IndexMaskPresentation.SelectedTopicRule);

                    ProviderBase.AddGuid(guid, propertyList);

                    IClient selectedDmsClient = null;
                    IOrder selectedDmsOrder = null;
                    ICaseFile selectedDmsCaseFile = null;

                    // The law file's ID is parsed as a Guid. An ID that is not Guid text throws
                    // FormatException, which the catch below traces and rethrows.
                    IBrowseLawfile selectedDmsLawfile = IndexMaskPresentation.Lawfiles.FirstOrDefault(l => l.ID == IndexMaskPresentation.SelectedLawfile);
                    if (selectedDmsLawfile != null)
                    {
                        selectedDmsCaseFile = GetDmsCasefileInformation(new Guid(selectedDmsLawfile.ID));
                        if (selectedDmsCaseFile != null)
                        {
                            selectedDmsClient = selectedDmsCaseFile.Client;
                            selectedDmsOrder = selectedDmsCaseFile.Order;
                        }
                    }

                    // Mandant
                    if (selectedDmsClient != null && selectedDmsClient.Guid != null)
                    {
                        propertyList.Add("MANDANT_ID", selectedDmsClient.Identifier);
                        propertyList.Add("MANDANT_NR", selectedDmsClient.Number);
                        propertyList.Add("MANDANT_BEZ", selectedDmsClient.Name);

                        if (String.IsNullOrEmpty(selectedDmsClient.Group) == false)
                        {
                            propertyList.Add("MANDANT_GRUPPE", selectedDmsClient.Group);
                        }

                        if (selectedDmsOrder == null || selectedDmsOrder.Company == null || selectedDmsOrder.Company.Identifier <= 0)
                        {
                            SetCompanyInformationByClient(selectedDmsClient, propertyList);
                        }
                    }
                    else // Default Advocat-Mandant
                    {
                        // Without a client from the case file, the configured default client fills
                        // the three client keys; this branch adds no group or company keys.
                        var advocateDefaultClient = ReadPhantasyMandant();
                        propertyList.Add("MANDANT_ID", advocateDefaultClient.Identifier);
                        propertyList.Add("MANDANT_NR", advocateDefaultClient.Number);
                        propertyList.Add("MANDANT_BEZ", advocateDefaultClient.Name);
                    }

                    // Kanzlei
                    if (selectedDmsOrder != null)
                    {
                        propertyList.Add("AUFTRAG_AJ_NR", selectedDmsOrder.YearNumber);
                        propertyList.Add("AUFTRAG_BEZ", selectedDmsOrder.Name);
                        if (selectedDmsOrder.Company != null && selectedDmsOrder.Company.Identifier > 0)
                        {
                            SetCompanyInformationByOrder(selectedDmsOrder, propertyList);
                        }
                    }
                    else // Default Advocat-Auftrag
                    {
                        // Without an order from the case file, the default order's year-number and
                        // name are used, and no company keys come from it.
                        var advocateDefaultOrder = ReadPhantasyAuftrag();
                        propertyList.Add("AUFTRAG_AJ_NR", advocateDefaultOrder.YearNumber);
                        propertyList.Add("AUFTRAG_BEZ", advocateDefaultOrder.Name);
                    }
                    
                    if (selectedDmsCaseFile != null)
                    {
                        // Case-file number and rubrum are always written when a case file exists;
                        // the other RA_ keys only when they have a value. The clerk number is
                        // checked only against null and written with ToString.
                        propertyList.Add("RA_AKTEN_NR", selectedDmsCaseFile.CaseFileReference.Number);
                        propertyList.Add("RA_RUBRUM", selectedDmsCaseFile.CaseFileReference.Rubrum);

                        if (String.IsNullOrEmpty(selectedDmsCaseFile.CaseFileReference.RegisterNumber) == false)
                        {
                            propertyList.Add("RA_REGISTER_NR", selectedDmsCaseFile.CaseFileReference.RegisterNumber);
                        }
                        if (String.IsNullOrEmpty(selectedDmsCaseFile.AccountingClerkName) == false)
                        {
                            propertyList.Add("RA_SB", selectedDmsCaseFile.AccountingClerkName);
                        }
                        if (selectedDmsCaseFile.AccountingClerkNumber != null)
                        {
                            propertyList.Add("RA_SB_NR", selectedDmsCaseFile.AccountingClerkNumber.ToString());
                        }
                        if (String.IsNullOrEmpty(selectedDmsCaseFile.Guid) == false)
                        {
                            propertyList.Add("RA_AKTEN_GUID", selectedDmsCaseFile.Guid);
                        }
                        if (String.IsNullOrEmpty(selectedDmsCaseFile.CaseFileReference.Reference) == false)
                        {
                            propertyList.Add("RA_AZ", selectedDmsCaseFile.CaseFileReference.Reference);
                        }
                        if (String.IsNullOrEmpty(selectedDmsCaseFile.Partner) == false)
                        {
                            propertyList.Add("RA_PARTNER", selectedDmsCaseFile.Partner);
                        }
                        if (String.IsNullOrEmpty(selectedDmsCaseFile.UnitName) == false)
                        {
                            propertyList.Add("RA_REFERAT", selectedDmsCaseFile.UnitName);
                        }
                        if (String.IsNullOrEmpty(selectedDmsCaseFile.ProjectNumber) == false)
                        {
                            propertyList.Add("RA_PROJEKT_NR", selectedDmsCaseFile.ProjectNumber);
                        }
                    }

                    propertyList.Add("ARP_BEREICH_ID", bereich != null ? bereich.ID : string.Empty);
                    propertyList.Add("ARP_BEREICH_BEZ", bereich != null ? bereich.Description_Dms : string.Empty);
                    if (ordner != null && String.IsNullOrEmpty(ordner.Description) == false)
                    {
                        propertyList.Add("ARP_ORDNER_ID", ordner != null ? ordner.ID : string.Empty);
                        propertyList.Add("ARP_ORDNER_BEZ", ordner != null ? ordner.Description : string.Empty);
                    }
                    if (register != null && String.IsNullOrEmpty(register.Description) == false)
                    {
                        propertyList.Add("ARP_REGISTER_ID", register.ID);
                        propertyList.Add("ARP_REGISTER_BEZ", register.Description);
                    }

                    // Dokumenten-Status Dms- Beschreibung!!!
                    propertyList.Add("DOKU_STATUS", documentStatus != null ? documentStatus.Description : string.Empty);

                    // Datum
                    if (IndexMaskPresentation.DocumentDate.HasValue)
                    {
                        propertyList.Add("DOKU_DATUM", Convert.ToDateTime(IndexMaskPresentation.DocumentDate).ToShortDateString());
                    }
                    if (IndexMaskPresentation.ReminderDate.HasValue)
                    {
                        propertyList.Add("WV_DATUM", Convert.ToDateTime(IndexMaskPresentation.ReminderDate).ToShortDateString());
                        propertyList.Add("WV_CHECK", "1"); // als Wiedervorlage markieren
                    }

                    if (worker != null)
                    {
                        if (String.IsNullOrEmpty(worker.Description) == false)
                        {
                            propertyList.Add("PERSONAL_NAME", worker.Description);
                        }
                        if (String.IsNullOrEmpty(worker.ID) == false)
                        {
                            propertyList.Add("PERSONAL_NR", worker.ID);
                        }
                    }

                    propertyList.Add("BETREFF", topic);
                    propertyList.Add("ERLEDIGUNG_PNR", browseEmployee != null ? Convert.ToString(browseEmployee.Number) : string.Empty);
                    propertyList.Add("ERLEDIGUNG_BEZ", browseEmployee != null ? browseEmployee.Name : string.Empty);

                    ProviderBase.AddAttributesCreationDateTime(propertyList);
                    propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());
                    propertyList.Add("BEST_PRACTICE", "0");

                    if (selectedZugriffsliste != null && String.IsNullOrEmpty(selectedZugriffsliste.Description) == false)
                    {
                        propertyList.Add("DOKU_ACL", selectedZugriffsliste.Description);
                    }

                    // Bemerkung (Indexdaten und Hinweis einfügen)
                    if (!String.IsNullOrEmpty(note))
                    {
                        propertyList.Add("BEMERKUNG", "[" + SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + note);
                        if (IndexMaskPresentation.ShowNote)
                        {
                            propertyList.Add("SHOW_BEMERKUNG", "1");
                        }
                    }

                    if (IndexMaskPresentation.ReferenceFile)
                    {
                        propertyList.Add("HANDAKTE_CHECK", "1"); // explizit als Handakte markieren
                    }

                    if (selectedTopicRule != null && String.IsNullOrEmpty(selectedTopicRule.Description) == false)
                    {
                        propertyList.Add("BETREFF_EXT", selectedTopicRule.Description);
                    }
                    if (!String.IsNullOrEmpty(wiBez))
                    {
                        propertyList.Add("WI_BEZ", wiBez);
                    }

                    // Custom Extenders befragen um weitere Meta-Daten (Benutzerdefinierte Felder)
                    foreach (var propertyListElement in IndexMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Select(presentationExtender => presentationExtender.GetArchiveData()).SelectMany(extenderPropertyList => extenderPropertyList))
                    {
                        propertyList.Add(propertyListElement.Key, propertyListElement.Value);
                    }

                    Tracer.SetMethodReturnValue(methodTrace, propertyList);
                    return propertyList;
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Die Liste des DMS-Benutzergruppe ist eine optionale Auswahl.
        /// Wird nichts gewählt, bleibt das Stadard-Verhalten erhalten, d.h. es werden alle Dokumente die das Privileg zum Anzeigen der Indexdaten haben angezeigt.
        /// </summary>
        private IZugriffsliste GetSelectedZugriffsliste()
        {
            // Returns null unless the user has configured access-control visibility. Otherwise it
            // returns the list whose ID matches the selection, or null when none matches.
            IZugriffsliste selectedZugriffsliste = null;
            if (IndexMaskPresentation.AccessControlVisibleConfiguredByUser)
            {
                selectedZugriffsliste = IndexMaskPresentation.AccessControlLists.FirstOrDefault(a => a.ID == IndexMaskPresentation.SelectedAccessControlList);
            }
            return selectedZugriffsliste;
        }

        /// <summary>
        /// Builds the property list for a receipt (type RECORD). Unlike the archive builders, it
        /// uses the cached DmsClient and throws ArgumentException when no client with a non-empty
        /// Guid is available, which ends the archiving of that receipt. It writes year and month as
        /// JAHR and MONAT, the receipt status, the topic as BUCHUNGSTEXT, the note without a user
        /// stamp, and the access list. No employee or area keys are added.
        /// </summary>
        private Dictionary<string, string> BuildRecordData(Guid guid)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this, guid))
            {
                try
                {
                    Dictionary<string, string> propertyList = new Dictionary<string, string>();

                    short? yearOfAssessment = IndexMaskPresentation.SelectedYearOfAssessment;
                    short? monthOfAssessment = IndexMaskPresentation.SelectedMonthOfAssessment;
                    string topic = IndexMaskPresentation.Topic;
                    string note = IndexMaskPresentation.Note;
                    IBelegStatus belegStatus = IndexMaskPresentation.BelegStatus.FirstOrDefault(bs => bs.ID == IndexMaskPresentation.SelectedBelegStatus);
                    var selectedZugriffsliste = GetSelectedZugriffsliste();

                    ProviderBase.AddGuid(guid, propertyList);

                    // The client comes from DmsClient. It is resolved on the first read from the
                    // form's selected client number and then kept until ArchiveDocuments clears it
                    // at the end of its run.
                    IClient selectedDmsClient = DmsClient;
                    if (selectedDmsClient != null && !String.IsNullOrEmpty(selectedDmsClient.Guid))
                    {
                        propertyList.Add("MANDANT_ID", selectedDmsClient.Identifier);
                        propertyList.Add("MANDANT_NR", selectedDmsClient.Number);
                        propertyList.Add("MANDANT_BEZ", selectedDmsClient.Name);

                        if (String.IsNullOrEmpty(selectedDmsClient.Group) == false)
                        {
                            propertyList.Add("MANDANT_GRUPPE", selectedDmsClient.Group);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Der Mandant ist nicht vorhanden in PELDEREL classic!");
                    }

                    // Jahr
                    if (yearOfAssessment.HasValue)
                    {
                        // Year and month are written as plain numbers, for example year 2020 gives
                        // JAHR "2020"; a missing value omits the key.
                        propertyList.Add("JAHR", Convert.ToString(yearOfAssessment));
                    }

                    // Monat
                    if (monthOfAssessment.HasValue)
                    {
                        propertyList.Add("MONAT", Convert.ToString(monthOfAssessment));
                    }

                    // Beleg-Status 
                    propertyList.Add("BELEG_STATUS", belegStatus != null ? belegStatus.Description : string.Empty);

                    // BELEG_STATUS above is empty when no status matches. ArchiveDocumentToDms
                    // does not run the empty-value check for receipts, so such keys are archived
                    // empty.
                    propertyList.Add("BUCHUNGSTEXT", topic);

                    if (!String.IsNullOrEmpty(note))
                    {
                        propertyList.Add("BEMERKUNG", note);
                    }

                    if (selectedZugriffsliste != null && String.IsNullOrEmpty(selectedZugriffsliste.Description) == false)
                    {
                        propertyList.Add("DOKU_ACL", selectedZugriffsliste.Description);
                    }

                    Tracer.SetMethodReturnValue(methodTrace, propertyList);
                    return propertyList;
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Asks the user to confirm archiving when the selected topic rule marks incoming or
        /// outgoing mail but the matching communication extender is inactive. Only the TAXCLIENT
        /// and LAWFILE types are checked. Other types return true, as do no selected rule, an
        /// unknown rule ID or a rule of another mail type. Any answer other than Yes returns false,
        /// and ArchiveDocumentToDms then returns null.
        /// </summary>
        private bool CheckSelectedTopicRule()
        {
            bool proceed = true;
            if (IndexMaskPresentation.SelectedIndexDataType != "TAXCLIENT" && IndexMaskPresentation.SelectedIndexDataType != "LAWFILE")
                return true;

            string selectedTopicRule = IndexMaskPresentation.SelectedTopicRule;

            if (!String.IsNullOrEmpty(selectedTopicRule))
            {
                IBetreffKnigge dmsTopicRule = IndexMaskPresentation.TopicRules.FirstOrDefault(c => c.ID == selectedTopicRule);

                if (dmsTopicRule != null)
                {
                    if (dmsTopicRule.MailAction == MailType.Incoming) 
                    {
                        if (IndexMaskPresentation.IsInboundCommunicationExtenderActive == false)
                        {
                            var messageObject = MessageManager.GetMessageObject("DKO10075");
                            messageObject.SetTextParams(dmsTopicRule.DisplayDescription);

                            // The wait cursor is switched off first, so the modal question shows a
                            // normal cursor.
                            DisableWaitCursorForModalCall();
                            if (MessageManager.Show<MessageResult>(this, messageObject) != MessageResult.Yes)
                            {
                                proceed = false;
                            }
                        }
                    }
                    else if (dmsTopicRule.MailAction == MailType.Outgoing)
                    {
                        if (IndexMaskPresentation.IsOutboundCommunicationExtenderActive == false)
                        {
                            var messageObject = MessageManager.GetMessageObject("DKO10076");
                            messageObject.SetTextParams(dmsTopicRule.DisplayDescription);

                            DisableWaitCursorForModalCall();
                            if (MessageManager.Show<MessageResult>(this, messageObject) != MessageResult.Yes)
                            {
                                proceed = false;
                            }
                        }
                    }

                }
            }
            return proceed;
        }

        /// <summary>
        /// Archives one document and returns its key, or null when it was not archived. The first
        /// block checks the preconditions: a document must be given, the topic rule must be
        /// confirmed and the user must be logged in; a failure there returns null. The second block
        /// builds the property list by index data type, checks it and adds the document with its
        /// files. On success it may also create a follow-up task. Non-system exceptions in either
        /// block are traced and lead to null; system exceptions propagate.
        /// </summary>
        protected override Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                ITrayDocument archiveMember = selectedDocument;

                try
                {
                    // Prüfen, ob das Dokument archivierfähig ist
                    if (archiveMember == null)
                    {
                        DisableWaitCursorForModalCall();
                        MessageManager.Show(this, "DKO10005");
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    if (CheckSelectedTopicRule() == false)
                    {
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    // Waits for the login and shows a message if it does not succeed. A false
                    // result returns null without tracing a return value.
                    if (ISaperionAccessControllerExtension.WaitForLogInAndShowMessage(SaperionAccessController, MessageManager, this) == false)
                    {
                        return null;
                    }
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    if (DocTrayExceptionHelper.IsSystemException(exception))
                        throw;

                    return null;
                }

                try
                {
                    bool dataIsValid = true;
                    // An existing document GUID is kept as the archive key; otherwise a new one is
                    // generated. The returned key therefore always identifies the archived entry.
                    Guid documentKey = archiveMember.Guid ?? Guid.NewGuid();
                    Dictionary<string, string> propertyList = new Dictionary<string, string>();
                    string type = string.Empty;

                    // TAXCLIENT and LAWFILE are stored as I_ARCHIV, RECORD as I_BELEG. Any other
                    // type leaves the list empty and the type blank. The employee check then finds
                    // no ERLEDIGUNG keys and returns false, so the method returns null without
                    // calling the archive.
                    switch (IndexMaskPresentation.SelectedIndexDataType)
                    {
                        case "TAXCLIENT":
                            propertyList = BuildArchiveData(documentKey);
                            type = "I_ARCHIV";
                            break;

                        case "RECORD":
                            propertyList = BuildRecordData(documentKey);
                            type = "I_BELEG";
                            // Receipts skip the employee, notice-employee and empty-value checks
                            // below, because this flag is false for them.
                            dataIsValid = false;
                            break;

                        case "LAWFILE":
                            propertyList = BuildArchiveDataLawFile(documentKey);
                            type = "I_ARCHIV";
                            break;
                    }

                    // check properties list for Dms specific data
                    if (dataIsValid && (!CheckDmsEmployee(propertyList) || !CheckDmsNoticeEmployee(propertyList) || !CheckDictionaryForEmptyValues(propertyList)))
                    {
                        // The checks run in order and stop at the first failure, each showing its
                        // own message. CheckDmsNoticeEmployee also adds KENNTNIS_BEZ to the list,
                        // so it must run before the document is added.
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    using (TraceScope performanceTraceScope = new TraceScope(WorkflowModule.AddNewDocumentToSaperion, "Dokument ins DMS ablegen"))
                    {
                        // Task data are collected from the form's current values and the archive
                        // key before the document is added.
                        ITaskInformation taskInformation = CreateTaskInformation(documentKey);
                        
                        // wait-dialog aufrufen:
                        bool addDocument;
                        var title = ResourceDataManager.Get<string>("Archive_Dokument_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                        // The dialog is closed only if this call actually showed it.
                        bool waitDialogShown = WaitDialogCreate(title);
                        try
                        {
                            // Passes the archive type, the document name, the document's file list
                            // and the properties. A false result falls through to the final return
                            // of null.
                            addDocument = SaperionAccessController.AddNewDocument(type, GetDocumentName(), BuildFileList(archiveMember), propertyList);
                        }
                        finally
                        {
                            if (waitDialogShown)
                            {
                                WaitDialogClose();
                            }
                        }

                        // document successfully added?
                        if (addDocument)
                        {
                            // A follow-up task is created only when the form requests task links
                            // and the context allows it; ArchiveDocuments denies that when more
                            // than one receipt is archived. The wait dialog and the wait cursor
                            // are cleared before the task is created, as is done for the modal
                            // messages.
                            if (IndexMaskPresentation.CreateTaskLinks && _isTaskCreationAllowedInContext)
                            {
                                WaitDialogClose();
                                DisableWaitCursorForModalCall();

                                Services.Get<ITaskManager>().CreateTask(taskInformation);
                            }

                            Tracer.SetMethodReturnValue(methodTrace, documentKey);
                            // The performance scope is marked done only on success.
                            performanceTraceScope.Done();
                            return documentKey;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    if (DocTrayExceptionHelper.IsSystemException(exception))
                        throw;
                }

                Tracer.SetMethodReturnValue(methodTrace, null);
                return null;
            }
        }

        /// <summary>
        /// Turns off the application-wide wait cursor and sends WM_SETCURSOR with the HTCLIENT
        /// hit-test code to the active form, so the cursor is updated before a modal message box
        /// opens. With no active form, only the application flag changes. A nonzero SendMessage
        /// result is only traced, and non-system exceptions are traced and swallowed.
        /// </summary>
        private void DisableWaitCursorForModalCall()
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                try
                {
                    // Workaround:
                    // MessageBoxen sind modale Dialoge und die werde in der Component CommandView.cs geöffnet (SDD)
                    // Handle of the window for which the cursor will change
                    Application.UseWaitCursor = false;
                    var form = Form.ActiveForm;
                    if (form != null)
                    {
                        // WndProc must be called on the thread that created the window (probably main UI thread). 
                        int result = Windowing.SendMessage(form.Handle, WmSetCursor, form.Handle, (IntPtr) HtClient);
                        if (result != 0)
                            Tracer.Information(Namespace.TraceCategory, "Message WM_SETCURSOR konnte nicht erfolgreich verarbeitet werden. Methode: IndexMaskProvider.DisableWaitCursorForModalCall");
                    }
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception);
                    if (DocTrayExceptionHelper.IsSystemException(exception))
                        throw;

                    Tracer.SetMethodReturnValue(methodTrace, null);
                }
            }
        }

        /// <summary>
        /// Collects the data for a follow-up task: the document key, the selected client's ID, the
        /// selected law file's ID parsed as a Guid, the index data type as context, the topic as
        /// title and the selected employee's ID. Missing selections become Guid.Empty, and null
        /// strings become empty strings.
        /// </summary>
        private ITaskInformation CreateTaskInformation(Guid documentUid)
        {
            var taskInformation = Services.Get<ITaskInformation>();
            taskInformation.DocumentUid = documentUid;

            var client = IndexMaskPresentation.Clients.FirstOrDefault(c => c.Number == IndexMaskPresentation.SelectedClientNumber);
            taskInformation.ClientUid = client != null ? client.ID : Guid.Empty;

            var lawfile = IndexMaskPresentation.Lawfiles.FirstOrDefault(l => l.ID == IndexMaskPresentation.SelectedLawfile);
            taskInformation.LawFileUid = lawfile != null && lawfile.ID != null ? new Guid(lawfile.ID) : Guid.Empty;

            taskInformation.DocumentContext = IndexMaskPresentation.SelectedIndexDataType ?? string.Empty;
            taskInformation.DocumentTitle = IndexMaskPresentation.Topic ?? string.Empty;

            var employee = IndexMaskPresentation.Employees.FirstOrDefault(e => e.Number == IndexMaskPresentation.SelectedEmployee);
            taskInformation.EmployeeUid = employee != null ? employee.Id : Guid.Empty;

            return taskInformation;
        }

        /// <summary>
        /// Checks the completing employee against the DMS with CheckUserId. Both ERLEDIGUNG keys
        /// must be present; otherwise false is returned without a message. Access code 0 shows
        /// DKO10012. Code 1 succeeds and replaces ERLEDIGUNG_BEZ with the name returned by the
        /// check. Any other code shows DKO10013 together with the code. For example, a check that
        /// returns code 1 and the name "X" leaves ERLEDIGUNG_BEZ = "X".
        /// </summary>
        private bool CheckDmsEmployee(Dictionary<string, string> propertyList)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this, propertyList))
            {
                bool result = false;
                string pnr;
                bool pnrStatus = propertyList.TryGetValue("ERLEDIGUNG_PNR", out pnr);

                string name;
                bool nameStatus = propertyList.TryGetValue("ERLEDIGUNG_BEZ", out name);

                if (pnrStatus && nameStatus)
                {
                    int craAccess;
                    string erledigungBez;
                    DmsDataAccess.CheckUserId(pnr, out craAccess, out erledigungBez);

                    switch (craAccess)
                    {
                        // wenn kein Zugriff
                        case 0:
                            MessageManager.Show(this, "DKO10012", name, pnr);
                            break;

                        // wenn Zugriff
                        case 1:
                            propertyList["ERLEDIGUNG_BEZ"] = erledigungBez;
                            result = true;
                            break;

                            // wenn User nicht gefunden
                        default:
                            MessageManager.Show(this, "DKO10013", name, pnr, craAccess);
                            break;
                    }
                }

                Tracer.SetMethodReturnValue(methodTrace, result);
                return result;
            }
        }

        /// <summary>
        /// Checks every employee selected for notice in the same way. For access code 1, the
        /// returned name is appended to KENNTNIS_BEZ, each name followed by a semicolon. The first
        /// employee with code 0 or an unknown code shows its message and stops the loop, and then
        /// nothing is added. With two employees returning "A" and "B", KENNTNIS_BEZ becomes "A;B;".
        /// When no employees are selected, the list stays unchanged and true is returned.
        /// </summary>
        private bool CheckDmsNoticeEmployee(Dictionary<string, string> propertyList)
        {
            using (IMethodTrace traceMethod = Tracer.TraceMethod("PeldeRel.Dokumentekorb.Performance", this, propertyList))
            {
                bool boolValue = true;
                StringBuilder strBdr = new StringBuilder();

                foreach (uint pnr in IndexMaskPresentation.SelectedNoticeEmployees)
                {
                    // The name only feeds the messages; an employee number that is not in the list
                    // gives an empty name.
                    var currentEmployee = IndexMaskPresentation.Employees.FirstOrDefault(e => e.Number == pnr);
                    var name = currentEmployee != null ? currentEmployee.Name : string.Empty;

                    int craAccess;
                    string strCraAccess;
                    DmsDataAccess.CheckUserId(Convert.ToString(pnr), out craAccess, out strCraAccess);

                    switch (craAccess)
                    {
                        // wenn kein Zugriff
                        case 0:
                            MessageManager.Show(this, "DKO10012", name, pnr);
                            boolValue = false;
                            break;

                        // wenn Zugriff
                        case 1:
                            strBdr.Append(strCraAccess);
                            strBdr.Append(";");
                            break;

                        // wenn User nicht gefunden
                        default:
                            MessageManager.Show(this, "DKO10013", name, pnr, craAccess);
                            boolValue = false;
                            break;
                    }

                    if (boolValue == false)
                    {
                        break;
                    }
                }

                if (boolValue && strBdr.Length > 0)
                {
                    propertyList.Add("KENNTNIS_BEZ", strBdr.ToString());
                }

                Tracer.SetMethodReturnValue(traceMethod, boolValue);
                return boolValue;
            }
        }

        /// <summary>
        /// Returns false and names the key in DKO10006 at the first null, empty or whitespace-only
        /// value in enumeration order. It returns true only when every value has text. An empty
        /// dictionary also returns false, because result is set to true only inside the loop. For
        /// example, a list with an empty DOKU_STATUS stops with a message naming DOKU_STATUS.
        /// </summary>
        private bool CheckDictionaryForEmptyValues(Dictionary<string, string> checkDict)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Namespace.TraceCategory, this, checkDict))
            {
                bool result = false;
                foreach (KeyValuePair<string, string> pair in checkDict)
                {
                    if (String.IsNullOrEmpty(pair.Value) || String.IsNullOrWhiteSpace(pair.Value))
                    {
                        MessageManager.Show(this, "DKO10006", pair.Key);
                        result = false;
                        break;
                    }
                    result = true;
                }
                Tracer.SetMethodReturnValue(methodTrace, result);
                return result;
            }
        }

        /// <summary>
        /// Builds and shows the index form in the given workspace; nothing happens if the archive
        /// access check fails. Otherwise it stores the message listener and, when given, the
        /// behaviour data. It creates the presentation through IndexMaskFactory and registers it
        /// with the rules engine. It then hooks message filtering to the presentation's property
        /// changes, adds and shows the smart part, and publishes the presentation and the
        /// automation and Vgs flags in State.
        /// </summary>
        public override void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                using (TraceScope performanceTracer = new TraceScope(WorkflowModule.ShowCompanyMask, "Aufbau der Indexmaske für Kanzleien"))
                {
                    if (CheckSaperionAccessSuccess(false) == false)
                    {
                        return;
                    }

                    base.ShowIndexMask(workspace, dataQualityMessageListener, IndexMaskBehaviorData);

                    DataQualityMessageListener = dataQualityMessageListener;

                    if (initialIndexMaskBehaviorData != null)
                        IndexMaskBehaviorData = initialIndexMaskBehaviorData;

                    // Instanzierung der Basis-Indexmaske
                    IndexMaskPresentation = IndexMaskFactory.GetInstance(this);

                    // PresentationBase is the base class's reference to the same presentation; the
                    // automation flag below is read through it.
                    PresentationBase = IndexMaskPresentation;

                    RulesEngine.AddTarget(IndexMaskPresentation);

                    // A change of MailAction, or a notification with an empty property name, which
                    // by convention means that all properties changed, runs RefreshMessageFilter
                    // again.
                    IndexMaskPresentation.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == "MailAction" || String.IsNullOrEmpty(e.PropertyName))
                            RefreshMessageFilter();
                    };

                    // IndexMaskSmartPart dem WorkItem hinzufügen
                    ISmartPartManager smartPartManager = Services.Get<ISmartPartManager>();
                    // Each call creates a smart part under a fresh GUID ID, so repeated calls add
                    // new parts rather than reusing one.
                    IndexMaskSmartPart = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Dokumentekorb.Presentation.DokumentekorbIndexMaskView", this);
                    workspace.Show(IndexMaskSmartPart);

                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"] = IndexMaskPresentation;
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled"] = PresentationBase.DocTrayAutomationManager.IsAutomationEnabled;
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] = IndexMaskPresentation.VgsManager.IsVgsInstalled;

                    performanceTracer.Done();
                }
            }
        }

        /// <summary>
        /// After the base handling, decides whether the newly shown document has analyser data
        /// newer than those of the current selection and, if so, loads them into the form. When
        /// both documents are in containers, the first documents of the two containers are
        /// compared. If either container is empty, nothing is compared and the method returns. In
        /// every other case, including when only one side has a container, the documents themselves
        /// are compared.
        /// </summary>
        protected override void ShowAnalyserData(ITrayDocument trayDocument)
        {
            base.ShowAnalyserData(trayDocument);
            ITrayDocument aktiverPeaCompare = null;
            ITrayDocument neuerPeacompare = null;

            // Ansicht Document
            if (SelectedDocument != null && SelectedDocument.Container != null && trayDocument != null && trayDocument.Container != null)
            {
                if (SelectedDocument.Container.Documents != null && SelectedDocument.Container.Documents.Count > 0 && trayDocument.Container.Documents != null && trayDocument.Container.Documents.Count > 0)
                {
                    aktiverPeaCompare = SelectedDocument.Container.Documents[0];
                    neuerPeacompare = trayDocument.Container.Documents[0];
                }
            }
            // Ansicht Dokumnetenkorb
            else
            {
                aktiverPeaCompare = SelectedDocument;
                neuerPeacompare = trayDocument;
            }

            if (neuerPeacompare == null)
                return;

            // dialog gruppe kopieren/bewegen bzw. aktiv neu analyser daten vorliegen dann btn analyser daten in der indexmaske ausgeben
            if (neuerPeacompare.HasNewAnalyserData(aktiverPeaCompare))
            {
                IndexMaskPresentation.RestoreAnalyzerData(neuerPeacompare.AnalyzerData);
            }
        }

        /// <summary>
        /// Public entry point for archiving: FilterDocumentAndContainerList filters the selection
        /// first, then ArchiveDocuments files it and returns the archived documents. The
        /// performance scope is closed only when no exception escapes.
        /// </summary>
        public IList<ITrayDocument> Archive(IList<ITrayDocument> selectedDocuments)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                using (TraceScope performanceTracer = new TraceScope(WorkflowModule.ArchiveDocument, "Dokumente archivieren"))
                {
                    // Originalliste von Dokumenten filtern
                    IList<ITrayDocument> filteredSelectedDocuments = FilterDocumentAndContainerList(selectedDocuments);

                    IList<ITrayDocument> archiveMembers = ArchiveDocuments(filteredSelectedDocuments);

                    performanceTracer.Done();
                    return archiveMembers;
                }
            }
        }

        /// <summary>
        /// Clears the shown validation messages first, then clears the form fields if the form has
        /// been created.
        /// </summary>
        public void ClearFields()
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                ClearOldValidationMessages();

                if (IndexMaskPresentation != null)
                    IndexMaskPresentation.ClearFields();
            }
        }

        /// <summary>
        /// These wrappers trace the call and delegate to the master-data transfer service; whatever
        /// the service returns is passed on unchanged.
        /// </summary>
        private IClient GetDmsClientInformation(Guid clientGuid)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, null, clientGuid))
            {
                return MasterDocTrayMasterDataTransferService.GetClient(clientGuid);
            }
        }

        private IOrder GetDmsClientAndOrderInformation(Guid clientGuid, string yearNumber)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, null, yearNumber))
            {
                return MasterDocTrayMasterDataTransferService.GetClientAndOrder(clientGuid, yearNumber);
            }
        }

        private ICaseFile GetDmsCasefileInformation(Guid casefileGuid)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, null, casefileGuid))
            {
                return MasterDocTrayMasterDataTransferService.GetCaseFile(casefileGuid);
            }
        }

        /// <summary>
        /// Reads the default client that BuildArchiveDataLawFile uses when a case file supplies no
        /// client, timing the read in a performance scope.
        /// </summary>
        private AdvocateDefaultClient ReadPhantasyMandant()
        {
            using (var performanceTraceScope = new TraceScope(DataModule.ReadDms, "ReadPhantasyMandant"))
            {
                AdvocateDefaultClient result = ConfigurationService.GetAdvocateDefaultClient();
                performanceTraceScope.Done();
                return result;
            }
        }

        /// <summary>
        /// Reads the default order that BuildArchiveDataLawFile uses when a case file supplies no
        /// order, timed in the same way.
        /// </summary>
        private AdvocateDefaultOrder ReadPhantasyAuftrag()
        {
            using (var performanceTraceScope = new TraceScope(DataModule.ReadDms, "ReadPhantasyAuftrag"))
            {
                AdvocateDefaultOrder result = ConfigurationService.GetAdvocateDefaultOrder();
                performanceTraceScope.Done();
                return result;
            }
        }
        #endregion                
    }
}
