/*
 * Adds a filing button to the mass-letter admin dialog and runs the filing when it is clicked.
 * ExtendAdminDialogue hands the dialog a caption and OnSaveMassLetterClicked as the handler. The
 * handler reads the mass letter from the button's Tag and opens a wait dialog that a timer
 * animates. It then checks that each document carries client index data, closes the open documents
 * with their changes saved and passes the mass letter to a DdmaConnector. Status texts reach the
 * wait dialog through UpdateInvoke, and the outcome is written back to the mass letter's
 * WorkflowCancel metadata. Initialize sets a static flag, shared by all instances, that blanks the
 * caption; the remaining interface members forward calls or do nothing.
 */
namespace Torderel.PeldeRel.AppComponents.Office.Extension
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Threading;
    using TORDEREL.Framework.Interop.Office.Goal.Business;
    using TORDEREL.Framework.Interop.Office.Goal.Common;
    using TORDEREL.Framework.Interop.Office.Goal.ComponentInterface;
    using TORDEREL.Framework.Interop.Office.Goal.Extension;
    using Framework.Interop.Office.Goal.Infrastructure.ErrorHandling;
    using Interfaces.WaitDialog;
    using Shared.Interfaces;
    using Shared.Interfaces.Recorder.Implementation;
    using Timer = System.Threading.Timer;

    /// <summary>
    ///     The extension context mass letter UI.
    /// </summary>
    [ExtensionPoint(ExtensionContext.MassLetterAdminUserInterface)]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public sealed class ExtensionContextMassLetterUI : IExtensionContextMassletterUI4
    {
        #region Fields

        /// <summary>
        ///     The _is kan context.
        /// </summary>
        private static bool _isKanContext;

        /// <summary>
        ///     The _ddma connector.
        /// </summary>
        private DdmaConnector _ddmaConnector;

        /// <summary>
        /// Mass letter taken from the clicked button's Tag, kept in a field so the catch block can
        /// still mark it as cancelled.
        /// </summary>
        private IMassLetter5 massLetter;

        /// <summary>
        ///     The _waiting dialog.
        /// </summary>
        private IWaitDialogInOwnThread _waitingDialog;

        /// <summary>
        ///     The _timer.
        /// </summary>
        private Timer _timer;

        /// <summary>
        ///     Update time in ms.
        /// </summary>
        private const int Period = 10;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The on save mass letter clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnSaveMassLetterClicked(object sender, EventArgs eventArgs)
        {
            // All work sits in one try, so any failure is logged and reported as a cancel. The
            // finally block tears down the connector, wait dialog and timer, and it also runs
            // after the early returns below.
            try
            {
                DmsRecorder.Record(
                    Reasons.ForDevelopment, 
                    OpCodes.OfficeExtensionModule.OnSaveMassLetterClicked, 
                    "Entering GOAL-Extensionpoint for DMS classic");

                // Default Button (from DocumentAdmin Dialog UI)
                var serialSaveMassLetterButton = sender as System.Windows.Forms.Button;

                // Uneditable object from GOAL API
                massLetter = serialSaveMassLetterButton?.Tag as IMassLetter5;

                // Without a mass letter in the Tag, no connector, dialog or timer has been created
                // in this call, and the handler stops here.
                if (massLetter == null)
                {
                    DmsRecorder.Record(
                        Reasons.ForDevelopment, 
                        OpCodes.OfficeExtensionModule.OnSaveMassLetterClicked, 
                        "MassLetter-Object is <NULL> - Exiting.");
                    return;
                }

                if (serialSaveMassLetterButton != null)
                {
                    var massLetterAdminDialog = serialSaveMassLetterButton.FindForm();

                    // A missing manager is only logged. The click goes on without a wait dialog,
                    // and UpdateInvoke and JustStep then do nothing.
                    var waitDialogManager = DmsServiceProvider.GetService<IWaitDialogManager>();

                    if (waitDialogManager == null)
                    {
                        DmsRecorder.RecordError(
                            OpCodes.OfficeExtensionModule.OnSaveMassLetterClicked, 
                            "IWaitDialogManager == null! Check Configuration from DmsServiceProvider!");
                    }

                    // Fires on a thread-pool thread every 10 ms, starting 10 ms from now, to
                    // advance the progress bar. Ticks that arrive before the dialog below exists
                    // find _waitingDialog null and are ignored.
                    this._timer = new Timer(p => JustStep(), null, Period, Period);

                    // Passing the admin form as the owner ties the wait dialog to that dialog.
                    // UpdateInvoke replaces the initial status text as soon as the checks start.
                    this._waitingDialog = waitDialogManager?.CreateWaitDialogInOwnThreadIndeterminateNoDfl(
                        massLetterAdminDialog, 
                        false, 
                        true, 
                        null, 
                        "Die Dokumente für Mandanten werden ermittelt.", 
                        300);
                }

                // False when any document has neither of the two metadata keys filled, or when the
                // mass letter does not cast to IMassLetter.
                var indexDatasAvailable = this.CheckDocumentsForClients(this.massLetter);
                if (!indexDatasAvailable)
                {
                    if (serialSaveMassLetterButton != null)
                    {
                        // The button stays disabled for this dialog. The return passes through
                        // finally, so the wait dialog closes only after the message box has been
                        // dismissed.
                        serialSaveMassLetterButton.Enabled = false;
                    }

                    System.Windows.Forms.MessageBox.Show(
                        "Die Dokumente können nicht archviert werden, da ihnen keine Mandanten zugeordnet sind.", 
                        "PELDEREL classic");
                    return;
                }

                // Documents are closed with their changes saved before the connector runs. A
                // failure here is only logged unless it is fatal, so filing still goes ahead.
                this.CloseMassletterFiles(this.massLetter);

                this._ddmaConnector = new DdmaConnector(this.massLetter.Application);
                // Connector progress messages go to the wait dialog. The handler is removed again
                // in finally, before the connector is disposed.
                this._ddmaConnector.RaiseUpdateDdmaProgress += this.UpdateInvoke;
                // A result above zero counts as success. Zero or a negative value leads to the
                // cancel branch.
                if (this._ddmaConnector.Execute(101, this.massLetter) > 0)
                {
                    if (serialSaveMassLetterButton != null)
                    {
                        // After a successful run, hiding the button leaves no button in this
                        // dialog for filing the same letters again.
                        serialSaveMassLetterButton.Visible = false;
                    }

                    this.UpdateInvoke("Ablagevorgang beendet");

                    // WorkflowCancel is only overwritten when the key already exists and is never
                    // created here. "False" reports the filing as completed, "True" in the
                    // branches below as cancelled.
                    if (this.massLetter.MetaData.Exists("WorkflowCancel"))
                    {
                        this.massLetter.MetaData["WorkflowCancel"] = "False";
                    }
                }
                else
                {
                    if (this.massLetter.MetaData.Exists("WorkflowCancel"))
                    {
                        this.massLetter.MetaData["WorkflowCancel"] = "True";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the handler is logged, not rethrown, and is reported as
                // a cancel through the same metadata key.
                if (this.massLetter != null)
                {
                    if (this.massLetter.MetaData.Exists("WorkflowCancel"))
                    {
                        this.massLetter.MetaData["WorkflowCancel"] = "True";
                    }
                }

                DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.OnSaveMassLetterClicked, ex);
            }
            finally
            {
                // Unsubscribing before Dispose keeps late progress events from reaching
                // UpdateInvoke. Resetting the field to null keeps a later click from seeing a
                // disposed connector.
                if (this._ddmaConnector != null)
                {
                    this._ddmaConnector.RaiseUpdateDdmaProgress -= this.UpdateInvoke;
                    this._ddmaConnector.Dispose();
                    this._ddmaConnector = null;
                }

                this._waitingDialog?.Close();
                // Disposing the timer ends the JustStep ticks.
                this._timer?.Dispose();
            }
        }

        /// <summary>
        ///     just moves the progress bar on the wait dialog for some visual progress
        /// </summary>
        private void JustStep()
        {
            // Runs on timer threads. The null check covers ticks before the dialog is created or
            // when no wait dialog manager was available.
            if (this._waitingDialog != null)
            {
                // Wraps the bar around: when CurrentStep has reached MaximumSteps, it is reset to
                // 0 and then incremented to 1, so the bar keeps cycling for as long as the timer
                // runs.
                if (this._waitingDialog.CurrentStep == this._waitingDialog.MaximumSteps)
                {
                    this._waitingDialog.CurrentStep = 0;
                }

                this._waitingDialog.CurrentStep++;
            }
        }

        /// <summary>
        ///     The check documents for clients.
        /// </summary>
        /// <param name="massLetterInformation">
        ///     The mass letter information.
        /// </param>
        private bool CheckDocumentsForClients(object massLetterInformation)
        {
            var returnValue = true;

            // The parameter is typed object and cast here. A failed cast returns false, which the
            // caller treats the same as missing client data.
            var massLetter = massLetterInformation as IMassLetter;

            if (massLetter == null)
            {
                return false;
            }

            this.UpdateInvoke("Prüfe Indexdaten der Dokumente");

            // With no documents the loop does not run, and the check passes.
            for (var current = 0; current < massLetter.DocumentCount; current++)
            {
                this.UpdateInvoke($"Prüfe Dokument {current + 1} von {massLetter.DocumentCount}");

                // A document passes when Check returns text for either key; the second key is only
                // tried when the first gives null or empty. A null document or null MetaData
                // yields null for both keys and fails, and the first failing document ends the
                // loop.
                if (string.IsNullOrEmpty(massLetter[current]?.MetaData?.Check("020001")))
                {
                    if (string.IsNullOrEmpty(massLetter[current]?.MetaData?.Check("004007")))
                    {
                        // Mandant muss vorhanden sein
                        returnValue = false;
                        break;
                    }
                }
            }

            // Also sent after an early break, so the last status text reads as finished whatever
            // the result.
            this.UpdateInvoke("Prüfung der Indexdaten beendet");

            return returnValue;
        }

        /// <summary>
        /// The extend admin dialogue.
        /// </summary>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="eventHandler">
        /// The event Handler.
        /// </param>
        public void ExtendAdminDialogue(out string caption, out EventHandler eventHandler)
        {
            // _isKanContext is set in Initialize. In that context an empty caption is returned,
            // but the click handler is handed over either way.
            if (_isKanContext)
            {
                caption = string.Empty;
            }
            else
            {
                caption = "In Dokumentenmanagement ablegen";
            }

            eventHandler = this.OnSaveMassLetterClicked;
        }

        /// <summary>
        /// The dialog close.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        /// <exception cref="InvalidCastException">
        /// You passed the wrong type of interface to this DialogClose-Method.
        /// </exception>
        public void DialogClose(IMassLetter massletter)
        {
            // The cast throws InvalidCastException for objects that do not implement IMassLetter3.
            // The target overload does nothing.
            this.DialogClose((IMassLetter3)massletter);
        }

        /// <summary>
        /// The provide dialog caption.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        /// <returns>
        /// The provide dialog caption.
        /// </returns>
        /// <exception cref="InvalidCastException">
        /// You passed the wrong type of interface to this ProvideDialogCaption-Method.
        /// </exception>
        public string ProvideDialogCaption(IMassLetter2 massletter)
        {
            // Forwards to the IMassLetter3 overload after a cast that throws InvalidCastException
            // if the object does not implement IMassLetter3.
            return this.ProvideDialogCaption((IMassLetter3)massletter);
        }

        /// <summary>
        /// The dialog close.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        /// <exception cref="InvalidCastException">
        /// You passed the wrong type of interface to this DialogClose-Method.
        /// </exception>
        public void DialogClose(IMassLetter2 massletter)
        {
            // Same cast and forwarding as the IMassLetter overload, ending in the empty
            // IMassLetter3 overload.
            this.DialogClose((IMassLetter3)massletter);
        }

        /// <summary>
        /// The provide dialog caption.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        /// <returns>
        /// The provide dialog caption.
        /// </returns>
        public string ProvideDialogCaption(IMassLetter3 massletter)
        {
            // Every ProvideDialogCaption overload ends here, so the caption is null whatever mass
            // letter is passed.
            return null;
        }

        /// <summary>
        /// The dialog close.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        public void DialogClose(IMassLetter3 massletter)
        {
        }

        /// <summary>
        /// The close mass letter files.
        /// </summary>
        /// <param name="providedMassletter">
        /// The provided massletter.
        /// </param>
        private void CloseMassletterFiles(IMassLetter2 providedMassletter)
        {
            // One try wraps the whole loop, so an error on one document ends the loop and the
            // remaining documents are not closed. Only exceptions that ExceptionHandler.IsFatal
            // reports as fatal are rethrown to the click handler.
            try
            {
                DmsRecorder.Record(
                    Reasons.ForDevelopment, 
                    OpCodes.OfficeExtensionModule.CloseMassletterFiles, 
                    "Closing massletter files.");

                this.UpdateInvoke("Schließe Dokumente für die Ablage");

                for (var i = 0; i < providedMassletter.DocumentCount; i++)
                {
                    // Looks up each merged document among the application's open documents by full
                    // name. Documents that are not open are skipped.
                    var doc = this.GetOpenFile(providedMassletter[i].Fullname, providedMassletter);

                    if (doc != null)
                    {
                        DmsRecorder.Record(
                            Reasons.ForEndUser, 
                            OpCodes.OfficeExtensionModule.CloseMassletterFiles, 
                            "Closing file: {0}", 
                            doc.Fullname);

                        this.UpdateInvoke($"Schließe Dokument {doc.Fullname}");

                        // Changes are saved on close, so edits made in the open letters are in the
                        // saved files before the connector runs.
                        doc.Close(CloseOptions.SaveChanges);
                    }
                }

                this.UpdateInvoke("Dokumente erfolgreich geschlossen");
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.CloseMassletterFiles, ex);

                if (ExceptionHandler.IsFatal(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the open file.
        /// If a this was already opened, the instance of the object is returned.
        /// </summary>
        /// <param name="fullname">
        /// The full qualified name ob the file to search for.
        /// </param>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        /// <returns>
        /// The file with the path fullname.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private IDocument GetOpenFile(string fullname, IMassLetter2 massletter)
        {
            IDocument file = null;

            try
            {
                DmsRecorder.Record(
                    Reasons.ForDevelopment, 
                    OpCodes.OfficeExtensionModule.GetOpenFile, 
                    "Getting opened files.");
                // Scans every document open in the application and returns the first one whose
                // full name matches. The loop ends at the first match.
                var docs = massletter.Application.Documents;

                for (var n = 0; n < docs.Count; n++)
                {
                    IDocument doc = docs[n];
                    var thisDocFullName = doc.Fullname;

                    // string to check exact match
                    if (string.Compare(
                            thisDocFullName, 
                            fullname, 
                            StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The matching document is returned without being disposed, and the caller
                        // works with this instance.
                        file = doc;
                        break;
                    }

                    // Another string to check for a file name without the path.
                    // Will be true, if the path equals the application path,
                    // and the file is in the same directory
                    var modifiedFullName = fullname;
                    // Only rooted paths are normalized. GetFullPath resolves segments such as "."
                    // and "..", so C:\a\..\b\x.doc is compared as C:\b\x.doc; relative names are
                    // compared unchanged.
                    if (Path.IsPathRooted(fullname))
                    {
                        modifiedFullName = Path.GetFullPath(fullname);
                    }

                    if (string.Compare(
                            thisDocFullName, 
                            modifiedFullName, 
                            StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        file = doc;
                        break;
                    }

                    // Documents that do not match are disposed before the loop moves on.
                    doc.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. The result is then null, because a match always
                // ends the loop before another statement can throw.
                DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.GetOpenFile, ex);
            }

            DmsRecorder.Record(
                Reasons.ForDevelopment, 
                OpCodes.OfficeExtensionModule.GetOpenFile, 
                file == null ? "No document found!" : "Found document, returning.");
            return file;
        }

        /// <summary>
        /// Updates Waitdialog Status Text
        /// </summary>
        /// <param name="message">
        /// Message parameter.
        /// </param>
        private void UpdateInvoke(string message)
        {
            // Status texts are dropped when no wait dialog exists, so callers need not check for
            // one.
            if (this._waitingDialog != null)
            {
                this._waitingDialog.StatusText = message;
            }
        }

        /// <summary>
        /// The deinitialize.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        public void Deinitialize(IMassLetter massletter)
        {
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        /// <param name="massletter">
        /// The massletter.
        /// </param>
        public void Initialize(IMassLetter massletter)
        {
            // _isKanContext is static, so its value is shared by every instance; each Initialize
            // sets it again from the mass letter it is given.
            _isKanContext = false;
            // The flag becomes true only when the mass letter's metadata contains
            // KANCountTextPart.
            if (massletter.MetaData.Exists("KANCountTextPart"))
            {
                _isKanContext = true;
            }
        }

        /// <summary>
        /// The postprocess.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        public void Postprocess(IDocument document)
        {
        }

        /// <summary>
        /// The preprocess.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        public void Preprocess(IDocument document)
        {
        }

        #endregion
    }
}
