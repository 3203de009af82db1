/*
 * Connects a running Outlook application to the office-integration entry point OiEntryPoint, so
 * that mails can be archived, attached to the active DMS document, or opened from stored .MSG
 * files. The bulk commands read the active explorer's selection through
 * CheckArchiveSelectedPrerequisites and ParseSelection. Those methods skip mails with a non-empty
 * DOCID user property and wrap the remaining mails in document-adapters. The callers hand the
 * adapters to OiEntryPoint and always free them in a finally block through
 * CleanUpDocumentAdaptersList. Single-item use-cases take the active inspector's item first and
 * the first selected item second. Items passed to OnSentMailsItemAdd are checked as DMS items and
 * then archived when the cached SendMode, set through SetCurrentSendMode, is Sent or Both.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Provides the Microsoft Office Outlook adapter.
    /// </summary>
    [DmsService(typeof(IOfficeApplicationAdapter), Argument = "Outlook")]
    public class OutlookApplicationAdapter : ApplicationAdapterBase, IOfficeOutlookSendModeSupporter, IOfficeBulkModeSupport
    {
        #region private member definitions
        /// <summary>
        /// Cached supported file-extensions.
        /// </summary>
        private IReadOnlyDictionary<string, int> _supportedFileTypes;

        /// <summary>
        /// Nullable cached outlook-send mode.
        /// </summary>
        private OutlookSendMode? _sendMode = null;
        #endregion

        #region implementation of interface IOfficeOutlookSendModeSupporter
        /// <summary>
        /// Sets the current outlook-send mode to given mode.
        /// </summary>
        /// <param name="sendMode">The outlook-send mode to set.</param>
        public void SetCurrentSendMode(OutlookSendMode sendMode)
        {
            // Overwrites the cached mode that OnSentMailsItemAdd passes to
            // ProcessSendModeConfiguration. Until this is called, the mode reads as None, so no
            // item is archived on send.
            this.SendMode = sendMode;
        }
        #endregion

        #region implementation of interface IOfficeBulkModeSupport
        /// <summary>
        /// This method archives each selected mail item in local Outlook explorer.
        /// </summary>
        public void ArchiveSelectedDocuments()
        {
            // The scope encloses the try/finally, so the adapter cleanup is traced as part of this
            // operation even when archiving fails.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.ArchiveSelectedDocuments, null, null, this))
            {
                // Declared before the try so that the finally block can free the adapters built by
                // the prerequisite check, even when OiEntryPoint throws.
                IReadOnlyList<IOfficeDocumentAdapter> selectedItems = null;
                try
                {
                    // check prerequisites for archiving selected mails and parse selection
                    selectedItems = CheckArchiveSelectedPrerequisites();

                    // A null result covers both an empty selection and a selection made only of
                    // EMA mails. CheckArchiveSelectedPrerequisites has already shown the matching
                    // notice, so the else branch only traces.
                    if ((selectedItems != null) && (selectedItems.Count > 0))
                    {
                        // invoke business to archive selected documents
                        OiEntryPoint.ArchiveSelectedDocuments(this, selectedItems, null);

                        rs.RecordInformation("Archiving DONE");
                    }
                    else
                    {
                        rs.RecordInformation("NO selected items!");
                    }
                }
                catch (System.Exception e)
                {
                    // System exceptions propagate after the finally has freed the adapters. Every
                    // other failure is only recorded, and the command returns normally without any
                    // message to the user.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.ArchiveSelectedDocuments, null, e);
                }
                finally
                {
                    // clean up used document-adapters
                    CleanUpDocumentAdaptersList(selectedItems);
                }
            }
        }

        /// <summary>
        /// This method archives each selected mail item (of local Outlook explorer) to the currently active
        /// DMS document.
        /// </summary>
        public void AddSelectedDocumentsToDocument()
        {
            // Uses the same selection check, cleanup and error handling as
            // ArchiveSelectedDocuments, but only one mail reaches the business call.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.AddSelectedDocumentsToDocument, "add to doc from Outlook-explorer", null, this))
            {
                IReadOnlyList<IOfficeDocumentAdapter> selectedItems = null;
                try
                {
                    // check prerequisites for archiving selected mails and parse selection
                    selectedItems = CheckArchiveSelectedPrerequisites();

                    if ((selectedItems != null) && (selectedItems.Count > 0))
                    {
                        // Only the first adapter is attached. For example, with three mails
                        // selected, the user is warned with the first mail's Name, that mail goes
                        // to AddToDocument, and all three adapters are still disposed in the
                        // finally block.
                        if (selectedItems.Count > 1)
                        {
                            ShowWarningMessage(
                                "Achtung!\n\nSie haben mehrere E-Mails markiert.\n" +
                                "Es wird nur " +
                                string.Format("die als Erstes markierte E-Mail mit dem Betreff '{0}' ",
                                                selectedItems[0].Name) +
                                "an das DMS Dokument angehängt.\n" +
                                "Wenn Sie weitere E-Mails anhängen möchten, markieren Sie diese einzeln.",
                                OiTitle);
                        }

                        // invoke business to archive selected documents to current doc
                        OiEntryPoint.AddToDocument(selectedItems.First());

                        rs.RecordInformation("Add-to-doc DONE");
                    }
                    else
                    {
                        rs.RecordInformation("NO selected items!");
                    }
                }
                catch (System.Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    // As in ArchiveSelectedDocuments, a non-system failure during the warning or
                    // the business call is recorded and swallowed, and the adapters are still
                    // cleaned up.
                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.AddSelectedDocumentsToDocument, null, e);
                }
                finally
                {
                    // clean up used document-adapters
                    CleanUpDocumentAdaptersList(selectedItems);
                }
            }
        }
        #endregion

        #region implementation of interface IOfficeApplicationAdapter

        public override void SubscribeOfficeIntegrationEvents()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.SubscribeOfficeIntegrationEvents, null, null, this))
            {
                if (OutlookApplication != null)
                {
                    SentMailItems = OutlookApplication.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items;
                    SentMailItems.ItemAdd += OnSentMailsItemAdd;
                    rs.RecordInformation("Events for Outlook (sent mails) SUBSCRIBED");
                }
                else
                {
                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.SubscribeOfficeIntegrationEvents, null, "ERROR: OutlookApplication == null!");
                }
            }
        }

        public override void UnsubscribeOfficeIntegrationEvents()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.UnsubscribeOfficeIntegrationEvents, null, null, this))
            {
                if (SentMailItems != null)
                {
                    SentMailItems.ItemAdd -= OnSentMailsItemAdd;
                    Nar(SentMailItems);
                    SentMailItems = null;
                    rs.RecordInformation("Events for Outlook (sent mails) UNSUBSCRIBED");
                }
                if (OutlookApplication != null)
                {
                    OiEntryPoint.Disconnect();
                }
            }
        }
        /// <summary>
        /// Gets or sets the native Outlook application instance.
        /// </summary>
        public override object NativeApplication
        {
            get { return OutlookApplication; }
            // The as-cast means that assigning anything other than an Outlook.Application sets the
            // application to null instead of throwing. GetActiveDocument and
            // GetCurrentItemFromSelection then throw MemberAccessException.
            set { OutlookApplication = value as Outlook.Application; }
        }

        /// <summary>
        /// Gets the name of the current Outlook application.
        /// </summary>
        public override string ApplicationName => OutlookApplication?.Name;

        /// <summary>
        /// Gets the module identifier to distinguish Office-applications.
        /// </summary>
        public override OiApplication Application { get { return OiApplication.Outlook; } }

        /// <summary>
        /// Specifies the default "save" file-extension of the current used application.
        /// </summary>
        /// <returns>
        /// The default "save" file-extension to be used.
        /// </returns>
        public override string GetDefaultSaveExtension()
        {
            string defaultSaveExt;
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace,
                OutlookAdaptersModule.GetDefaultSaveExtension,
                instance: this))
            {
                // Matches the single key registered in SupportedFileTypes, uppercase and with the
                // leading dot.
                defaultSaveExt = ".MSG";
                rs.SetScopeReturnValue(defaultSaveExt);
            }

            return defaultSaveExt;
        }

        /// <summary>
        /// Specifies file-extension for documents supporting macros.
        /// </summary>
        /// <returns>
        /// If application and environment supports integration module uses it for document save as operations to
        /// enable passing of knowledge generated macros without user interaction, else returns <c>NULL</c>.
        /// </returns>
        public override string GetMacroSaveExtension()
        {
            // handle outlook explicit
            return null;
        }

        /// <summary>
        /// Enables/disables native events.
        /// </summary>
        /// <param name="enableEvents">
        /// Set to <c>TRUE</c> to enable native events, or <c>FALSE</c> to disable events.
        /// </param>
        public override void ToggleEvents(bool enableEvents)
        {
            // The call has no effect beyond this trace whatever value is passed, so callers cannot
            // use it to suppress Outlook item events while they work.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.ToggleEvents, enableEvents.ToString(), null, this))
            {
                // Microsoft Outlook does NOT support disabling of non-VBA native automation events!
                rs.RecordInformation("NOT supported in Microsoft Outlook!");
            }
        }

        /// <summary>
        /// Determines whether specified file is supported by the current application.
        /// </summary>
        /// <param name="fullFileName">
        /// The (direct) full-filename to file that shall be checked for support.
        /// </param>
        /// <returns>
        /// If file is supported returns <c>TRUE</c>, else <c>FALSE</c>.
        /// </returns>
        public override bool IsFileSupported(string fullFileName)
        {
            // An empty string is rejected with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof(fullFileName), "NO full-filename given!");
            }

            bool isFileSupported;
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.IsFileSupported, fullFileName, null, this))
            {
                // The decision is delegated to the base class's CheckIsFileSupported, which also
                // receives the scope. For Outlook, the only registered extension is .MSG.
                isFileSupported = CheckIsFileSupported(fullFileName, rs);
                rs.SetScopeReturnValue(string.Format("Supported in {0} = {1}", ApplicationName, isFileSupported));
            }

            return isFileSupported;
        }


        /// <summary>
        /// Tries to open document with specified full-filename.
        /// </summary>
        /// <param name="fullFileName">
        /// The full-filename of the file to be opened.
        /// </param>
        /// <remarks>
        /// The use-case define method shall not show any error as writing to or opening a document failed...
        /// </remarks>
        public override void OpenDocument(string fullFileName)
        {
            // Validation runs in a fixed order before any Outlook call: missing name, then missing
            // file, then unsupported extension, each with its own exception type. These exceptions
            // are thrown before the recorder scope opens, so the catch block below never swallows
            // them.
            if (string.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof(fullFileName), "NO fullFileName given!");
            }

            if (!System.IO.File.Exists(fullFileName))
            {
                throw new System.IO.FileNotFoundException(string.Format("Die angegebene Datei '{0}' existiert nicht.",
                                                                        fullFileName));
            }

            if (!this.IsFileSupported(fullFileName))
            {
                throw new ArgumentException(
                    string.Format("Der Dateityp '{0}' der angegebenen Datei ",
                                    System.IO.Path.GetExtension(fullFileName)) +
                    string.Format("'{0}' wird in der aktuellen Office-Anwendung '{1}' ", fullFileName,
                                    this.ApplicationName) +
                    "nicht unterstützt.",
                    nameof(fullFileName));
            }

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.OpenDocument, fullFileName, null, this))
            {
                NameSpace nameSpace = null;
                // Both variables are declared before the try so that the finally block can release
                // them. item is dynamic because OpenSharedItem returns an untyped object, so
                // Display and ToString are bound at run time.
                dynamic item = null;

                try
                {
                    // try to open direct (given) full-filename
                    nameSpace = this.OutlookApplication.GetNamespace("MAPI");
                    // OpenSharedItem loads the file as an Outlook item without filing it in a
                    // folder. A null namespace leaves item null, so nothing is displayed.
                    item = nameSpace?.OpenSharedItem(fullFileName);

                    if (item != null)
                    {
                        try
                        {
                            // mark any open as DMS mail
                            this.IsOpeningDmsMail = true;

                            // Display(false) shows the item without blocking, so IsOpeningDmsMail
                            // is true only while this call runs. The finally resets the flag even
                            // if Display throws.
                            item.Display(false);
                        }
                        finally
                        {
                            this.IsOpeningDmsMail = false;
                        }
                    }

                    // The cast to object keeps string.Format statically bound despite the dynamic
                    // item. A null item is traced as <null>, although nothing was opened in that
                    // case.
                    rs.RecordInformation(string.Format("item '{0}' opened!", (object)item?.ToString() ?? "<null>"));
                }
                catch (System.Exception e)
                {
                    // can't view the item...
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        // Only system exceptions leave the method. Any other failure is recorded
                        // without a message, and the call returns normally.
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.OpenDocument, null, e);
                }
                finally
                {
                    // final release
                    Nar(nameSpace);
                    // Nar is called for the namespace and the item on every path, including after
                    // a rethrow.
                    Nar(item);
                }
            }
        }


        /// <summary>
        /// This method archives the current (selected mail) mail item using the archive-non-viewed-document method.
        /// </summary>
        public override void QueryDocument()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.QueryDocument, null, null, this))
            {
                // When CheckQueryPrerequisites returns false, nothing is archived and only a
                // warning is traced.
                if (this.CheckQueryPrerequisites())
                {
                    // The format is passed as MSG without the leading dot, unlike the .MSG
                    // returned by GetDefaultSaveExtension.
                    OiEntryPoint.QueryDocument(this, "MSG");

                    rs.RecordInformation("Outlook - SUCCEEDED!");
                }
                else
                {
                    rs.RecordInformation("WARNING: Outlook - prerequisites NOT met!");
                }
            }
        }
        #endregion

        #region overrides of ApplicationAdapterBase
        /// <summary>
        /// Creates the Outlook document-adapter for given native document.
        /// </summary>
        /// <param name="nativeDocument">
        /// The native Outlook item to be wrapped.
        /// </param>
        /// <returns>
        /// The newly created document-adapter.
        /// </returns>
        protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
        {
            IOfficeDocumentAdapter documentAdapter;
            // Requires OutlookApplication to be set, because its Name is read for the trace
            // without a null check.
            using (DmsRecorder.RecordScope(Reasons.Verbose, OutlookAdaptersModule.CreateSpecificDocumentAdapter, OutlookApplication.Name, null, this))
            {
                // Each call creates a new adapter that points back to this application adapter and
                // holds the native item given. No existing adapter is reused.
                documentAdapter = new OutlookDocumentAdapter
                {
                    ApplicationAdapter = this,
                    NativeDocument = nativeDocument
                };
            }

            return documentAdapter;
        }

        /// <summary>
        /// Gets the document-adapter of the current item of the active inspector, or of the first selected item.
        /// </summary>
        /// <returns>
        /// If an item is determined, method returns valid document-adapter, else <c>NULL</c>.
        /// </returns>
        protected override IOfficeDocumentAdapter GetActiveDocument()
        {
            IOfficeDocumentAdapter documentAdapter = null;
            // The null check comes before the scope because the scope's trace data reads
            // OutlookApplication.Name.
            if (OutlookApplication == null)
            {
                throw new MemberAccessException("NO Outlook-application given!");
            }

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Verbose, OutlookAdaptersModule.GetActiveDocument, OutlookApplication.Name, null, this))
            {
                Inspector activeInspector = null;
                try
                {
                    // An open item window takes precedence over the explorer selection. A mail
                    // opened in its own window is used even when a different mail is selected in
                    // the list.
                    activeInspector = OutlookApplication.ActiveInspector();

                    if (activeInspector != null)
                    {
                        // determine via open window
                        object currentItem = activeInspector.CurrentItem;
                        // Subject is read through dynamic because CurrentItem can be any Outlook
                        // item type.
                        object subject = currentItem != null ? ((dynamic)currentItem).Subject : "<null>";
                        rs.RecordInformation(string.Format("currentItem = '{0}'", subject));

                        if (currentItem != null)
                        {
                            // Only the inspector is released in the finally block. The current
                            // item is not released, so the returned adapter keeps the reference to
                            // it.
                            documentAdapter = CreateDocumentAdapter(currentItem);
                        }
                    }
                    else
                    {
                        rs.RecordInformation("NO active-inspector! -> no 'document-window' open");

                        // determine via selection
                        object selectedItem = GetCurrentItemFromSelection();
                        // GetCurrentItemFromSelection returns only the first selected item. With
                        // several mails selected and no open window, the first mail becomes the
                        // active document.
                        if (selectedItem != null)
                        {
                            documentAdapter = CreateDocumentAdapter(selectedItem);
                        }
                        else
                        {
                            // Null is the normal result when Outlook has neither an open item
                            // window nor a selection. No exception is raised.
                            rs.RecordInformation("ERROR: no document -> NO window AND NO selection");
                        }
                    }
                }
                finally
                {
                    // final cleanup
                    Nar(activeInspector);
                }

                rs.SetScopeReturnValue(documentAdapter != null ? "OK" : "<null>");
            }

            return documentAdapter;
        }

        /// <summary>
        /// Gets additional information for the given use-case.
        /// </summary>
        /// <param name="useCase">
        /// The use-case to be processed.
        /// </param>
        /// <returns>
        /// The additional information, or <c>NULL</c> if there is none.
        /// </returns>
        protected override IReadOnlyDictionary<string, string> GetAdditionalUseCaseInfos(OiUseCase useCase)
        {
            IReadOnlyDictionary<string, string> useCaseInfos = null;
            // Only the add-to-document use-case gets extra data: its request is relabelled as
            // AddMailToDocument under the key RequestedOiUseCase. Every other use-case returns
            // null.
            if (useCase == OiUseCase.AddToDocument)
            {
                useCaseInfos = new Dictionary<string, string>
                    {
                        ["RequestedOiUseCase"] = OiUseCase.AddMailToDocument.ToString()
                    };
            }

            return useCaseInfos;
        }

        /// <summary>
        /// Checks the prerequisites for archiving the current item.
        /// </summary>
        /// <param name="addToDocument">
        /// Set to <c>TRUE</c> for the add-to-document use-case.
        /// </param>
        /// <returns>
        /// If all prerequisites are met returns <c>TRUE</c>, else <c>FALSE</c>.
        /// </returns>
        protected override bool CheckArchivePrerequisites(bool addToDocument)
        {
            bool prerequisitesMet = false;

            // addToDocument appears only in the trace. The check is the same for both use-cases.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.CheckArchivePrerequisites, string.Format("add-to-doc use-case = {0}", addToDocument), null, this))
            {
                try
                {
                    // The null application is raised as an exception inside the try so that it
                    // takes the catch path. Unless DmsExceptionHelper classifies it as a system
                    // exception and rethrows it, the failure is recorded, shown to the user as a
                    // technical error, and reported as false.
                    if (OutlookApplication != null)
                    {
                        prerequisitesMet = true;
                    }
                    else
                    {
                        throw new MemberAccessException("Outlook-application is <null>!");
                    }
                }
                catch (System.Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.CheckArchivePrerequisites, null, e);

                    // The message quotes the exception text and asks the user to save their
                    // changes, close Outlook and retry. prerequisitesMet stays false on this path.
                    this.ShowErrorMessage(
                        string.Format("Es ist ein technischer Fehler aufgetreten.\n\n{0}\n\n", e.Message) +
                        "Bitte speichern Sie Ihre Änderungen temporär, beenden Sie dann die Anwendung " +
                        "Microsoft Outlook und wiederholen Sie den Vorgang.",
                        OiTitle);
                }

                rs.SetScopeReturnValue(prerequisitesMet);
            }

            return prerequisitesMet;
        }
        #endregion

        #region properties

        /// <summary>
        /// Dictionary of file-extensions with file-type identifier for the current application
        /// </summary>
        /// <value>Always returns valid reference.</value>
        protected override IReadOnlyDictionary<string, int> SupportedFileTypes
        {
            get
            {
                // Built on first read and reused afterwards. The single entry maps the uppercase
                // extension .MSG to 1, the same extension GetDefaultSaveExtension returns.
                if (_supportedFileTypes == null)
                {
                    _supportedFileTypes = new Dictionary<string, int>
                        {
                            { ".MSG", 1 }
                        };
                }

                return _supportedFileTypes;
            }
        }

        /// <summary>
        /// Gets or sets value indication whether Outlook is opening a DMS mail (by using command/button).
        /// </summary>
        internal bool IsOpeningDmsMail { get; set; }
        #endregion

        #region private properties
        /// <summary>
        /// Gets or sets the native Outlook application.
        /// </summary>
        /// <value>Refers valid application instance.</value>
        private Outlook.Application OutlookApplication { get; set; }

        /// <summary>
        /// Gets or sets mail-items collection which monitors changes in "SENT" outlook folder.
        /// </summary>
        /// <value>Refers valid mail-collection.</value>
        private Outlook.Items SentMailItems { get; set; }

        /// <summary>
        /// Gets or sets the defined outlook send-mode.
        /// </summary>
        /// <value>Refers the valid outlook-send mode to circumvent the "illegal mode = NONE" default setting.</value>
        private OutlookSendMode SendMode
        {
            get
            {
                // A missing value becomes None on first read, so a mode that was never set behaves
                // like None. ProcessSendModeConfiguration then archives nothing.
                if (!this._sendMode.HasValue)
                {
                    this._sendMode = OutlookSendMode.NotSet;
                }

                return this._sendMode.Value;
            }
            set
            {
                this._sendMode = value;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Determines whether given item represents valid outlook mail-item.
        /// </summary>
        /// <param name="item">
        /// The mail-item to be validated.
        /// </param>
        /// <returns>
        /// If item is a valid mail-item method returns <c>TRUE</c>, else <c>FALSE</c>.
        /// </returns>
        private bool IsItemValid(object item)
        {
            bool isItemValid = false;

            // Throws on null instead of returning false. OnSentMailsItemAdd calls this only after
            // its own null check.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "NO Outlook-item given!");
            }

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.IsItemValid, null, null, this))
            {
                // check mail, but message-class is unknown OR unreliable for "OUT-read" monitoring because
                // the message is already "READ"
                MailItem mail = item as MailItem;
                // Items that are not mail items, such as reports or meeting items, fail the
                // as-cast and are reported invalid without throwing.
                if (mail != null)
                {
                    string messageClass = mail.MessageClass;
                    rs.RecordInformation(string.Format("messageClass = '{0}'", messageClass));

                    // Only the prefix is compared. For example, IPM.Note and IPM.Note.SMIME both
                    // count as valid, while IPM.Schedule.Meeting.Request does not. An empty
                    // message class yields false.
                    if (!string.IsNullOrEmpty(messageClass))
                    {
                        // check only message-class prefix
                        isItemValid = messageClass.StartsWith("IPM.Note");
                    }
                    else
                    {
                        rs.RecordInformation("messageClass is <null>!");
                    }
                }
                else
                {
                    rs.RecordInformation("given 'item' is NOT a mail-item!");
                }

                rs.SetScopeReturnValue(isItemValid);
            }

            return isItemValid;
        }

        /// <summary>
        /// Checks given Outlook item whether it is a valid DMS mail, and if so the item gets archived.
        /// </summary>
        /// <param name="item">
        /// The Outlook mail-item to be checked.
        /// </param>
        private void CheckForDmsOutlookItem(object item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "NO Outlook-item given!");
            }

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.CheckForDmsOutlookItem, null, null, this))
            {
                try
                {
                    // The item is saved before it is wrapped and handed to DocumentBeforeClose
                    // with true. Because that call takes care of disposing the adapter, no local
                    // cleanup follows.
                    if (OutlookHelper.IsDmsOutlookItem(item))
                    {
                        ((dynamic)item).Save();
                        rs.RecordInformation("Save DONE!");

                        // handle newly added document
                        IOfficeDocumentAdapter documentAdapter = CreateDocumentAdapter(item);

                        // HINT: this MUST be uses to ensure the document-adapter get's disposed after use!
                        OiEntryPoint.DocumentBeforeClose(documentAdapter, true);

                        rs.RecordInformation("business finished...");
                    }
                    else
                    {
                        rs.RecordInformation("Outlook-item is NO DMS-item!");
                    }
                }
                catch (System.Exception e)
                {
                    // Non-system failures are recorded and swallowed, so OnSentMailsItemAdd still
                    // continues with the validity and send-mode steps when this step fails.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.CheckForDmsOutlookItem, null, e);
                }
            }
        }

        /// <summary>
        /// Processes given send-mode configuration.
        /// </summary>
        /// <param name="item">
        /// The Outlook mail-item to be processed.
        /// </param>
        /// <param name="sendMode">
        /// The outlook-send mode identifier.
        /// </param>
        private void ProcessSendModeConfiguration(object item, OutlookSendMode sendMode)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "NO Outlook-item given!");
            }

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.ProcessSendModeConfiguration, sendMode.ToString(), null, this))
            {
                // archive items only in BOTH or SEND mode
                if ((sendMode == OutlookSendMode.SendAndCreateVersion) || (sendMode == OutlookSendMode.CreateVersionOnly))
                {
                    // CreateSpecificDocumentAdapter is called directly here, and its adapter goes
                    // straight to ArchiveNewDocument. In the Read and None modes, only the skip is
                    // traced.
                    IOfficeDocumentAdapter documentAdapter = CreateSpecificDocumentAdapter(item);
                    OiEntryPoint.ArchiveNewDocument(documentAdapter);

                    rs.RecordInformation("archiving DONE!");
                }
                else // ignore READ or NONE mode
                {
                    rs.RecordInformation(string.Format("NO archiving due to send-mode '{0}'", (object)sendMode));
                }
            }
        }

        /// <summary>
        /// This method checks all prerequisites for archiving the currently selected emails, and returns them
        /// if ok.
        /// </summary>
        /// <returns>
        /// If any item is selected, the method returns a valid list of document-adapters representing
        /// the collection of selected mails, else <c>NULL</c>.
        /// </returns>
        /// <remarks>
        /// HINT: Mails which are already archived by the TORDEREL Email-Archivierung (EMA) are ignored!
        /// </remarks>
        private IReadOnlyList<IOfficeDocumentAdapter> CheckArchiveSelectedPrerequisites()
        {
            IList<IOfficeDocumentAdapter> selectedItems = null;

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.CheckArchiveSelectedPrerequisites, null, null, this))
            {
                Explorer archiveMailExplorer = null;
                Outlook.Selection mailSelection = null;
                try
                {
                    // get the local Outlook explorer
                    int emaMailItems = 0;
                    // Every Outlook access here is null-conditional. A missing application or
                    // explorer ends as an empty selection, which leads to the no-selection notice
                    // instead of an exception.
                    archiveMailExplorer = OutlookApplication?.ActiveExplorer();

                    // get the selected mail items
                    mailSelection = archiveMailExplorer?.Selection;

                    // An empty selection never reaches ParseSelection, so selectedItems stays null
                    // and emaMailItems stays 0.
                    if ((mailSelection != null) && (mailSelection.Count > 0))
                    {
                        // condense selection regarding EMA items
                        selectedItems = ParseSelection(mailSelection, out emaMailItems);
                    }
                    else
                    {
                        rs.RecordInformation("NO Outlook-items selected!");
                    }

                    // The EMA notice is shown before the list is returned, so it appears even when
                    // the remaining mails are then archived.
                    DisplayEmaMessage(emaMailItems);

                    // The no-selection notice is suppressed whenever an EMA mail was found. With
                    // three EMA mails selected, the user sees only the EMA notice with count 3 and
                    // gets null. With two EMA mails and one ordinary mail, the notice shows 2 and
                    // one adapter is returned.
                    if (emaMailItems == 0)
                    {
                        DisplayNoSelectionMessage(selectedItems);
                    }
                }
                catch (System.Exception e)
                {
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Trace, OutlookAdaptersModule.CheckArchiveSelectedPrerequisites, null,
                        e);

                    // On a non-system failure, the user sees the exception's type name and
                    // message. selectedItems keeps the value it had before the failure and is
                    // still returned: null if ParseSelection threw, or the built list if a later
                    // notice threw.
                    this.ShowErrorMessage(
                        "Beim Ermitteln der Voraussetzungen für die Archivierung mehrerer Outlook-Elemente " +
                        string.Format("ist ein Fehler aufgetreten.\n\nException: {0}\n", e.GetType().Name) +
                        string.Format("{0}", e.Message),
                        OiTitle);
                }
                finally
                {
                    // final cleanup
                    Nar(mailSelection);
                    Nar(archiveMailExplorer);
                }

                rs.SetScopeReturnValue(
                    string.Format("items to archive = {0}",
                        selectedItems != null ? string.Format("OK ({0})", selectedItems.Count) : "<null>"));
            }

            // The List built by ParseSelection also implements IReadOnlyList, so this cast passes
            // it through unchanged. CleanUpDocumentAdaptersList later clears it through IList.
            return selectedItems as IReadOnlyList<IOfficeDocumentAdapter>;
        }

        /// <summary>
        /// Displays a message indicating NO mail(s) selected...
        /// </summary>
        /// <param name="selectedItems">
        /// The list of currently selected items.
        /// </param>
        private void DisplayNoSelectionMessage(IList<IOfficeDocumentAdapter> selectedItems)
        {
            // Null and an empty list are treated alike. Any non-empty list shows nothing.
            if ((selectedItems == null) || (selectedItems.Count == 0))
            {
                // no mail selected message...
                ShowInformationMessage("Es sind keine Outlook-Elemente zur Archivierung ausgewählt.", OiTitle);
            }
        }

        /// <summary>
        /// Displays the EMA mail-archive message in case there are EMA mails.
        /// </summary>
        /// <param name="emaItemCount">
        /// The count of EMA mail-items of the selection.
        /// </param>
        private void DisplayEmaMessage(int emaItemCount)
        {
            // A count of zero shows nothing. A count of one uses the singular wording, and any
            // larger count names the number in the plural wording.
            if (emaItemCount > 0)
            {
                if (emaItemCount == 1)
                {
                    this.ShowInformationMessage("Dieses Mail wurde bereits durch die TORDEREL E-Mail-Archivierung " +
                                           "in PELDEREL archiviert.\nEine erneute Ablage über die PELDEREL " +
                                           "Office-Integration ist technisch nur möglich, wenn die Mail geöffnet ist.",
                                            OiTitle);
                }
                else
                {
                    this.ShowInformationMessage(
                        string.Format("Einige Mails ({0}) der aktuellen Auswahl wurden bereits durch die ", emaItemCount) +
                        "TORDEREL E-Mail-Archivierung in PELDEREL archiviert.\nEine erneute Ablage über die PELDEREL " +
                        "Office-Integration ist technisch nur möglich, wenn die jeweilige Mail geöffnet ist.",
                        OiTitle);
                }
            }
        }

        /// <summary>
        /// Parses selected outlook items and build the collection of document-adapters to handle.
        /// </summary>
        /// <param name="selection">
        /// The collection of mail items currently selected.
        /// </param>
        /// <param name="emaItems">
        /// The number of mail-items already archived by the "TORDEREL Email-Archivierung" will be returned.
        /// </param>
        /// <returns>
        /// Returns the list of document-adapters to be processed.
        /// </returns>
        private IList<IOfficeDocumentAdapter> ParseSelection(Outlook.Selection selection, out int emaItems)
        {
            IList<IOfficeDocumentAdapter> selectedItems = null;
            // The null check runs before emaItems is assigned, so on this path the caller's out
            // variable is not written.
            if (selection == null)
            {
                throw new ArgumentNullException(nameof(selection), "NO selection given!");
            }

            emaItems = 0;
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.ParseSelection, string.Format("selection-count = {0}", selection.Count), null, this))
            {
                // Outlook collections are 1-based, so the loop runs from 1 to Count inclusive.
                if (selection.Count > 0)
                {
                    // add given mails to archive...
                    for (int idx = 1; idx <= selection.Count; idx++)
                    {
                        // BEWARE of EMA mails!
                        MailItem selectedItem = selection[idx] as MailItem;
                        // Items that are not mail items are tried as ReportItem. Those items skip
                        // the EMA check because IsEmaMail accepts only a MailItem.
                        ReportItem selectedAppointment = null;
                        if (selectedItem == null)
                        {
                            selectedAppointment = selection[idx] as ReportItem;
                        }

                        if (selectedItem != null)
                        {
                            if (this.IsEmaMail(selectedItem))
                            {
                                rs.RecordInformation(string.Format("IS EMA-mail = {0}", selectedItem.Subject));
                                // An EMA mail is released at once because no adapter will hold it.
                                // Ordinary mails keep their reference inside their adapter until
                                // CleanUpDocumentAdaptersList releases NativeDocument.
                                Nar(selectedItem);
                                ++emaItems;
                            }
                            else
                            {
                                // The list is created on the first accepted item, so a selection
                                // that yields no adapter returns null rather than an empty list.
                                // For example, two EMA mails and one appointment return null with
                                // emaItems set to 2.
                                IOfficeDocumentAdapter documentAdapter = this.CreateDocumentAdapter(selectedItem);
                                (selectedItems ??
                                    (selectedItems = new List<IOfficeDocumentAdapter>())).Add(documentAdapter);
                            }
                        }
                        else if (selectedAppointment != null)
                        {
                            IOfficeDocumentAdapter documentAdapter = this.CreateDocumentAdapter(selectedAppointment);
                            (selectedItems ?? (selectedItems = new List<IOfficeDocumentAdapter>())).Add(documentAdapter);
                        }
                        else
                        {
                            // Items that are neither mail items nor report items are only traced
                            // and get no adapter.
                            rs.RecordInformation(
                                string.Format("selected-item at pos {0} is NOT a mail-item", (object)idx));
                        }
                    }
                }
                else
                {
                    rs.RecordInformation("selection does NOT contain items!");
                }

                rs.SetScopeReturnValue(selectedItems != null ? string.Format("OK ({0})", selectedItems.Count) : "<null>");
            }

            return selectedItems as IList<IOfficeDocumentAdapter>;
        }

        /// <summary>
        /// Determines if given mail to be EMA mail, i.e. archived by the TORDEREL Email-Archivierung!
        /// </summary>
        /// <param name="selectedMail">
        /// The outlook mail-item to inspect.
        /// </param>
        /// <returns>
        /// If given mail indicates "DOCID" property, result is <c>TRUE</c> and mail can't be archived again.
        /// </returns>
        private bool IsEmaMail(MailItem selectedMail)
        {
            if (selectedMail == null)
            {
                throw new ArgumentNullException(nameof(selectedMail), "NO selected mail given!");
            }

            bool isEmaMail;
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.IsEmaMail, selectedMail.Subject, null, this))
            {
                UserProperties userProps = null;
                UserProperty userProp = null;

                try
                {
                    // just check existence of special DocID property
                    userProps = selectedMail.UserProperties;
                    // Type.Missing fills the optional second argument of Find. When the property
                    // is absent, userProp is null and the check below yields false.
                    userProp = userProps?.Find("DOCID", Type.Missing);
                    // Both an absent DOCID and a DOCID holding an empty string give false. Any
                    // non-empty value marks the mail as EMA, whatever its content.
                    isEmaMail = userProp?.Value != null && !string.IsNullOrEmpty((string)userProp.Value);
                }
                finally
                {
                    // final cleanup
                    Nar(userProp);
                    Nar(userProps);
                }

                rs.SetScopeReturnValue(string.Format("EMA-Mail = {0}", isEmaMail));
            }

            return isEmaMail;
        }

        /// <summary>
        /// Cleans up document-adapters list.
        /// </summary>
        /// <param name="selectedItems">
        /// The list of currently selected items. If <c>NULL</c> nothing happens.
        /// </param>
        private void CleanUpDocumentAdaptersList(IReadOnlyList<IOfficeDocumentAdapter> selectedItems)
        {
            // free previously created/used document-adapters
            if ((selectedItems != null) && (selectedItems.Count > 0))
            {
                // Each native item is released before its adapter is disposed. Afterwards the list
                // is emptied when it is a mutable IList, as ParseSelection's List is, so the
                // caller's reference then has Count 0.
                foreach (var documentAdapter in selectedItems)
                {
                    // final cleanup any inspector
                    Nar(documentAdapter.NativeDocument);
                    documentAdapter.Dispose();
                }

                (selectedItems as IList<IOfficeDocumentAdapter>)?.Clear();
            }
        }


        /// <summary>
        /// Gets the first item of the current active selection.
        /// </summary>
        /// <returns>
        /// If a mail-item is determined, method returns valid object, else <c>NULL</c>.
        /// </returns>
        public object GetCurrentItemFromSelection()
        {
            object selectedItem = null;
            // With no application, this throws. An empty selection only yields null with a
            // warning.
            if (OutlookApplication == null)
            {
                throw new MemberAccessException("NO Outlook-application given!");
            }

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace,
                OutlookAdaptersModule.GetCurrentItemFromSelection,
                instance: this))
            {
                // determine via selection
                Explorer selectionExplorer = null;
                Outlook.Selection mailSelection = null;
                try
                {
                    selectionExplorer = this.OutlookApplication.ActiveExplorer();
                    mailSelection = selectionExplorer?.Selection;

                    // Index 1 is the first selected item in Outlook's 1-based collection. Any
                    // further selected items are ignored.
                    if (mailSelection != null && mailSelection.Count > 0)
                    {
                        // ensure to get a SINGLE object, otherwise we can't properly handle the
                        // document adapter
                        selectedItem = mailSelection[1];
                    }
                    else
                    {
                        rs.RecordInformation("WARNING: NO selection (or count = 0)");
                    }
                }
                finally
                {
                    // final cleanup
                    Nar(mailSelection);
                    // The explorer and the selection are released here, but the returned item is
                    // not. The caller receives a live reference, which GetActiveDocument wraps in
                    // a document-adapter.
                    Nar(selectionExplorer);
                }

                rs.SetScopeReturnValue(selectedItem != null ? "OK" : "<null>");
            }

            return selectedItem;
        }

        /// <summary>
        /// Handles message event(s) to trace or process.
        /// </summary>
        private void OnSentMailsItemAdd(object item)
        {
            // Order matters. The DMS check runs first and may save the item and hand it over. The
            // same item is then validated as an IPM.Note mail and archived according to SendMode.
            // Because CheckForDmsOutlookItem swallows non-system errors, the second step runs even
            // when the first one fails.
            using (var rs = DmsRecorder.RecordScope(Reasons.Trace, OutlookAdaptersModule.OnSentMailsItemAdd, instance: this))
            {
                // E-Mails are deliveried as message items (IPM.Note)...
                if (item != null)
                {
                    // check that current item is a (valid) DMS-mail-item
                    this.CheckForDmsOutlookItem(item);

                    // IsItemValid throws on null, which the enclosing null check rules out. An
                    // item that is not a mail item or has another message class is never passed to
                    // ProcessSendModeConfiguration.
                    if (this.IsItemValid(item))
                    {
                        // process outlook send-mode configuration
                        this.ProcessSendModeConfiguration(item, this.SendMode);
                    }
                    else
                    {
                        rs.RecordInformation("WARNING: item is NOT valid!");
                    }
                }
                else
                {
                    rs.RecordInformation("WARNING: item is <null>!");
                }
            }
        }
        #endregion
    }
}
