/*
 * Base workflow item that links the tray's selected document to the index mask presentation, the
 * data-quality message list and the archive. ShowIndex records the current document in
 * SelectedDocument, and SaveOnClose and the archive path read it back.
 * DoValidationAndArchiveDocument runs extender validation and mandatory-field validation first. It
 * keeps the results in State under a fixed key so that OnShowValidationResultsInQualityWindow can
 * show them again, and it archives only when no error message was shown. Derived workflows
 * override ArchiveDocumentToDms, ArchiveDocuments, ShowAnalyserData and CallValidationExtenders,
 * while the wait-dialog helpers hold a single dialog that OnTerminated closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Events.Messages;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// Most services are fetched lazily from Services on first use and then cached in the private
    /// fields. Workspace and CheckSaperionConnection are the exceptions, as their own getters
    /// describe.
    /// </summary>
    public class ProviderBase : UIWorkItem
    {
        #region Member

        private IValidationManager _validationManager;


        private IWorkspace _workspace;

        private ISaperionAccessController _saperionAccessController;

        private IMessageManager _messageManager;

        private IDocTrayViewerManager _docTrayViewerManager;

        private IPeaManager _peaManager;

        private IDocTrayAutomationManager _docTrayAutomationManager;

        private IBenchmarkTraceService _benchmarkTraceService;

        private CheckSaperionConnection _checkSaperionConnection;

        private IWaitDialogManager _waitDialogManager;
        /// <summary>
        /// At most one wait dialog exists at a time, and the WaitDialogCreate overloads refuse to
        /// replace it. Only WaitDialogClose resets this field to null.
        /// </summary>
        private IWaitDialog _waitDialog;

        private IResourceDataManager _resourceDataManager;

        /// <summary>
        /// Document last passed to ShowIndex, which may be null. ShowIndex compares against it to
        /// decide whether the mask must reload, and SaveOnClose and DoValidationAndArchiveDocument
        /// read it.
        /// </summary>
        protected ITrayDocument SelectedDocument;

        /// <summary>
        /// Target list for data-quality messages. Every method that shows, clears or removes
        /// messages returns early while it is null.
        /// </summary>
        protected IListMessageListener DataQualityMessageListener;

        /// <summary>
        /// Replaced only by OnIndexMaskBehaviorDataChanged. ShowIndex passes its TransferIndexData
        /// flag when a different document is selected.
        /// </summary>
        protected IndexMaskBehaviorData IndexMaskBehaviorData;

        #endregion

        #region properties

        protected IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = Services.Get<IResourceDataManager>(true)); }
        }

        protected IValidationManager ValidationManager
        {
            get { return _validationManager ?? (_validationManager = Services.Get<IValidationManager>(true)); }
        }

        /// <summary>
        /// Gets the wait dialog manager.
        /// </summary>
        /// <value>The wait dialog manager.</value>
        private IWaitDialogManager WaitDialogManager
        {
            get
            {
                return _waitDialogManager ??
                       (_waitDialogManager = Services.Get<IWaitDialogManager>(true));
            }
        }

        /// <summary>
        /// Unlike the other service properties, this one looks the shell workspace up again on
        /// every read while Services is set. It only falls back to the last found value when
        /// Services is null.
        /// </summary>
        protected IWorkspace Workspace
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    if (Services != null)
                    {
                        // just get instance that exist
                        _workspace = RootWorkItem.Workspaces.FindByType<IShellWorkspace>().FirstOrDefault();
                    }

                    Tracer.SetMethodReturnValue(_workspace);
                    return _workspace;
                }
            }
        }


        internal ISaperionAccessController SaperionAccessController
        {
            get { return _saperionAccessController ?? (_saperionAccessController = Services.Get<ISaperionAccessController>(true)); }
        }


        internal IMessageManager MessageManager
        {
            get { return _messageManager ?? (_messageManager = Services.Get<IMessageManager>(true)); }
        }

        protected IDocTrayViewerManager DocTrayViewerManager
        {
            get { return _docTrayViewerManager ?? (_docTrayViewerManager = Services.Get<IDocTrayViewerManager>(true)); }
        }

        protected IPeaManager PeaManager
        {
            get { return _peaManager ?? (_peaManager = Services.Get<IPeaManager>(true)); }
        }

        protected IDocTrayAutomationManager DocTrayAutomationManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Lazily cached like the others, but fetched through the overload without the
                    // boolean argument, so callers should allow for a null result.
                    var returnValue = _docTrayAutomationManager ?? (_docTrayAutomationManager = Services.Get<IDocTrayAutomationManager>());
                    Tracer.SetMethodReturnValue(returnValue);
                    return returnValue;
                }
            }
        }

        protected IBenchmarkTraceService BenchmarkTraceService
        {
            get { return _benchmarkTraceService ?? (_benchmarkTraceService = Services.Get<IBenchmarkTraceService>(true)); }
        }

        /// <summary>
        /// True only when the connection check succeeds and a document is selected.
        /// ClearFieldsStatus applies exactly the same rule.
        /// </summary>
        public bool ArchiveStatus
        {
            get
            {
                return CheckSaperionAccessSuccess() && SelectedDocument != null;
            }
        }

        public bool ClearFieldsStatus
        {
            get
            {
                return CheckSaperionAccessSuccess() && SelectedDocument != null;
            }
        }

        private CheckSaperionConnection CheckSaperionConnection
        {
            get
            {
                // Once a non-null instance is cached, the service is not asked again. A null
                // result is retried on each read.
                _checkSaperionConnection = _checkSaperionConnection ?? Services.Get<CheckSaperionConnection>();
                return _checkSaperionConnection;
            }
        }

        #endregion

        protected PresentationBase PresentationBase { get; set; }

        /// <summary>
        /// Returns false when the connection service is not available. Otherwise it passes
        /// showMessage on to that service's own check.
        /// </summary>
        public bool CheckSaperionAccessSuccess(bool showMessage = false)
        {
            var checkSaperionConnection = CheckSaperionConnection;
            return checkSaperionConnection != null && checkSaperionConnection.CheckSaperionAccessSuccess(showMessage);
        }

        #region IDocTrayWorkflow members

        public virtual void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
        {
            // The login work item is added as a child and run only after the connection check
            // passes. The parameters of this method are not read here.
            if (CheckSaperionAccessSuccess() == false)
            {
                return;
            }

            var saperionLoginWorkItem = (LogInAsyncWorkItem)WorkItems.AddNew<LogInAsyncWorkItem>();
            saperionLoginWorkItem.Run();
        }

        public virtual void ShowIndex(ITrayDocument document)
        {
            using (Tracer.TraceMethod())
            {
                // Done is called only when the method reaches its end, so the early returns for a
                // failed connection check or a missing presentation leave the scope without it.
                using (var traceScope = new TraceScope(WorkflowModule.ShowIndex, "Indexdaten anzeigen"))
                {
                    if (CheckSaperionAccessSuccess() == false)
                    {
                        return;
                    }

                    if (PresentationBase == null)
                    {
                        return;
                    }

                    // A different document or container clears the old validation messages before
                    // the mask reloads, so messages from the previous document do not stay in the
                    // list.
                    if (document != null && document.IsSameDocumentOrContainer(SelectedDocument) == false)
                    {
                        ClearOldValidationMessages();
                        PresentationBase.SelectDocument(document, IndexMaskBehaviorData.TransferIndexData);
                    }
                    else if (document == null)
                    {
                        PresentationBase.SelectDocument(null, IndexMaskBehaviorData.TransferIndexData);
                    }
                    else
                    {

                        PresentationBase.Document = document;
                        ShowAnalyserData(document);
                    }

                    // Set after the presentation is updated, so the comparison above always sees
                    // the previously shown document.
                    SelectedDocument = document;
                    traceScope.Done();
                }
            }
        }

        public virtual IList<ITrayDocument> SaveOnClose()
        {
            using (Tracer.TraceMethod())
            {
                var trayDocument = SelectedDocument;
                if (trayDocument != null)
                {
                    // Unchanged index data is not written back. Changed data goes to the container
                    // when the document has one, otherwise to the document itself, so exactly one
                    // of the two branches below applies.
                    if (PresentationBase.IndexDataChanged)
                    {
                        if (trayDocument.Container == null)
                        {
                            trayDocument.IndexData = PresentationBase.StoreIndexData();
                        }
                        if (trayDocument.Container != null)
                        {
                            trayDocument.Container.IndexData = PresentationBase.StoreIndexData();
                        }
                    }
                    // The returned list holds at most the one selected document. It is empty when
                    // nothing is selected.
                    return new List<ITrayDocument> { trayDocument };
                }
                return new List<ITrayDocument>();
            }
        }

        #endregion

        #region IWorkflow Interface

        protected override void OnTerminated()
        {
            // The wait dialog is closed while its manager is still cached, and only then is the
            // manager reference dropped before the base termination runs.
            WaitDialogClose();
            _waitDialogManager = null;
            base.OnTerminated();
        }
        #endregion


        /// <summary>
        /// Removes document from container container 
        /// </summary>
        /// <param name="selectedDocuments">List of selected <see cref="ITrayDocument"/></param>
        /// <returns>Returns List of <see cref="ITrayDocument"/> which does not have a list.</returns>
        protected IList<ITrayDocument> FilterDocumentAndContainerList(IList<ITrayDocument> selectedDocuments)
        {
            // Reduces the selection to one entry per container plus every document that is not in
            // a container. Containers are told apart by Id. Example: selecting A and B of
            // container 7 and a loose document D gives the first document of container 7, then D,
            // in selection order.
            IList<ITrayDocument> singleDocumentList = new List<ITrayDocument>();
            IList<ITrayContainer> documentContainerList = new List<ITrayContainer>();

            try
            {
                if (selectedDocuments != null)
                {
                    foreach (var trayDocument in selectedDocuments)
                    {
                        //If document ist part of a container
                        if (trayDocument.Container != null)
                        {
                            //If the container was already added
                            if ((from s in documentContainerList where s.Id == trayDocument.Container.Id select s).FirstOrDefault() == null)
                            {
                                //If not add them both
                                documentContainerList.Add(trayDocument.Container);

                                //Add Document, if exists
                                if (trayDocument.Container.Documents.First() != null)
                                {
                                    // The document added is the container's first document, not
                                    // necessarily the one the user selected.
                                    singleDocumentList.Add(trayDocument.Container.Documents.First());
                                }
                            }
                        }
                        //If selected document is not part of a container
                        else if (trayDocument.Container == null)
                        {
                            singleDocumentList.Add(trayDocument);
                        }
                    }

                    return singleDocumentList;
                }
                return singleDocumentList;
            }
            catch (Exception ex)
            {
                Tracer.Error(Namespace.TraceCategory, ex);
                // System exceptions are rethrown. Any other failure is logged and gives an empty
                // list instead of a partial one.
                if (DocTrayExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
                documentContainerList.Clear();
                singleDocumentList.Clear();
                return singleDocumentList;
            }
        }

        /// <summary>
        /// Do the validation with the validation rule set and archive the document afterwards.
        /// </summary>
        /// <param name="document">The tray document.</param>
        /// <param name="presentation">Instance of the presentation object</param>
        /// <param name="maskPart">The mask part.</param>
        /// <param name="validationRuleSet">The validation rule set.</param>
        /// <returns></returns>
        protected bool DoValidationAndArchiveDocument(ITrayDocument document, PresentationBase presentation, string maskPart, string validationRuleSet)
        {
            using (Tracer.TraceMethod())
            {
                // Old messages and the stored result collection are cleared first, so the count
                // checked below holds only results from this run.
                ClearOldValidationMessages();

                var configKeysForMandatoryControls = new List<string>();

                var indexMaskConfigurationManager = Services.Get<IMaskConfigurationManager>();
                var validationResults = ValidationManager.CreateNewValidationResultCollection();
                var configuration = indexMaskConfigurationManager.GetConfiguration(maskPart, presentation.IndexDataFormConfigurationKey);
                if (configuration != null)
                {
                    // Mandatory controls come from the mask configuration for this mask part. When
                    // no configuration is found, no mandatory-field validation runs and only
                    // extender results can block archiving.
                    configKeysForMandatoryControls.AddRange(indexMaskConfigurationManager.GetMandatoryControls(configuration, presentation.ConfirmConfigurationValue));
                }

                // do validation of plugin extensions before doing default validation
                foreach (var presentationExtender in presentation.GetActiveExtenders<IIndexMaskPresentationExtender>())
                {
                    // Extender results are collected first and form the start of the result list.
                    // The first entry of that list is the field the method jumps to later.
                    validationResults.AddRange(presentationExtender.Validate());
                }

                var validationInformation = ValidationManager.ValidationInformation[validationRuleSet];

                #region Default validation

                CallValidationExtenders(validationResults);

                foreach (var mandatoryConfigKey in configKeysForMandatoryControls)
                {
                    // A mandatory key with no ruleset in the chosen rule set is skipped, so
                    // listing a control as mandatory has no effect until a ruleset exists for it.
                    if (!validationInformation.Rulesets.ContainsKey(mandatoryConfigKey))
                        continue;  // without ruleset never validate
                    // check configured controls
                    var results = ValidationManager.Validate(presentation,
                        new ValidationParameters(mandatoryConfigKey));
                    // Results with message id DKO10038 or DKO10037 are left out of this run.
                    foreach (var validationResult in results.Where(validationResult => (!string.Equals(validationResult.MessageId, "DKO10038", StringComparison.Ordinal)
                                    && !string.Equals(validationResult.MessageId, "DKO10037", StringComparison.Ordinal))))
                    {
                        validationResults.Add(validationResult);
                    }
                }

                if (validationResults.Count > 0)
                {
                    State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = validationResults;
                    // Archiving is blocked only when at least one shown message has severity
                    // Error. Results that produce only warnings, or that match no bound control,
                    // still let archiving continue.
                    if (ShowDataQualityMessages(validationResults))
                    {
                        // The hourglass is switched off before focus moves to the first faulty
                        // field.
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.Common.HourGlassWaitCursor.Enabled = false;
                        GoToFirstValidationentry(validationResults);
                        Tracer.SetMethodReturnValue(false);
                        return false;
                    }
                }

                #endregion

                var archiveSuccess = false;
                try
                {
                    // The flag is read from SelectedDocument rather than the document parameter. A
                    // dirty viewer content raises the global save event so the file is written
                    // before it is archived.
                    if (SelectedDocument.IsContentDirty)
                    {
                        FireViewerSaveFile();
                    }

                    // A non-null Guid from the override is the only sign of success. The base
                    // implementation returns null, so without an override this method always
                    // returns false.
                    var archivedDocumentGuid = ArchiveDocumentToDms(document);
                    if (archivedDocumentGuid != null)
                    {
                        archiveSuccess = true;
                        // The non-short-circuit & calls Save on every extender with the new Guid
                        // even after one fails. The combined result does not change the return
                        // value.
                        presentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Aggregate(true, (current, presentationExtender) => current & presentationExtender.Save(archivedDocumentGuid.Value));
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    // Archive failures are logged and then rethrown unchanged, so callers see the
                    // original exception.
                    throw;
                }

                Tracer.SetMethodReturnValue(archiveSuccess);
                return archiveSuccess;
            }
        }

        /// <summary>
        /// Hook for derived workflows to add results before mandatory-field validation. The base
        /// class adds nothing.
        /// </summary>
        protected virtual void CallValidationExtenders(IValidationResultCollection resultCollection)
        {
        }

        /// <summary>
        /// Gets the name of the seleted document(s).
        /// </summary>
        /// <returns></returns>
        protected string GetDocumentName()
        {
            using (Tracer.TraceMethod())
            {
                if (SelectedDocument != null)
                {
                    // For a document in a container the container's name is returned, so every
                    // document of one container reports the same name.
                    var returnValue = SelectedDocument.Container == null ? SelectedDocument.Name : SelectedDocument.Container.Name;
                    Tracer.SetMethodReturnValue(returnValue);
                    return returnValue;
                }
                Tracer.SetMethodReturnValue(string.Empty);
                return string.Empty;
            }
        }
        /// <summary>
        /// Builds a list of documents names and filepaths
        /// </summary>
        /// <param name="currentDocument">Current <see cref="ITrayDocument"/></param>
        /// <returns>Returns a <see cref="List{String}"/> file paths</returns>
        protected List<string> BuildFileList(ITrayDocument currentDocument)
        {
            // A loose document gives its single cached file path. A container gives the cached
            // paths of all its documents in container order. A null document or an empty container
            // gives an empty list.
            using (Tracer.TraceMethod())
            {
                try
                {
                    var result = new List<string>();
                    if (currentDocument != null)
                    {
                        if (currentDocument.Container == null)
                        {
                            result.Add(currentDocument.GetCachedFile().FilePath);
                        }

                        else if (currentDocument.Container.Documents.Count > 0)
                        {
                            result.AddRange(currentDocument.Container.Documents.Select(doc => doc.GetCachedFile()).Select(tempFile => tempFile.FilePath));
                        }

                    }
                    Tracer.SetMethodReturnValue(result);
                    return result;
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Loads the dynamic index mask extensions.
        /// </summary>
        /// <param name="plugInCategory">The plug in category.</param>
        protected void LoadIndexMaskExtensionPlugIns(string plugInCategory)
        {
            // Nothing is loaded or activated when the category cannot be read from configuration.
            PlugInCategoryInfoCollection plugInConfigCategoryInfoCollection;

            // do not anything, if not configured
            if (Services.Get<IConfigurationManager>().TryRead(out plugInConfigCategoryInfoCollection, plugInCategory) == false)
            {
                return;
            }

            var plugInManager = Services.Get<IPlugInManager>();

            // activate all configured and not yet loaded plugIns

            foreach (var plugInCategoryInfo in plugInConfigCategoryInfoCollection.Where(plugInCategoryInfo => plugInManager.IsPlugInLoaded(plugInCategoryInfo.PlugInRef) == false))
            {
                Tracer.Information(Namespace.TraceCategory, "Plugin found for plugincategory {0}: {1}", plugInCategory, plugInCategoryInfo.PlugInRef);
                plugInManager.LoadPlugIn(plugInCategoryInfo.PlugInRef);
            }

            plugInManager.ActivatePlugIns();
        }

        /// <summary>
        /// Published with global scope, so subscribers outside this work item are reached. It is
        /// raised only through FireViewerSaveFile.
        /// </summary>
        [EventPublication("PeldeRel.Dokumentekorb.EventKey.ViewerSaveFile", PublicationScope.Global)]
        public event EventHandler<EventArgs> ViewerSaveFile;

        private void FireViewerSaveFile()
        {
            using (Tracer.TraceMethod())
            {
                // The delegate is copied to a local before the null check, so a handler removed
                // between the check and the call cannot cause a null invocation.
                var handler = ViewerSaveFile;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Base implementations return null. Derived workflows supply the actual archiving.
        /// </summary>
        protected virtual IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
        {
            return null;
        }

        protected virtual Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
        {
            return null;
        }

        /// <summary>
        /// Keeps the selected documents whose e-invoice client matches the general client and
        /// writes the general index data, with a note chosen per document, into each kept document
        /// or its container. Documents that fail the check are left unchanged and not returned.
        /// </summary>
        protected IList<ITrayDocument> RemoveInvalidDocuments(IList<ITrayDocument> selectedDocuments, string generalIndexData)
        {
            using (BenchmarkTraceService.TraceScope("RemoveInvalidDocuments (Count of selected documents: {0}", selectedDocuments.Count))
            {
                var validDcouments = new List<ITrayDocument>();
                var dictionaryGeneralIndexData =
                    PresentationBase.DeserializeIndexData(generalIndexData)
                    .IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);
                var generalNote = string.Empty;
                // The general note is kept only when the general data is not flagged as an
                // e-invoice. The flag is compared after lower-casing, so "True" and "TRUE" both
                // count.
                if (!dictionaryGeneralIndexData.ContainsKey("IndexMask.IsZugferdInvoice")
                    || dictionaryGeneralIndexData["IndexMask.IsZugferdInvoice"].ToLower() != "true")
                {
                    generalNote = dictionaryGeneralIndexData["IndexMask.Note"];
                }
                foreach (var selectedDocument in selectedDocuments)
                {
                    var documentIndexData = selectedDocument.Container != null ? selectedDocument.Container.IndexData : selectedDocument.IndexData;

                    var isValidDocument = false;
                    // One dictionary is reused for every document. The note is reset on each pass
                    // so a note taken from one document does not carry over to the next.
                    dictionaryGeneralIndexData["IndexMask.Note"] = generalNote;
                    if (!string.IsNullOrWhiteSpace(documentIndexData))
                    {
                        var dictionaryDocumentIndexData =
                            PresentationBase.DeserializeIndexData(documentIndexData)
                                .IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);
                        // A document flagged as an e-invoice is kept only when its client is "0"
                        // or equals the general client, and then its own note replaces the general
                        // one. Example: general client "100", document client "200" drops it,
                        // while document client "0" keeps it with its own note. Documents without
                        // the flag are always kept.
                        if (dictionaryDocumentIndexData.ContainsKey("IndexMask.IsZugferdInvoice")
                            && dictionaryDocumentIndexData["IndexMask.IsZugferdInvoice"].ToLower() == "true")
                        {
                            if (dictionaryDocumentIndexData["IndexMask.Client"] == "0"
                                || dictionaryGeneralIndexData["IndexMask.Client"] ==
                                dictionaryDocumentIndexData["IndexMask.Client"])
                            {
                                isValidDocument = true;
                                dictionaryGeneralIndexData["IndexMask.Note"] =
                                    dictionaryDocumentIndexData["IndexMask.Note"];
                            }
                        }
                        else
                        {
                            isValidDocument = true;
                        }
                    }
                    else
                    {
                        // Without stored index data the e-invoice result is asked for instead. No
                        // result keeps the document with the general note.
                        var zugferdResult = PresentationBase.GetZUGFeRDResult(selectedDocument);
                        if (zugferdResult != null)
                        {
                            var companyResult =
                            zugferdResult.Results.Cast<Result>()
                                .Where(obj => obj is Torderel.ZUGFeRD.Interface.BusinessObjects.Company)
                                .Select(obj => obj as Torderel.ZUGFeRD.Interface.BusinessObjects.Company).FirstOrDefault();
                            // The first Company entry decides. Its number, formatted with the
                            // invariant culture, must equal the general client text. Example:
                            // Number 100 against client "100" keeps the document with a note built
                            // from the e-invoice data. When no Company entry is present, the
                            // document is also kept.
                            if (companyResult == null || companyResult.Number.ToString(CultureInfo.InvariantCulture) == dictionaryGeneralIndexData["IndexMask.Client"])
                            {
                                dictionaryGeneralIndexData["IndexMask.Note"] = PresentationBase.GetNoteByZUGFeRDInformation(zugferdResult);
                                isValidDocument = true;
                            }
                        }
                        else
                        {
                            isValidDocument = true;
                        }
                    }


                    if (isValidDocument)
                    {
                        // Serialized after the note has been set for this document, so each kept
                        // document gets the shared general fields plus its own note.
                        var serializedData = PresentationBase.GetSerializedIndexDataFromDictionary(dictionaryGeneralIndexData);
                        if (selectedDocument.Container != null)
                        {
                            selectedDocument.Container.IndexData = serializedData;
                        }
                        else
                        {
                            selectedDocument.IndexData = serializedData;
                        }
                        validDcouments.Add(selectedDocument);
                    }
                }
                return validDcouments;
            }
        }

        protected void ClearOldValidationMessages()
        {
            using (Tracer.TraceMethod())
            {
                // Without a listener or message collection, this returns before the stored
                // validation results in State are reset.
                if (DataQualityMessageListener == null || DataQualityMessageListener.Messages == null)
                {
                    return;
                }
                // Clearing the stored results stops OnShowValidationResultsInQualityWindow from
                // showing results of an earlier validation again.
                State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
                try
                {
                    DataQualityMessageListener.Messages.Clear();
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    // Only system exceptions escape. Other failures while clearing are logged and
                    // ignored.
                    if (DocTrayExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Hook for derived workflows, called by ShowIndex when the same document is shown again.
        /// The base class does nothing.
        /// </summary>
        protected virtual void ShowAnalyserData(ITrayDocument document)
        {
        }

        protected bool WaitDialogCreate(string text, int max)
        {
            using (Tracer.TraceMethod())
            {
                var returnValue = false;
                // Returns false without changing anything when a dialog already exists, so a
                // caller can tell whether it is the one that should close it.
                if (_waitDialog == null)
                {
                    // A maximum above 1 gives a stepped dialog with that many steps. A maximum of
                    // 0 or 1 gives an indeterminate dialog with sub-status text.
                    if (max > 1)
                    {
                        _waitDialog = WaitDialogManager.CreateWaitDialogInOwnThread(this, false, false, 5000, text, max, false);
                    }
                    else
                    {
                        _waitDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, false, false, 5000, text, false);
                    }
                    returnValue = true;
                }
                Tracer.SetMethodReturnValue(returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Always creates the indeterminate form when no dialog is open, and like the other
        /// overload it returns false when one already exists.
        /// </summary>
        protected bool WaitDialogCreate(string text)
        {
            using (Tracer.TraceMethod())
            {
                var returnValue = false;
                if (_waitDialog == null)
                {
                    _waitDialog = WaitDialogManager.CreateWaitDialogInOwnThreadIndeterminateShowSubStatusText(this, false, false, 5000, text, false);
                    returnValue = true;
                }
                Tracer.SetMethodReturnValue(returnValue);
                return returnValue;
            }
        }

        protected void WaitDialogStep()
        {
            if (_waitDialog != null)
            {
                // Advances the stepped dialog by one. It does nothing when no dialog is open.
                _waitDialog.CurrentStep++;
            }
        }

        protected void WaitDialogClose()
        {
            using (Tracer.TraceMethod())
            {
                if (_waitDialog != null)
                {
                    // The field is reset after closing so the next WaitDialogCreate call can open
                    // a new dialog.
                    _waitDialog.Close();
                    _waitDialog = null;
                }
            }
        }

        public void ShowMessageObject(IMessageObject messageObject, string caption)
        {
            if (DataQualityMessageListener == null)
            {
                return;
            }
            if (messageObject == null)
            {
                return;
            }
            // Removes the literal two-character escape sequences left in message text. A
            // backslash-n followed by a space becomes one space, and a literal backslash-r is
            // dropped, so text such as "A\n B" shows as "A B".
            messageObject.Text = messageObject.Text.Replace("\\n ", " ");
            messageObject.Text = messageObject.Text.Replace("\\r", string.Empty);
			// Links are removed before showing, so the shown message carries none.
			messageObject.Links.Clear();
            DataQualityMessageListener.Show(messageObject, caption);
        }

        [OnLinkExecuteRequest]
        public void DataQualityMessageGoTo(object sender, LinkExecuteRequestEventArgs e)
        {
            using (Tracer.TraceMethod(sender, e))
            {
                // Link requests from a different listener are ignored. When no listener is set,
                // the request is still handled.
                if (DataQualityMessageListener != null && DataQualityMessageListener.Equals(sender) == false)
                {
                    return;
                }
                // Only messages whose context is a validation result can move focus. Messages from
                // OnShowMessageObjectQualityWindow have no such context and do nothing here.
                var validationResult = e.MessageObject.Context as IValidationResult;
                if (validationResult != null)
                {
                    Utilities.ActivateControlByValidationResultAsync(Workspace.ActiveSmartPart as Control, validationResult);
                }
            }
        }

        #region internal helpers

        /// <summary>
        /// Adds UNIQUE_DOK_ID and BELEG_ID to the given propertyList
        /// </summary>
        /// <param name="guid">GUID that will be set</param>
        /// <param name="propertyList">List for the keys</param>
        public static void AddGuid(Guid? guid, Dictionary<string, string> propertyList)
        {
            if (propertyList == null)
            {
                return;
            }

            // Alle Buchstaben in der exportierten GUID sollen groß sein
            var guidString = guid.ToString().ToUpperInvariant();

            // Both keys receive the same upper-case Guid text. Dictionary.Add throws when either
            // key is already present, so calling this twice on one dictionary fails.
            propertyList.Add("UNIQUE_DOK_ID", guidString);
            propertyList.Add("BELEG_ID", guidString);
        }

        /// <summary>
        /// Adds the current time and date to the given propertyList
        /// </summary>
        /// <param name="propertyList">List for the keys</param>
        public static void AddAttributesCreationDateTime(Dictionary<string, string> propertyList)
        {
            if (propertyList == null)
            {
                return;
            }

            // Both strings are formatted with the current culture, so their exact form depends on
            // the machine's regional settings.
            var timeString = DateTime.Now.ToLongTimeString();
            var dateString = DateTime.Today.ToShortDateString();

            // As with AddGuid, these keys must not already be present, or Add throws.
            propertyList.Add("ERSTELL_DATUM", dateString);
            propertyList.Add("ERSTELL_ZEIT", timeString);
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Walks the results recursively, shows one message for each leaf result that is bound to a
        /// control, and returns true when any shown message has severity Error. Results with sub
        /// results show only their children.
        /// </summary>
        private bool ShowDataQualityMessages(ICollection<IValidationResult> validationResults)
        {
            using (Tracer.TraceMethod(validationResults))
            {
                var messageShown = false;
                // nothing to do if there are no validation results
                if (validationResults == null || validationResults.Count <= 0)
                {
                    Tracer.SetMethodReturnValue(false);
                    return false;
                }

                foreach (var validationResult in validationResults)
                {
                    if (validationResult.SubResults.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(validationResult.ValidationItemName) && validationResult.ValidationItemName.Equals("IEnumerable"))
                        {
                            messageShown |= ShowDataQualityMessages(validationResult.SubResults);
                        }
                        else
                        {
                            messageShown |= ShowDataQualityMessages(validationResult.SubResults);
                        }
                        continue;
                    }
                    // The binding is searched from the main shell window, so the cast assumes the
                    // workspace is a shell workspace. Leaf results with no bound control are
                    // skipped and show nothing.
                    var binding = Utilities.FindBinding(((IShellWorkspace)Workspace).MainWindow.PlatformObject as Control, validationResult);

                    if (binding != null)
                    {
                        var presentationKey = string.Empty;
                        var presentationResourceDictionaryKey = string.Empty;
                        var presentationProvider = Utilities.FindPresentationProvider(binding.Control);
                        if (presentationProvider != null)
                        {
                            presentationKey = presentationProvider.GetPresentationKey(binding.Control);
                            presentationResourceDictionaryKey =
                                presentationProvider.GetPresentationResourceDictionaryKey(binding.Control);
                        }

                        var labelText = string.Empty;
                        if (!string.IsNullOrEmpty(presentationKey))
                        {
                            // The label is read from the resource key formed by adding "_Text" to
                            // the presentation key, through the fallback lookup when a resource
                            // dictionary key is known. When that fails, the binding member name is
                            // used.
                            labelText = !string.IsNullOrEmpty(presentationResourceDictionaryKey)
                                            ? Services.Get<IResourceDataManager>().GetUsingFallback<string>(presentationKey + "_Text",
                                                                                                            presentationResourceDictionaryKey)
                                            : Services.Get<IResourceDataManager>().Get<string>(presentationKey + "_Text");
                        }
                        if (string.IsNullOrEmpty(labelText))
                        {
                            labelText = binding.BindingMemberInfo.BindingMember;
                        }

                        var messageObject = Services.Get<IValidationMessageMapper>().ConvertToMessageObject(validationResult);
                        messageObject = HandleSpecificMessages(messageObject, validationResult);
                        ShowMessageObject(messageObject, labelText);

                        // Only severity Error counts toward blocking the archive.
                        messageShown |= messageObject.Severity == "Error";
                    }
                }
                Tracer.SetMethodReturnValue(messageShown);
                return messageShown;
            }
        }

        private void GoToFirstValidationentry(IValidationResultCollection validationResults)
        {
            // The null check is the only guard that applies here. An empty collection is handled
            // by FirstOrDefault returning null.
            if (validationResults == null || validationResults.Count < 0)
            {
                return;
            }
            var firstEntry = validationResults.FirstOrDefault();
            if (firstEntry != null)
            {
                Utilities.ActivateControlByValidationResultAsync(Workspace.ActiveSmartPart as Control, firstEntry);
            }
        }

        private IMessageObject HandleSpecificMessages(IMessageObject mo, IValidationResult validationResult)
        {
            try
            {
                // For message DKO10072 the text is treated as a format string that expects exactly
                // three parameters from the result's additional values. Any other parameter count,
                // or no parameters at all, replaces the message with DKO10017.
                if (mo.MessageId == "DKO10072")
                {
                    var message = string.Empty;
                    if (validationResult.AdditionalValues.ContainsKey("MessageParamsDKO10072") == true)
                    {
                        var param = validationResult.AdditionalValues["MessageParamsDKO10072"] as string[];
                        if (param != null && param.Count() == 3)
                        {
                            message = string.Format(CultureInfo.CurrentCulture, mo.Text, param);
                            mo.Text = message;
                            mo.FormattedText = message;
                        }
                    }
                    if (string.IsNullOrEmpty(message))
                    {
                        mo = MessageManager.GetMessageObject("DKO10017");
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(Namespace.TraceCategory, ex);
                // Non-system exceptions are logged and the message object is returned as far as it
                // was changed.
                if (DocTrayExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
            return mo;
        }
        #endregion

        [EventSubscription("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKey.IndexMaskBehaviorDataChanged", ThreadOption.UserInterface)]
        public void OnIndexMaskBehaviorDataChanged(object sender, IndexMaskBehaviorDataChangedEventArgs e)
        {
            // Null event data or a null new value leaves the current behavior data unchanged.
            if (e != null && e.NewIndexMaskBehaviorData != null)
            {
                IndexMaskBehaviorData = e.NewIndexMaskBehaviorData;
            }
        }

        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowValidationResultsInQualityWindow", ThreadOption.UserInterface)]
        public void OnShowValidationResultsInQualityWindow(object sender, EventArgs e)
        {
            var validationResults = State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] as ICollection<IValidationResult>;
            // The stored results are changed in place, so once the state flag is true, later reads
            // of the same collection also see the new message id.
            if (State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] != null && (bool)State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable"] && validationResults != null && validationResults.Count > 0)
            {
                foreach (var validationResult in validationResults)
                {
                    if (validationResult.MessageId == "DKO10037")
                    {
                        //Fehler bezieht sich auf das Datum der Eingangsrechnung (DokumentDetail)
                        validationResult.MessageId = "DKO10038";
                    }
                }
            }
            // Shows the stored results even when the state flag is absent. When nothing is stored,
            // ShowDataQualityMessages returns at once.
            ShowDataQualityMessages(validationResults);
        }

        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowMessageObjectQualityWindow", ThreadOption.UserInterface)]
        public void OnShowMessageObjectQualityWindow(object sender, DataEventArgs<string> e)
        {
            // The event data is used as a message id, and an unknown id shows nothing.
            var messageObject = MessageManager.GetMessageObject(e.Data);
            if (messageObject == null)
            {
                return;
            }
            ShowMessageObject(messageObject, string.Empty);
        }

        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Presentation.RemoveMessagesInQualityWindow", ThreadOption.UserInterface)]
        public void OnRemoveMessagesInQualityWindow(object sender, DataEventArgs<string> e)
        {
            if (DataQualityMessageListener == null || DataQualityMessageListener.Messages == null)
            {
                return;
            }
            // Only the first message with the given id is removed. Other messages with the same id
            // remain in the list.
            var messageToRemove = DataQualityMessageListener.Messages.FirstOrDefault(m => m.MessageId == e.Data);
            if (messageToRemove != null)
            {
                DataQualityMessageListener.Messages.Remove(messageToRemove);
            }
        }
    }

}
