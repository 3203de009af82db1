/*
 * Shows the company index mask of the document tray and archives tray documents into the company
 * area of the DMS. One CompanyMaskPresentation is created on first use, given to the base class
 * and stored in the work item state. All validation and archiving read the entered index data from
 * that shared presentation. Archive filters the selection. ArchiveDocuments then archives either
 * the one selected document or, for several, each document after loading its own index data into
 * the mask. ArchiveDocumentToDms builds the column list from the mask, the current user and the
 * active automation extenders, tells the extenders before and after storing, and returns the
 * archive GUID or null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.Data.DmsStammdaten;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Torderel.PeldeRel.Shared.Interfaces.Sperion;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using CompanyComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	/// <summary>
	/// Dokumenten-Korb Plug-In für Unternehmen
	/// </summary>
    [WorkItem(typeof(IIndexMaskProvider))]
    public sealed class CompanyMaskProvider : ProviderBase, ISingleSelectIndexMaskProvider
    {
        #region Felder

        private ISmartPartManager _smartPartManager;
        private CompanyMaskPresentation _companyMaskPresentation;
        /// <summary>
        /// Set by ShowIndexMask. ArchiveDocuments casts it to IWindow to focus the mask after
        /// archiving, so the mask must have been shown before a successful archive.
        /// </summary>
        private ISmartPart _indexMaskSmartPart;

        #endregion Felder

        #region Eigenschaften

        /// <summary>
        /// Resolved from the work item services on first access and cached in the field afterwards.
        /// </summary>
        private ISmartPartManager SmartPartManager { get { return _smartPartManager ?? (_smartPartManager = Services.Get<ISmartPartManager>(true)); } }

        /// <summary>
        /// Created once on first access. Because it is also assigned to PresentationBase at
        /// creation, the base class and this class always work on the same mask values.
        /// </summary>
        private CompanyMaskPresentation CompanyMaskPresentation
        {
            get
            {
                if (_companyMaskPresentation == null)
                {
                    _companyMaskPresentation = new CompanyMaskPresentation(this);
                    PresentationBase = _companyMaskPresentation;
                }
                return _companyMaskPresentation;
            }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Loads the extension plug-ins registered under the company mask extension key before
        /// Activate, so their extenders exist when the mask is built. Any exception is traced and
        /// shown to the user instead of being passed on.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
            {
                try
                {
                    base.OnRunStarted();
                    LoadIndexMaskExtensionPlugIns("torderel.dmsdoctray.companymask.extension");
                    Activate();
                }
                catch (Exception exception)
                {
                    Tracer.Error(Namespace.TraceCategory, exception, "OnRunStarted()");
                    Torderel.Framework.Diagnostics.ExceptionInfo.ShowException("Dokumentenkorb - DokumentekorbWorkItem", exception);
                }
            }
        }

        /// <summary>
        /// The trace scope is marked done only when ArchiveDocuments returns normally. A rethrown
        /// exception leaves it unmarked.
        /// </summary>
        public IList<ITrayDocument> Archive(IList<ITrayDocument> selectedDocuments)
        {
            using (Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
            {
                using (TraceScope scope = new TraceScope(CompanyComponent.WorkflowModule.ArchiveDocument, "Dokumente archivieren"))
                {
                    IList<ITrayDocument> trayDokuments = FilterDocumentAndContainerList(selectedDocuments);

                    IList<ITrayDocument> returnValue = ArchiveDocuments(trayDokuments);

                    scope.Done();
                    return returnValue;
                }
            }
        }

		/// <summary>
		/// Old validation messages are always cleared. The mask fields are cleared only if the
		/// presentation already exists, because the field is used here instead of the property that
		/// would create it.
		/// </summary>
		public void ClearFields()
		{
			using (Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
			{
				ClearOldValidationMessages();
				if (_companyMaskPresentation != null)
					_companyMaskPresentation.ClearFields();
			}
		}

		/// <summary>
		/// Returns without showing anything when the DMS access check fails. The base call gets the
		/// current IndexMaskBehaviorData. The passed initial data replaces it only afterwards, and
		/// only when it is not null.
		/// </summary>
		public override void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
		{
			using (Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
			{
				using (TraceScope scope = new TraceScope(CompanyComponent.WorkflowModule.ShowCompanyMask, "Aufbau der Indexmaske für Unternehmen"))
				{
					if (!
						CheckSaperionAccessSuccess(false)) return;

					DataQualityMessageListener = dataQualityMessageListener;

					base.ShowIndexMask(workspace, dataQualityMessageListener, IndexMaskBehaviorData);

					if (initialIndexMaskBehaviorData != null)
						IndexMaskBehaviorData = initialIndexMaskBehaviorData;

					// A new GUID as the smart part id makes every call add a separate smart part.
					// The field then holds only the latest one.
					_indexMaskSmartPart = SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.DocTrayPlugIn.Company.IndexMask", this);
					workspace.Show(_indexMaskSmartPart);

					// Reading the property here creates the presentation if it does not exist yet,
					// so the state entry is never null after the mask is shown.
					State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"] = CompanyMaskPresentation;

					scope.Done();
				}
			}
		}

		/// <summary>
		/// Automation runs again only when the document has analyser data that is new compared with
		/// the selected document. Highlighting is refreshed on every call.
		/// </summary>
		protected override void ShowAnalyserData(ITrayDocument trayDocument)
		{
			base.ShowAnalyserData(trayDocument);
			if (trayDocument.HasNewAnalyserData(SelectedDocument))
				CompanyMaskPresentation.DoAutomation(false);
			CompanyMaskPresentation.DoAutomationHighlighting();
		}

        /// <summary>
        /// Returns the documents that were archived. When no document is selected, it returns an
        /// empty list without archiving anything.
        /// </summary>
        protected override IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
            {
                IList<ITrayDocument> returnValue = new List<ITrayDocument>();

                try
                {
                    // Starts as true, so a null or empty selection still reaches the focus step at
                    // the end.
                    bool validateAndArchivIsSuccess = true;

                    if (SelectedDocument == null)
                    {
                        Tracer.SetMethodReturnValue(methodTrace, false);
                        return returnValue;
                    }

                   // For one document, SelectedDocument is archived with the index data now in the
                   // mask, not the list item itself.
                   if (selectedDocuments != null && selectedDocuments.Count == 1) // einfaches drag and drop
                   {
                       validateAndArchivIsSuccess = DoValidationAndArchiveDocument(SelectedDocument, _companyMaskPresentation,
                           "ProgramPart.CompanyArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.CompanyMaskPresentation");

                       if (validateAndArchivIsSuccess)
                                returnValue.Add(SelectedDocument);
                        }

                    if (selectedDocuments != null && selectedDocuments.Count > 1) //mehrfaches drag and drop
						{
                        // The current mask values are captured as a string before the loop changes
                        // the mask. RemoveInvalidDocuments uses them to decide which of the
                        // selected documents stay.
                        string indexData = CompanyMaskPresentation.StoreIndexData();
                        bool someDocumentsAreInvalidAndRemoved = false;

						IList<ITrayDocument> validDokuments = RemoveInvalidDocuments(selectedDocuments, indexData);

						try
						{
							string generalWaitMessage = ResourceDataManager.Get<string>("Archive_Dokumente_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
							WaitDialogCreate(generalWaitMessage, selectedDocuments.Count);

							// The loop runs over the whole selection, so the wait dialog steps
							// once for each document, including removed ones. The first failed
							// archive stops the loop. For example, with five documents where the
							// third fails, the first two are returned and the loop exits at the
							// start of the fourth.
							foreach (ITrayDocument document in selectedDocuments)
							{
								if (!validateAndArchivIsSuccess)
                                    break;

                                WaitDialogStep();

								if (!validDokuments.Contains(document))
								{
									someDocumentsAreInvalidAndRemoved = true;
									continue;
								}

                                // For a document in a container, the first document of the
                                // container is archived with the container's index data loaded
                                // into the mask. SelectedDocument keeps pointing at the last
                                // document processed.
                                if (document.Container != null)
                                {
                                    SelectedDocument = document.Container.Documents.First();
                                    Dictionary<string, string> indexDataAsDictionary = CompanyMaskPresentation.GetIndexDataAsDictionary(document.Container.IndexData);

                                    CompanyMaskPresentation.RestoreIndexData(indexDataAsDictionary);

                                    validateAndArchivIsSuccess = DoValidationAndArchiveDocument(SelectedDocument, CompanyMaskPresentation,
                                        "ProgramPart.CompanyArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.CompanyMaskPresentation");

                                    if (validateAndArchivIsSuccess)
                                        returnValue.Add(SelectedDocument);
                                }
                                // For a loose document, its own index data is loaded into the mask
                                // before validation, so each document is archived with its own
                                // values.
                                if (document.Container == null)
                                {
                                    SelectedDocument = document;
                                    Dictionary<string, string> indexDataAsDictionary = CompanyMaskPresentation.GetIndexDataAsDictionary(document.IndexData);

                                    CompanyMaskPresentation.RestoreIndexData(indexDataAsDictionary);

                                    validateAndArchivIsSuccess = DoValidationAndArchiveDocument(SelectedDocument, CompanyMaskPresentation,
                                        "ProgramPart.CompanyArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.CompanyMaskPresentation");

                                    if (validateAndArchivIsSuccess)
                                        returnValue.Add(SelectedDocument);
                                }
                            }
						}
						finally
						{
							// Placed in finally so the wait dialog also closes when archiving
							// throws.
							WaitDialogClose();
						}

						// Message DKO10039 is shown only when at least one document was skipped as
						// invalid and at least one was archived.
						if (someDocumentsAreInvalidAndRemoved && returnValue.Count > 0)
						{
							IMessageObject messageObject = MessageManager.GetMessageObject("DKO10039");
							if (messageObject != null)
								MessageManager.Show(messageObject);
						}
					}

                    // After success, focus moves to the first bound input control of the mask,
                    // which needs _indexMaskSmartPart to be set.
                    if (validateAndArchivIsSuccess)
                    {
                        Torderel.PeldeRel.DocTrayPlugIn.Common.Utilities.ActivateFirstBoundInputControl(((IWindow)_indexMaskSmartPart).PlatformObject as Control, false, false);
                    }

                    // The trace records the success flag, while the caller gets the list of
                    // archived documents.
                    Tracer.SetMethodReturnValue(methodTrace, validateAndArchivIsSuccess);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    // System exceptions are rethrown. Other exceptions are only traced, and the
                    // documents archived before the failure are still returned.
                    Tracer.Error(Namespace.TraceCategory, exception);

                    if (DocTrayExceptionHelper.IsSystemException(exception))
                        throw;

                    Tracer.SetMethodReturnValue(methodTrace, false);

                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Returns the archive GUID on success. It returns null for a missing document (after
        /// showing DKO10005), for a failed login wait, for a false result from AddNewDocument, or
        /// for a non-system exception.
        /// </summary>
        protected override Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
            {
				Guid archivageLocalDateGuid;
				string areaDmsShortName;
				List<IIndexMaskAutomationExtender> allExtenders;
				bool isArchiveSuccess;

                try
                {
                    ITrayDocument currentDocument = selectedDocument;

                    if (currentDocument == null)
                    {
                        MessageManager.Show(this, "DKO10005");
                        Tracer.SetMethodReturnValue(methodTrace, null);
						return null;
                    }

					if (!SaperionAccessController.WaitForLogInAndShowMessage(MessageManager, this))
						return null;

					// Archivlokalen GUID erstellen für komplette Suite interne Dokumentenlogik
					archivageLocalDateGuid = currentDocument.Guid ?? Guid.NewGuid();
					// An existing GUID is kept. Otherwise the new one is written back to the
					// document, so the archive data built next and the extenders all see the same
					// value.
					currentDocument.Guid = archivageLocalDateGuid;

					// Unternehmensdokumenten Bereich verwenden.
					areaDmsShortName = "I_ARCHIV";

					// The column list starts from the mask values, and the user and note columns
					// are added to it.
					var propertyList = CompanyMaskPresentation.BuildCompanyArchiveData(currentDocument.Guid);
					AddSaperionRelevantData(propertyList);

					// Ermittele alle Erweiterungen, die Indexdaten für die Archivdokumentation liefern.
					allExtenders = CompanyMaskPresentation.GetActiveExtenders<IIndexMaskAutomationExtender>().ToList();

					// Frage alle Erweiterungen nach boxeneigenen Indexdaten
					foreach (KeyValuePair<string, string> item in allExtenders.Select(presentationExtender => presentationExtender.GetArchiveData(currentDocument, propertyList)).SelectMany(extenderPropertyList => extenderPropertyList))
					{
						// Dictionary.Add throws when an extender returns a column that is already
						// in the list. The exception is caught below, and the method returns null
						// unless it is a system exception.
						propertyList.Add(item.Key, item.Value);
					}

					// Only the column names are traced, not their values.
					Tracer.Information(Namespace.TraceCategory, "Folgende Spalten werden in die I_ARCHIV geschrieben:");
					foreach(string columnName in propertyList.Keys)
						Tracer.Information(Namespace.TraceCategory, "Spalte: {0}", columnName);
                    // Besondere Aktionen, bevor Dokument archiviert wurde
                    foreach (IIndexMaskAutomationExtender extender in allExtenders)
                    {
						// Each extender receives the same dictionary that is later passed to
						// AddNewDocument.
						extender.OnBeforeDocumentArchived((Guid)archivageLocalDateGuid, currentDocument, propertyList);
                    }

					string generalWaitMessage = ResourceDataManager.Get<string>("Archive_Dokument_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
					// The dialog is closed only if this call created it.
					bool isMessageCreated = WaitDialogCreate(generalWaitMessage);
					try
                {
                    	// The document is stored in the fixed area I_ARCHIV with the document
                    	// name, the files of the current document and the full column list.
                    	isArchiveSuccess = SaperionAccessController.AddNewDocument(areaDmsShortName, GetDocumentName(), BuildFileList(currentDocument), propertyList);
					}
					finally 
					{
						if (isMessageCreated)
							WaitDialogClose();
					}

                    // OnDocumentArchived is called only after a successful store. A false result
                    // falls through to the null return below.
                    if (isArchiveSuccess == true)
                    {
						Tracer.SetMethodReturnValue(methodTrace, archivageLocalDateGuid);
						Tracer.Information(Namespace.TraceCategory, "Dokument mit Guid {0} wurde in DMS abgelegt", archivageLocalDateGuid);
                        // Aktionen, nachdem Dokument archiviert wurde.
                        foreach (IIndexMaskAutomationExtender extender in allExtenders)
                        {
							extender.OnDocumentArchived((Guid)archivageLocalDateGuid, currentDocument, propertyList);
                        }
                        return archivageLocalDateGuid;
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
		/// Always adds the current user's long name as creator and author, and sets the best
		/// practice flag to 0. A note column is added only when the note is not empty and the
		/// selected area is found in the area list.
		/// </summary>
		private void AddSaperionRelevantData(Dictionary<string, string> propertyList)
		{
			IBereich bereich = CompanyMaskPresentation.Bereich.FirstOrDefault(b => b.ID == CompanyMaskPresentation.SelectedBereich);
			string notice = CompanyMaskPresentation.Note;
			propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());
			propertyList.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());
			propertyList.Add("BEST_PRACTICE", "0");

			if (!string.IsNullOrEmpty(notice) && bereich != null)
			{
				string noticeColumnName = "BEMERKUNG";

				// When an active accounting extender exists, the note goes to RE_NOTIZ and
				// SHOW_BEMERKUNG is never set. Otherwise it goes to BEMERKUNG, and SHOW_BEMERKUNG
				// is set to 1 only when ShowNote is true.
				bool accountingServiceActive = CompanyMaskPresentation.Extenders.Any(extender => extender is IAccountingExtender && extender.IsActive);
				if (accountingServiceActive)
				{
					noticeColumnName = "RE_NOTIZ";
				}
				else if (CompanyMaskPresentation.ShowNote)
				{
					propertyList.Add("SHOW_BEMERKUNG", "1");
				}

				// The stored text is the note prefixed by a bracketed header of the user's long
				// name and the current local time, followed by a line break. The time is formatted
				// in the current culture.
				propertyList.Add(noticeColumnName, string.Concat("[", SaperionAccessController.GetCurrentUserLangname(), " ", DateTime.Now, "]",
					Environment.NewLine, notice));
			}
		}
        
		/// <summary>
		/// For each of the two date extender types, only the first active one is used. It is given
		/// the date to check, and the presentation is validated against the named semantic rule
		/// set. Any results are added to the caller's collection. When no such extender is active,
		/// nothing is added.
		/// </summary>
		protected override void CallValidationExtenders(IValidationResultCollection resultCollection)
        {
            using (Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, this))
            {
                IFutureDateNotValidExtender futureDateNotValidExtender = CompanyMaskPresentation.GetActiveExtenders<IFutureDateNotValidExtender>().FirstOrDefault();
                if (futureDateNotValidExtender != null)
                {
                        futureDateNotValidExtender.ObjectToValidate = CompanyMaskPresentation.DocumentInboundDate;
                       IValidationResultCollection resultCollectionForExtension = ValidationManager.Validate(CompanyMaskPresentation, new ValidationParameters("panelDocumentInboundSemantic", new Collection<IExtender>(), new ExtenderContext()));
                       resultCollection.AddRange(resultCollectionForExtension);
                    }
                IPastDateNotValidExtender pastDateNotValidExtender = CompanyMaskPresentation.GetActiveExtenders<IPastDateNotValidExtender>().FirstOrDefault();
                if (pastDateNotValidExtender != null)
                {
                    pastDateNotValidExtender.ObjectToValidate = CompanyMaskPresentation.ReminderDate;
                   IValidationResultCollection resultCollectionForExtension = ValidationManager.Validate(CompanyMaskPresentation, new ValidationParameters("panelReminderDateSemantic", new Collection<IExtender>(), new ExtenderContext()));
                   resultCollection.AddRange(resultCollectionForExtension);
                }
            }
        }
		#endregion Methoden
    }
}
