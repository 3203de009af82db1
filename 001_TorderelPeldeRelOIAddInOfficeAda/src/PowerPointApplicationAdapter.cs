/*
 * Adapts a running PowerPoint instance to the document-management office-integration contract by
 * implementing the base adapter's PowerPoint-specific hooks. OpenDocument validates a path, then
 * either launches a separate powerpnt.exe for template extensions or opens the file in the
 * attached instance. The prerequisite checks count open presentations and tell the user when there
 * is none. The three presentation event handlers wrap the native presentation in a
 * PowerPointDocumentAdapter and forward it to OiEntryPoint. NativeApplication must be set before
 * most members are used, because they read the application, its Path, Presentations or
 * ActivePresentation; Dispose clears it together with the entry point.
 */
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using DOfC_AR = Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using OCO = Microsoft.Office.Core;
using PPT = Microsoft.Office.Interop.PowerPoint;
using Sys = System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Registered as the IOfficeApplicationAdapter implementation with the argument "Microsoft
    /// PowerPoint", the same text GetActiveDocument uses for its log entry.
    /// </summary>
    [DmsService(typeof(DOfC_AR.IOfficeApplicationAdapter), Argument = "Microsoft PowerPoint")]
    public sealed class PowerPointApplicationAdapter : ApplicationAdapterBase
    {
        #region --Fields

        /// <summary>
        /// Filled lazily by SupportedFileTypes on first read and then reused for the adapter's
        /// lifetime.
        /// </summary>
        private IReadOnlyDictionary<string, int> _supportedFileTypes;
        #endregion --Fields

        #region --Properties

        private PPT.Application PowerPointApplication { get; set; }
        /// <summary>
        /// The setter uses an as-cast, so assigning any object that is not a PowerPoint application
        /// leaves PowerPointApplication null instead of throwing; the getter returns that same
        /// field.
        /// </summary>
        public override object NativeApplication
        {
            get { return this.PowerPointApplication; }
            set { this.PowerPointApplication = (value as PPT.Application); }
        }
        public override string ApplicationName
        {
            get
            {
                // Null while no application is attached; string.Format then renders it as an empty
                // string in the log and message texts that embed it.
                return this.PowerPointApplication?.Name;
            }
        }
        public override DOfC_AR.OiApplication Application
        {
            get
            {
                // Fixed value that does not depend on whether an application is attached.
                return DOfC_AR.OiApplication.PowerPoint;
            }
        }
        #endregion --Properties

        #region --Methods

        public override void SubscribeOfficeIntegrationEvents()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.SubscribeOfficeIntegrationEvents, "PowerPoint-AppEvents", null, this))
            {
                if (this.PowerPointApplication != null)
                {
                    this.PowerPointApplication.PresentationOpen += PPTApp_PresentationOpen;
                    this.PowerPointApplication.PresentationClose += PPTApp_PresentationClose;
                    this.PowerPointApplication.PresentationBeforeSave += PPTApp_PresentationBeforeSave;
                    scope.RecordInformation("Events for PowerPoint SUBSCRIBED");
                }
                else
                {
                    DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.SubscribeOfficeIntegrationEvents, null, "ERROR: PowerPointApplication == null!");
                }
            }
        }

        public override void UnsubscribeOfficeIntegrationEvents()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.UnsubscribeOfficeIntegrationEvents, "PowerPoint-AppEvents", null, this))
            {
                if (this.PowerPointApplication != null)
                {
                    this.PowerPointApplication.PresentationOpen -= PPTApp_PresentationOpen;
                    this.PowerPointApplication.PresentationClose -= PPTApp_PresentationClose;
                    this.PowerPointApplication.PresentationBeforeSave -= PPTApp_PresentationBeforeSave;
                    OiEntryPoint.Disconnect();
                    scope.RecordInformation("Events for PowerPoint UNSUBSCRIBED");
                }
                else
                {
                    DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.UnsubscribeOfficeIntegrationEvents, null, "native PowerPoint-application is <null>!");
                }
            }
        }
        public override string GetDefaultSaveExtension()
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointGetDefaultSaveExtension, sourceObject: this))
            {
                // The value is fixed and upper-case with a leading dot, the same form as the keys
                // in SupportedFileTypes; the scope records it before it is returned.
                var defaultExt = ".PPTX";
                recorderScope.RecordInformation(defaultExt);

                return defaultExt;
            }
        }
        public override string GetMacroSaveExtension()
        {
            // Fixed like the default extension, but returned without a recorder scope.
            return ".PPTM";
        }

        public override void ToggleEvents(bool enableEvents)
        {
            // The requested flag is only recorded in the scope; no event subscription is changed.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointToggleEvents, enableEvents.ToString(), sourceObject: this))
            {
                // It will NOT be supported, for now at least
                recorderScope.RecordInformation(string.Format("NOT supported in {0}!", this.ApplicationName));
            }
        }
        public override bool IsFileSupported(string fullFileName)
        {
            // Null and empty paths are rejected alike, both with ArgumentNullException, before any
            // recording starts.
            if (string.IsNullOrEmpty(fullFileName)) { throw new Sys.ArgumentNullException("fullFileName", "NO full-filename given!"); }

            var ret = false;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointIsFileSupported, fullFileName, sourceObject: this))
            {
                // The actual lookup is done by CheckIsFileSupported with this scope. The result is
                // then written as the scope's return value, e.g. "Supported in Microsoft
                // PowerPoint = True" when the application reports that name.
                ret = CheckIsFileSupported(fullFileName, recorderScope);

                recorderScope.SetScopeReturnValue(string.Format("Supported in {0} = {1}", this.ApplicationName, ret));
            }
            return ret;
        }

        public override void OpenDocument(string fullFileName)
        {
            // The checks run in order: empty path, then missing file, then extension support. A
            // missing file is therefore reported as FileNotFoundException even if its type would
            // also be unsupported.
            if (string.IsNullOrEmpty(fullFileName)) { throw new Sys.ArgumentNullException("fullFileName", "NO fullFileName given!"); }
            if (!Sys.IO.File.Exists(fullFileName)) { throw new Sys.IO.FileNotFoundException(string.Format("Die angegebene Datei '{0}' existiert nicht.", fullFileName)); }
            if (!this.IsFileSupported(fullFileName)) { throw new Sys.ArgumentException(string.Format("Der Dateityp '{0}' der angegebenen Datei ", Path.GetExtension(fullFileName)) + string.Format("'{0}' wird in der aktuellen Office-Anwendung '{1}' ", fullFileName, this.ApplicationName) + "nicht unterstützt.", "fullFileName"); }


            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointOpenDocument, fullFileName, sourceObject: this))
            {
                // The Presentations collection is fetched before the try so the finally block can
                // always hand it to Nar, also on the template path where it is never used.
                var openedDoc = this.PowerPointApplication.Presentations;
                PPT.Presentation pptFile = null;

                try
                {
                    var fileExtension = Path.GetExtension(fullFileName);
                    recorderScope.RecordInformation(fileExtension);
                    // The decision rests on the extension alone; for "C:\Decks\plan.potx" the
                    // extension ".potx" is logged and passed here.
                    if (this.IsTemplate(fileExtension))
                    {
                        // this is a template file...open in a NEW instance of the app
                        recorderScope.RecordInformation(string.Format("extension '{0}' IS template!", fileExtension));
                        // Starts a separate powerpnt.exe from the attached application's install
                        // folder with /n and the quoted path, e.g. arguments /n
                        // "C:\Decks\plan.potx". The method returns without waiting for or tracking
                        // that process, and nothing is opened in this instance.
                        Process.Start(
                            string.Format("{0}", Path.Combine(this.PowerPointApplication.Path, "powerpnt.exe")),
                            string.Format("/n \"{0}\"", fullFileName)
                        );

                        recorderScope.RecordInformation("PowerPoint process started...");
                    }
                    else
                    {
                        recorderScope.RecordInformation(string.Format("extension '{0}' NOT a template!", fileExtension));
                        // Open is called with ReadOnly false, Untitled false and WithWindow true,
                        // so the file opens editable under its own name in a visible window of the
                        // attached instance.
                        pptFile = openedDoc.Open(fullFileName,
                         OCO.MsoTriState.msoFalse,
                         OCO.MsoTriState.msoFalse,
                         OCO.MsoTriState.msoTrue);
                    }
                }
                finally
                {
                    // pptFile is still null on the template path or when Open throws, hence the
                    // guard; the collection is handed to Nar in every case.
                    if (pptFile != null) { Nar(pptFile); }
                    Nar(openedDoc);
                }
            }
        }
        #endregion --Methods

        protected override IReadOnlyDictionary<string, int> SupportedFileTypes
        {
            get
            {
                if (this._supportedFileTypes == null)
                {
                    // Six extensions map to 1 (.PPT, .PPTX, .PPTM) or 2 (.POT, .POTX, .POTM). The
                    // keys use the default case-sensitive comparer, so they match only in this
                    // upper-case form.
                    this._supportedFileTypes = new Dictionary<string, int>() { { ".PPT", 1 }, { ".PPTX", 1 }, { ".PPTM", 1 }, { ".POT", 2 }, { ".POTX", 2 }, { ".POTM", 2 } };
                }
                return this._supportedFileTypes;
            }
        }
        
        protected override DOfC_AR.IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
        {
            DOfC_AR.IOfficeDocumentAdapter retVal;

            // Reads PowerPointApplication.Name for the log entry, so the application must be
            // attached when this runs.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeApplication, AdaptersModule.CreateSpecificDocumentAdapter, this.PowerPointApplication.Name, sourceObject: this))
            {
                // The native object is stored as given, without a type check, and the adapter
                // keeps a back-reference to this application adapter.
                retVal = new PowerPointDocumentAdapter()
                {
                    ApplicationAdapter = this,
                    NativeDocument = nativeDocument
                };
            }
            return retVal;
        }

        protected override DOfC_AR.IOfficeDocumentAdapter GetActiveDocument()
        {
            DOfC_AR.IOfficeDocumentAdapter doc = null;
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeApplication, AdaptersModule.GetActiveDocument, "Microsoft PowerPoint", sourceObject: this))
            {
                // The native presentation is wrapped through CreateDocumentAdapter only when
                // non-null; otherwise the method returns null and records "<null>" as the scope
                // result.
                var activePpm = this.PowerPointApplication.ActivePresentation;

                if (activePpm != null)
                {
                    doc = this.CreateDocumentAdapter(activePpm);
                    recorderScope.RecordInformation("presentation ok | doc-adapter created!");
                }
                else
                {
                    recorderScope.RecordInformation("ERROR: no active presentation (<null>");
                }

                recorderScope.SetScopeReturnValue(doc != null ? "OK" : "<null>");
            }

            return doc;
        }


        protected override bool CheckArchivePrerequisites(bool addToDocument)
        {
            bool retVal = false;
            PPT.Presentations pptDocs = null;

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointCheckArchivePrerequisites, sourceObject: this))
            {
                try
                {
                    // The assignment inside the condition runs only when the application is set,
                    // because || short-circuits; on success pptDocs holds the collection that the
                    // finally block hands to Nar.
                    if (this.PowerPointApplication == null || (pptDocs = this.PowerPointApplication.Presentations) == null) { throw new Sys.MemberAccessException("PowerPoint-application is <null> or presentations is <null>!"); }

                    // Any open presentation counts, so with two open the result is true. With
                    // zero, the user gets an information box and the method returns false.
                    retVal = pptDocs.Count > 0;
                    if (!retVal)
                    {
                        // No document open at all
                        recorderScope.RecordInformation(string.Format("WARNING: doc-count {0}", pptDocs.Count));
                        this.ShowInformationMessage("Es ist kein Dokument zur Ablage vorhanden!", OiTitle);
                    }
                }
                catch (Sys.Exception ex) when (!ex.IsSystemException())
                {
                    // Only exceptions for which IsSystemException returns false land here. They
                    // are recorded, shown as a technical-error box asking the user to save and
                    // restart PowerPoint, and swallowed, leaving retVal false; all others
                    // propagate after the finally block.
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, AdaptersModule.PowerPointCheckArchivePrerequisites, null, ex);

                    this.ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre Änderungen temporär, beenden Sie dann die Anwendung Microsoft PowerPoint und wiederholen Sie den Vorgang.", OiTitle);
                }
                finally
                {
                    // Runs after success, after a handled error and before an unhandled one
                    // propagates, so once the collection has been obtained it is always handed to
                    // Nar.
                    if (pptDocs != null) { Nar(pptDocs); }
                }
                recorderScope.SetScopeReturnValue(retVal);
            }

            return retVal;
        }

        protected override bool CheckInsertPrerequisites()
        {
            bool retVal = false;
            PPT.Presentations pptDoc = null;

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointCheckInsertPrerequisites, sourceObject: this))
            {
                try
                {
                    if (this.PowerPointApplication == null || (pptDoc = this.PowerPointApplication.Presentations) == null) { throw new Sys.MemberAccessException("PowerPoint-application is <null> or presentations is <null>!"); }

                    // Same rule as for archiving: at least one open presentation is required, and
                    // zero yields the same information message and false.
                    retVal = pptDoc.Count > 0;
                    if (!retVal)
                    {
                        // No document open at all
                        recorderScope.RecordInformation(string.Format("WARNING: doc-count {0}", pptDoc.Count));
                        this.ShowInformationMessage("Es ist kein Dokument zur Ablage vorhanden!", OiTitle);
                    }
                }
                catch (Sys.Exception ex) when (!ex.IsSystemException())
                {
                    // Handled the same way as in CheckArchivePrerequisites: the error is recorded,
                    // the technical-error box is shown and the method returns false.
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, AdaptersModule.PowerPointCheckInsertPrerequisites, null, ex);

                    this.ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre Änderungen temporär, beenden Sie dann die Anwendung Microsoft PowerPoint und wiederholen Sie den Vorgang.", OiTitle);
                }
                finally
                {
                    if (pptDoc != null) { Nar(pptDoc); }
                }
                recorderScope.SetScopeReturnValue(retVal);
            }
            return retVal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The entry point is disposed and cleared only on an explicit dispose. The native
                // application references are cleared on both paths before the base class runs its
                // own cleanup.
                this.OiEntryPoint.Dispose();
                this.OiEntryPoint = null;
            }

            this.NativeApplication = null;
            this.PowerPointApplication = null;

            base.Dispose(disposing);
        }

        private void PPTApp_PresentationOpen(PPT.Presentation presentation)
        {
            // A null presentation throws before the scope opens and outside the try, so this
            // exception is not caught by the handler below.
            if (presentation == null) { throw new Sys.ArgumentNullException("presentation", "presentation is <null> (MUST in event!)"); }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationOpen, "presentation {0}", sourceObject: this, fmtParams: presentation.FullName))
            {
                DOfC_AR.IOfficeDocumentAdapter doc = null;

                try
                {
                    // Each event gets a fresh adapter that lives only for this call; the finally
                    // block disposes it and hands the presentation to Nar.
                    doc = this.CreateDocumentAdapter(presentation);

                    this.OiEntryPoint.DocumentOpen(doc);
                    recorderScope.RecordInformation("DocumentOpen finished");
                }
                catch (Sys.Exception ex) when (!ex.IsSystemException())
                {
                    // Non-system failures are recorded twice, once as an error and once as info
                    // text with the message, and then swallowed so they do not escape the event
                    // handler.
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationOpen, null, ex);
                    DmsRecorder.Record(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationOpen, string.Format("DocumentOpen - Exception: {0}", ex.Message));
                }
                finally
                {
                    if (doc != null) { doc.Dispose(); }
                    Nar(presentation);
                }
            }
        }

        private void PPTApp_PresentationClose(PPT.Presentation presentation)
        {
            if (presentation == null) { throw new Sys.ArgumentNullException("presentation", "NO presentation given (<null>)!"); }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationBeforeClose, "presentation: {0}", sourceObject: this, fmtParams: presentation.FullName))
            {
                DOfC_AR.IOfficeDocumentAdapter doc = null;

                try
                {
                    recorderScope.RecordInformation("passing request to business-layer...");
                    doc = this.CreateDocumentAdapter(presentation);

                    // forceCancelPrerequisitesCheck is passed as false. The business result is
                    // only recorded as the scope return value and has no effect on PowerPoint's
                    // close.
                    var bizRetVal = this.OiEntryPoint.DocumentBeforeClose(doc, forceCancelPrerequisitesCheck: false);
                    recorderScope.RecordInformation("business finished...");
                    recorderScope.SetScopeReturnValue(bizRetVal);
                }
                catch (Sys.Exception ex) when (!ex.IsSystemException())
                {
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationBeforeClose, null, ex);
                    DmsRecorder.Record(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationBeforeClose, string.Format("DocumentBeforeClose - Exception: {0}", ex.Message));
                }
                finally
                {
                    if (doc != null) { doc.Dispose(); }
                    Nar(presentation);
                }
            }
        }

        private void PPTApp_PresentationBeforeSave(PPT.Presentation presentation, ref bool cancel)
        {
            if (presentation == null) { throw new Sys.ArgumentNullException("presentation", "presentation is <null> (MUST in event!)"); }

            using (var recorderScope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationBeforeSave, "presentation: {0}", sourceObject: this, fmtParams: presentation.FullName))
            {
                DOfC_AR.IOfficeDocumentAdapter doc = null;

                try
                {
                    doc = this.CreateDocumentAdapter(presentation);

                    // cancel is passed by reference, so a value set by the business layer flows
                    // back to the caller of this handler. NativeSaveAsGuardian.IsInNativeSaveAs is
                    // read at this moment, and the third argument is always false.
                    this.OiEntryPoint.DocumentBeforeSave(doc, NativeSaveAsGuardian.IsInNativeSaveAs, false, ref cancel);
                    // Logs the fixed false and the current cancel value, e.g. "business finished
                    // False | True" when the business layer set cancel.
                    recorderScope.RecordInformation(string.Format("business finished {0} | {1}", false, cancel));
                }
                catch (Sys.Exception ex) when (!ex.IsSystemException())
                {
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationBeforeSave, null, ex);
                    // On a handled exception, cancel keeps whatever value it held when the call
                    // threw.
                    DmsRecorder.Record(Reasons.OfficeIntegration, AdaptersModule.PowerPointPresentationBeforeSave, string.Format("DocumentBeforeSave - Exception: {0}", ex.Message));
                }
                finally
                {
                    if (doc != null) { doc.Dispose(); }
                    Nar(presentation);
                }
            }
        }
    }
}
