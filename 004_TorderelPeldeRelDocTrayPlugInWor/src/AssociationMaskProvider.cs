/*
 * Collects a tray document's filing details on an index mask and turns them into a flat key/value
 * property set that is stored as a new document in the archive. ShowIndexMask checks archive
 * access, registers the lazily created presentation with the rules engine and shows the mask in
 * the workspace. Archive runs through ArchiveDocuments, and the base class then calls
 * ArchiveDocumentToDms, which checks the reminder and delete dates, waits for the archive login,
 * builds the property set and adds the document. Each Set method writes its own keys into one
 * shared dictionary, so the order of the setters does not matter, but no two of them may write the
 * same key. After a successful store, the new document number can be looked up and shown.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
        using System;
        using System.Collections.Generic;
        using System.Collections.ObjectModel;
        using System.ComponentModel;
        using System.Linq;
        using System.Windows.Forms;
        using Torderel.PeldeRel.DocTrayPlugIn.Business;
        using Torderel.PeldeRel.DocTrayPlugIn.Common;
        using Torderel.PeldeRel.DocTrayPlugIn.Data;
        using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
        using Torderel.PeldeRel.DocTrayPlugIn.Interface;
        using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
        using global::PeldeRel.Dokumentekorb.Common;
        using global::PeldeRel.Dokumentekorb.Public;
        using Torderel.Framework.Diagnostics;
        using Torderel.Framework.Diagnostics.RealTimeTracing;
        using Torderel.Framework.Extenders;
        using Torderel.Framework.Messages;
        using Torderel.Framework.PresentationModel.SmartParts;
        using Torderel.Framework.PresentationModel.Workspaces;
        using Torderel.Framework.Validation;
        using Torderel.Framework.WorkItemModel;
        using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association;
        using AssociationComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.AssociationComponent;

        /// <summary>
        /// Registered as a work item for IIndexMaskProvider, so the host finds this provider
        /// through that interface and not through the concrete type.
        /// </summary>
        [WorkItem(typeof(IIndexMaskProvider))]
        public sealed class AssociationMaskProvider : ProviderBase, ISingleSelectIndexMaskProvider
        {
                /// <summary>
                /// Cached after the first access through SmartPartManager; read the property rather
                /// than this field.
                /// </summary>
                private ISmartPartManager _smartPartManager;
                /// <summary>
                /// Stays null until the AssociationMaskPresentation property is first read. Code
                /// that reads this field directly, such as the Set methods, depends on that
                /// property having been read earlier in the same call path.
                /// </summary>
                private AssociationMaskPresentation _associationMaskPresentation;
                /// <summary>
                /// Set only by ShowIndexMask. ArchiveDocuments reads it after a successful archive
                /// to move focus back into the mask.
                /// </summary>
                private ISmartPart _indexMaskSmartPart;
                /// <summary>
                /// Stays null until the RulesEngine property is first read. OnTerminated tests this
                /// field so that shutting down never creates an engine just to detach from it.
                /// </summary>
                private IRulesEngine _rulesEngine;

                /// <summary>
                /// Resolves the service once and keeps it; every later read returns the same
                /// instance.
                /// </summary>
                private ISmartPartManager SmartPartManager { get { return _smartPartManager ?? (_smartPartManager = Services.Get<ISmartPartManager>(true)); } }

                /// <summary>
                /// Creates the presentation on first use and keeps it for the provider's lifetime.
                /// </summary>
                private AssociationMaskPresentation AssociationMaskPresentation
                {
                        get
                        {
                                // The check and the assignment are not locked, so the code expects
                                // to be called from the UI thread only.
                                if (_associationMaskPresentation == null)
                                {
                                        _associationMaskPresentation = new AssociationMaskPresentation(this);
                                        // Also hands the new presentation to the base class, so
                                        // base members such as validation work on the same
                                        // instance this provider fills.
                                        PresentationBase = _associationMaskPresentation;
                                }
                                return _associationMaskPresentation;
                        }
                }

                /// <summary>
                /// Resolved lazily like SmartPartManager; the first read creates the cached
                /// reference.
                /// </summary>
                private IRulesEngine RulesEngine { get { return _rulesEngine ?? (_rulesEngine = Services.Get<IRulesEngine>(true)); } }

                /// <summary>
                /// Entry point for archiving from the tray. The whole operation runs inside one
                /// trace scope.
                /// </summary>
                public IList<ITrayDocument> Archive(IList<ITrayDocument> selectedDocuments)
                {
                        using (var traceScope = new TraceScope(AssociationComponent.WorkflowModule.ArchiveDocument, "Dokumente archivieren"))
                        {
                                // Passes the tray selection through the base class filter before
                                // archiving.
                                var filteredDocuments = FilterDocumentAndContainerList(selectedDocuments);

                                // ArchiveDocuments works on SelectedDocument, so the list returned
                                // here has either no entries or exactly that one document.
                                var result = ArchiveDocuments(filteredDocuments);

                                // Done is reached only on the normal path. If ArchiveDocuments
                                // rethrows a system exception, the scope is disposed without being
                                // marked done.
                                traceScope.Done();

                                return result;
                        }
                }

                /// <summary>
                /// Resets the mask after a document has been handled or when the user clears it.
                /// </summary>
                public void ClearFields()
                {
                        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                        {
                                // Old validation messages are cleared even when no presentation
                                // exists yet.
                                ClearOldValidationMessages();
                                // Uses the field and not the property, so clearing before the mask
                                // was ever shown does not create a presentation.
                                if (_associationMaskPresentation != null)
                                {
                                        _associationMaskPresentation.ClearFields();
                                }
                        }
                }

                /// <summary>
                /// Builds and shows the index mask. If the archive-access check fails, nothing is
                /// registered or shown.
                /// </summary>
                public override void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
                {
                        using (var traceScope = new TraceScope(AssociationComponent.WorkflowModule.ShowIndexMask, "Aufbau der Indexmaske für Berufsorganisationen"))
                        {
                                // The base access check runs first; if it fails, the method
                                // returns with no smart part, no rules-engine target and no state
                                // entry.
                                if (!CheckSaperionAccessSuccess(false))
                                {
                                        return;
                                }

                                // The base call runs before DataQualityMessageListener and
                                // IndexMaskBehaviorData are assigned below, so it sees their
                                // previous values.
                                base.ShowIndexMask(workspace, dataQualityMessageListener, IndexMaskBehaviorData);
                                DataQualityMessageListener = dataQualityMessageListener;
                                // A null argument keeps the behaviour data already held by the
                                // provider instead of replacing it with null.
                                if (initialIndexMaskBehaviorData != null)
                                {
                                        IndexMaskBehaviorData = initialIndexMaskBehaviorData;
                                }

                                // Reading the property here creates the presentation if needed, so
                                // it exists before the smart part is built and before any archive
                                // call uses the field.
                                RulesEngine.AddTarget(AssociationMaskPresentation);

                                // Every call creates a new smart part under a fresh GUID key and
                                // overwrites the stored reference to the previous one.
                                _indexMaskSmartPart = SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.DocTrayPlugIn.Association.IndexMask", this);

                                workspace.Show(_indexMaskSmartPart);
                                // Publishes the presentation in shared State under a fixed key.
                                // Anything that looks it up must use exactly this string.
                                State["PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation"] = AssociationMaskPresentation;

                                traceScope.Done();
                        }
                }

                /// <summary>
                /// Writes the three participant keys PERSON_ID, PERSON_KENNUMMER and
                /// PERSON_KURZNAME. A null or empty value becomes an empty string, so all three
                /// keys are present after every call. Dictionary.Add throws if any of these keys
                /// already exists, so the method may run only once per dictionary.
                /// </summary>
                public void SetPerson(Dictionary<string, string> propertyList, IPerson person)
                {
                        Guard.ArgumentNotNull(propertyList, nameof(propertyList));
                        // Only the dictionary is checked; a null person is valid and leads to the
                        // all-empty branch.
                        if (person != null)
                        {
                                // The ID is stored as returned by the person, without the
                                // empty-string substitution applied to the other two values.
                                propertyList.Add("PERSON_ID", person.ID);
                                if (!string.IsNullOrEmpty(person.ShortID))
                                {
                                        propertyList.Add("PERSON_KENNUMMER", person.ShortID);
                                }
                                else
                                {
                                        propertyList.Add("PERSON_KENNUMMER", string.Empty);
                                }

                                if (!string.IsNullOrEmpty(person.Description))
                                {
                                        propertyList.Add("PERSON_KURZNAME", person.Description);
                                }
                                else
                                {
                                        propertyList.Add("PERSON_KURZNAME", string.Empty);
                                }
                        }
                        else
                        {
                                // With no person all three keys are still written, so the archive
                                // receives empty values rather than missing keys.
                                propertyList.Add("PERSON_ID", string.Empty);
                                propertyList.Add("PERSON_KENNUMMER", string.Empty);
                                propertyList.Add("PERSON_KURZNAME", string.Empty);
                        }
                }

                /// <summary>
                /// Writes the four course keys in the same way SetPerson writes its three. Any
                /// missing value becomes an empty string, and calling it twice on the same
                /// dictionary throws on the duplicate key.
                /// </summary>
                public void SetLehrgang(Dictionary<string, string> propertyList, ILehrgang lehrgang)
                {
                        Guard.ArgumentNotNull(propertyList, nameof(propertyList));
                        if (lehrgang != null)
                        {
                                // The course ID is stored under LEHRGANG_SCHLUESSEL, and its
                                // ShortID is stored under LEHRGANG_ID.
                                propertyList.Add("LEHRGANG_SCHLUESSEL", lehrgang.ID);

                                if (!string.IsNullOrEmpty(lehrgang.ShortID))
                                {
                                        propertyList.Add("LEHRGANG_ID", lehrgang.ShortID);
                                }
                                else
                                {
                                        propertyList.Add("LEHRGANG_ID", string.Empty);
                                }

                                if (!string.IsNullOrEmpty(lehrgang.Year))
                                {
                                        propertyList.Add("LEHRGANG_JAHR", lehrgang.Year);
                                }
                                else
                                {
                                        propertyList.Add("LEHRGANG_JAHR", string.Empty);
                                }

                                if (!string.IsNullOrEmpty(lehrgang.Description))
                                {
                                        propertyList.Add("LEHRGANG_KURZNAME", lehrgang.Description);
                                }
                                else
                                {
                                        propertyList.Add("LEHRGANG_KURZNAME", string.Empty);
                                }
                        }
                        else
                        {
                                // With no course all four keys are written as empty strings.
                                propertyList.Add("LEHRGANG_SCHLUESSEL", string.Empty);
                                propertyList.Add("LEHRGANG_ID", string.Empty);
                                propertyList.Add("LEHRGANG_JAHR", string.Empty);
                                propertyList.Add("LEHRGANG_KURZNAME", string.Empty);
                        }
                }

                /// <summary>
                /// Archives only SelectedDocument. It returns a list holding that document when
                /// archiving succeeded, and an empty list otherwise.
                /// </summary>
                protected override IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
                {
                        using (var traceMethod = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                        {
                                IList<ITrayDocument> filedDocuments = new List<ITrayDocument>();
                                try
                                {
                                        // With nothing selected, the method returns an empty list
                                        // and traces false without validating.
                                        if (SelectedDocument == null)
                                        {
                                                Tracer.SetMethodReturnValue(traceMethod, false);
                                                return filedDocuments;
                                        }

                                        // The base method receives the field, not the property, so
                                        // the presentation must already exist from ShowIndexMask.
                                        // The two strings are passed through unchanged as
                                        // identifiers for the base class. A true result is the
                                        // only case in which the document is counted as filed.
                                        bool success = DoValidationAndArchiveDocument(SelectedDocument, _associationMaskPresentation, "ProgramPart.AssociationArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.AssociationMaskPresentation");
                                        if (success)
                                        {
                                                // The document is added before focus is moved. If
                                                // the focus step throws a non-system exception, the
                                                // returned list still contains the archived
                                                // document.
                                                filedDocuments.Add(SelectedDocument);
                                        }

                                        // Wenn wir hier angekommen sind, waren alle Pflichtfelder befüllt.
                                        if (success)
                                        {
                                                // Jetzt den Mauszeiger wieder hereinholen
                                                Utilities.ActivateFirstBoundInputControl(_indexMaskSmartPart.PlatformObject as Control, false, false);
                                        }

                                        // The traced return value is the success flag, not the
                                        // returned list.
                                        Tracer.SetMethodReturnValue(traceMethod, success);

                                        return filedDocuments;
                                }
                                catch (Exception ex)
                                {
                                        // Every exception is traced before it is classified.
                                        Tracer.Error(Namespace.TraceCategory, ex);

                                        // System exceptions are rethrown. All others are
                                        // swallowed, and the caller receives whatever the list
                                        // held when the exception occurred.
                                        if (DocTrayExceptionHelper.IsSystemException(ex))
                                        {
                                                throw;
                                        }

                                        Tracer.SetMethodReturnValue(traceMethod, false);

                                        return filedDocuments;
                                }
                        }
                }

                /// <summary>
                /// Stores one document in the archive and returns its GUID, or null if archiving
                /// was aborted or failed. The first try block only runs precondition checks, which
                /// can end the call quietly. The second try block does the store, and its finally
                /// shows a failure message whenever the store did not complete.
                /// </summary>
                protected override Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
                {
                        using (var traceMethod = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, null))
                        {
                                // Kept in a local because the second try block reads it after the
                                // first one has finished.
                                var documentToArchive = selectedDocument;
                                try
                                {
                                        // A null document produces a user message, with the wait
                                        // cursor turned off first so the dialog is usable, and
                                        // then returns null.
                                        if (documentToArchive == null)
                                        {
                                                HourGlassWaitCursor.Enabled = false;
                                                MessageManager.Show(this, "DKO10005");
                                                Tracer.SetMethodReturnValue(traceMethod, null);
                                                return null;
                                        }

                                        // Each check can stop the archive when the user does not
                                        // confirm a past date. The reminder date is checked before
                                        // the delete date.
                                        if (!CheckReminderDate())
                                        {
                                                Tracer.SetMethodReturnValue(traceMethod, null);
                                                return null;
                                        }

                                        // Runs only after the reminder-date check has passed or
                                        // been confirmed.
                                        if (!CheckDocumentDeleteDate())
                                        {
                                                Tracer.SetMethodReturnValue(traceMethod, null);
                                                return null;
                                        }

                                        // Waits for the archive login. On failure the controller
                                        // shows its own message through MessageManager, so no
                                        // extra message is shown here.
                                        if (!SaperionAccessController.WaitForLogInAndShowMessage(MessageManager, this))
                                        {
                                                Tracer.SetMethodReturnValue(traceMethod, null);
                                                return null;
                                        }
                                }
                                catch (Exception ex)
                                {
                                        // A failure during these checks is traced and returns null
                                        // without the failure message from the second block,
                                        // because that block is never entered.
                                        Tracer.Error(Namespace.TraceCategory, ex);

                                        if (DocTrayExceptionHelper.IsSystemException(ex))
                                        {
                                                throw;
                                        }

                                        // A non-system exception in the checks ends the call
                                        // quietly.
                                        return null;
                                }

                                // Set only after AddNewDocument reports success. The finally block
                                // below relies on it to decide whether the failure message is
                                // shown.
                                var mainArchiveSuccess = false;

                                try
                                {
                                        // The tray document's own GUID is reused when it has one;
                                        // otherwise a new GUID is generated. Either way the same
                                        // value goes into the property set, the number lookup and
                                        // the return value.
                                        var guid = documentToArchive.Guid ?? Guid.NewGuid();
                                        // The same constant is passed to AddNewDocument and, as
                                        // the database name, to ShowDokuNr, so the document is
                                        // stored and looked up in the same place.
                                        const string LogFile = "I_KAMMER";
                                        var documentName = GetDocumentName();
                                        // Builds the full property set. It reads the presentation
                                        // field, which the reminder-date check above has already
                                        // created through the property.
                                        var associationArchiveData = BuildAssociationArchiveData(guid);
                                        // Built before the wait dialog opens, so an error here
                                        // skips the dialog and goes straight to the catch and the
                                        // failure message.
                                        var fileList = BuildFileList(documentToArchive);

                                        var success = false;
                                        var message = ResourceDataManager.Get<string>("Archive_Dokument_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                                        // The wait dialog covers only the AddNewDocument call.
                                        WaitDialogCreate(message);
                                        try
                                        {
                                                // A false result leaves mainArchiveSuccess false, so
                                                // the finally block shows the failure message and
                                                // the method returns null.
                                                success = SaperionAccessController.AddNewDocument(LogFile, documentName, fileList, associationArchiveData);
                                        }
                                        finally
                                        {
                                                // Closing in finally means the dialog is removed
                                                // even if AddNewDocument throws.
                                                WaitDialogClose();
                                        }

                                        if (success)
                                        {
                                                // Set before ShowDokuNr runs. A failure while
                                                // looking up the number therefore never shows the
                                                // archive-failure message for a document that is
                                                // already stored.
                                                mainArchiveSuccess = true;
                                                // Shows the new document number only when the
                                                // behaviour data asks for it.
                                                ShowDokuNr(guid, LogFile);

                                                Tracer.SetMethodReturnValue(traceMethod, guid);
                                                Tracer.Information(Namespace.TraceCategory, "Dokument mit Guid {0} wurde in DMS abgelegt", guid);

                                                return guid;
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
                                finally
                                {
                                        // Runs on every path through this block, including a
                                        // system exception that is being rethrown. Any failure of
                                        // the store itself, whether a false result or an
                                        // exception, therefore produces exactly one failure
                                        // message.
                                        if (!mainArchiveSuccess)
                                        {
                                                MessageManager.Show(this, "DKO10054");
                                        }
                                }

                                // Reached after a false result from AddNewDocument or a swallowed
                                // non-system exception.
                                Tracer.SetMethodReturnValue(traceMethod, null);
                                return null;
                        }
                }

                /// <summary>
                /// Returns false only when a reminder date earlier than today is set and the user
                /// does not answer the warning with Retry. A missing date, today or a future date
                /// always passes.
                /// </summary>
                private bool CheckReminderDate()
                {
                        var returnValue = true;
                        // The value is compared with DateTime.Today, which is midnight. A reminder
                        // on today's date passes even if it carries a time of day, and yesterday's
                        // date triggers the warning.
                        if (AssociationMaskPresentation.ReminderDate != null && AssociationMaskPresentation.ReminderDate.Value < DateTime.Today)
                        {
                                // The wait cursor is turned off so the dialog can be used and
                                // turned back on afterwards, because archiving continues when the
                                // user confirms.
                                HourGlassWaitCursor.Enabled = false;
                                var warning = MessageManager.Show<MessageResult>(
                                        this,
                                        "DKO10074",
                                        (MessageAnswerSet)MessageResult.Retry);
                                HourGlassWaitCursor.Enabled = true;
                                // The dialog is shown with the Retry answer set, and Retry is
                                // treated as confirmation. Any other result, such as closing the
                                // dialog, cancels the archive.
                                if (warning != MessageResult.Retry)
                                {
                                        returnValue = false;
                                }
                        }

                        return returnValue;
                }

                /// <summary>
                /// Same rule as CheckReminderDate, applied to the delete date with its own warning
                /// message. A delete date before today needs a Retry answer to continue.
                /// </summary>
                private bool CheckDocumentDeleteDate()
                {
                        var returnValue = true;
                        // Uses the property, so this check works even if the presentation had not
                        // been created yet.
                        if (AssociationMaskPresentation.DocumentDeleteDate != null && AssociationMaskPresentation.DocumentDeleteDate.Value < DateTime.Today)
                        {
                                HourGlassWaitCursor.Enabled = false;
                                var warning = MessageManager.Show<MessageResult>(
                                        this,
                                        "DKO10073",
                                        (MessageAnswerSet)MessageResult.Retry);
                                HourGlassWaitCursor.Enabled = true;
                                if (warning != MessageResult.Retry)
                                {
                                        returnValue = false;
                                }
                        }

                        return returnValue;
                }

                /// <summary>
                /// Looks up the archive number for the stored document by its GUID in the given
                /// database and shows it. When no number is returned, it traces an error and shows
                /// a different message.
                /// </summary>
                private void ShowDokuNr(Guid documentGuid, string dataBase)
                {
                        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, documentGuid))
                        {
                                // The flag comes from IndexMaskBehaviorData, which ShowIndexMask
                                // may have replaced with the initial behaviour data.
                                if (IndexMaskBehaviorData.ShowDokuNr)
                                {
                                        try
                                        {
                                                // The GUID is passed in its default string form, the
                                                // same GUID that was used for the document ID in the
                                                // property set.
                                                string dokuNr = SaperionAccessController.GetDocNrByUniqueDocId(documentGuid.ToString(), dataBase);

                                                // An empty or null number is treated the same as no
                                                // number found.
                                                if (!string.IsNullOrEmpty(dokuNr))
                                                {
                                                        var msgObject = MessageManager.GetMessageObject("DKO10053");
                                                        if (msgObject != null)
                                                        {
                                                                HourGlassWaitCursor.Enabled = false;
                                                                // The number is passed as the message's text
                                                                // parameter. If the message object cannot be found,
                                                                // nothing is shown.
                                                                msgObject.SetTextParams(dokuNr);
                                                                MessageManager.Show(this, msgObject);
                                                        }
                                                }
                                                else
                                                {
                                                        // The missing number is only traced and reported.
                                                        // The document is already stored, so this does not
                                                        // change the archive result.
                                                        Tracer.Error(Namespace.TraceCategory, "No dokunr found for documentguid: {0}", documentGuid);
                                                        var msgObject = MessageManager.GetMessageObject("DKO10071");
                                                        if (msgObject != null)
                                                        {
                                                                HourGlassWaitCursor.Enabled = false;
                                                                MessageManager.Show(this, msgObject);
                                                        }
                                                }
                                        }
                                        catch (Exception ex)
                                        {
                                                // Non-system exceptions from the lookup are
                                                // swallowed, so a lookup failure never turns a
                                                // successful archive into a failure.
                                                Tracer.Error(Namespace.TraceCategory, ex);
                                                if (DocTrayExceptionHelper.IsSystemException(ex))
                                                {
                                                        throw;
                                                }
                                        }
                                }
                                else
                                {
                                        // Checks whether tracing is enabled before building the
                                        // verbose message, so no trace work is done when tracing
                                        // is off.
                                        if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                                        {
                                                Tracer.Verbose(Namespace.TraceCategory, "ShowDokuNr not set!");
                                        }
                                }
                        }
                }

                /// <summary>
                /// Adds the topic-specific validation results to the base validation. It runs only
                /// when a topic is entered and an active topic validator extender exists.
                /// </summary>
                protected override void CallValidationExtenders(IValidationResultCollection resultCollection)
                {
                        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
                        {
                                var topic = AssociationMaskPresentation.Topic;
                                // An empty topic skips topic validation entirely; any
                                // required-field check for the topic is not done here.
                                if (!string.IsNullOrEmpty(topic))
                                {
                                        // Only the first active topic validator is used, even if
                                        // several are registered.
                                        var extender = AssociationMaskPresentation.GetActiveExtenders<ITopicValidatorExtender>().FirstOrDefault();
                                        if (extender != null)
                                        {
                                                extender.ObjectToValidate = topic;
                                                // The selected rule is resolved to its object by ID.
                                                // If no rule is selected, or no rule matches, null
                                                // is passed on to the validator.
                                                var rule = AssociationMaskPresentation.SelectedTopicRule;
                                                IBetreffKnigge topicRule = null;
                                                // With an empty rule ID no search is made and
                                                // topicRule stays null.
                                                if (!string.IsNullOrEmpty(rule))
                                                {
                                                        topicRule = AssociationMaskPresentation.TopicRules.FirstOrDefault(c => c.ID == rule);
                                                }

                                                // The rule object, possibly null, is pushed into the
                                                // extender context so the validator can read it
                                                // while checking the topic.
                                                var context = new ExtenderContext();
                                                var item = new InstanceExtenderContextItem(topicRule);
                                                context.Push(item);
                                                // Validates the presentation under the key
                                                // "panelTopicLengthAndMessage", limited to this one
                                                // extender. The results are added to the caller's
                                                // collection rather than replacing it.
                                                var topicValidationResultCollection = ValidationManager.Validate(AssociationMaskPresentation,
                                                        new ValidationParameters(
                                                                "panelTopicLengthAndMessage",
                                                                new Collection<IExtender>(new List<IExtender> { extender }),
                                                                context));
                                                resultCollection.AddRange(topicValidationResultCollection);
                                        }
                                }
                        }
                }

                /// <summary>
                /// Builds the complete archive property set for one document. Each setter adds its
                /// own keys to the same dictionary. Because Dictionary.Add throws on a duplicate
                /// key, a key used by two setters would stop the whole build.
                /// </summary>
                private Dictionary<string, string> BuildAssociationArchiveData(Guid guid)
                {
                        using (var traceMethod = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, guid))
                        {
                                try
                                {
                                        // Created fresh for each archive call, so keys from an
                                        // earlier document never carry over.
                                        var documentPropertyList = new Dictionary<string, string>();

                                        // Document ID
                                        AddGuid(guid, documentPropertyList);

                                        // Mandant
                                        SetClient(documentPropertyList);

                                        // Archivplan
                                        SetFilingPlan(documentPropertyList);

                                        // Betreff
                                        SetTopics(documentPropertyList);

                                        // Dokumentenmerkmale
                                        SetAttributes(documentPropertyList);

                                        // Bearbeiter
                                        SetEmployee(documentPropertyList);

                                        // Kenntnis
                                        SetNoticeUsers(documentPropertyList);

                                        // Bemerkung
                                        SetNote(documentPropertyList);

                                        // Autor
                                        SetAuthor(documentPropertyList);

                                        // Ereignis
                                        SetOccasion(documentPropertyList);

                                        // Aktenzeichen
                                        SetReferenceNumber(documentPropertyList);

                                        // Lehrgang
                                        SetCourseOfLecture(documentPropertyList);

                                        // Teilnehmer
                                        SetPerson(documentPropertyList);

                                        // Fundstelle
                                        SetPlaceOfFinding(documentPropertyList);

                                        // Priorität
                                        SetPriority(documentPropertyList);

                                        Tracer.SetMethodReturnValue(traceMethod, documentPropertyList);
                                        return documentPropertyList;
                                }
                                catch (Exception ex)
                                {
                                        // Any failure is traced and rethrown. ArchiveDocumentToDms
                                        // then treats it as a failed store and shows the failure
                                        // message.
                                        Tracer.Error(Namespace.TraceCategory, ex);
                                        throw;
                                }
                        }
                }

                /// <summary>
                /// Writes PRIORITAET only when a priority matching the selected ID has a
                /// description; otherwise the key is left out.
                /// </summary>
                private void SetPriority(Dictionary<string, string> propertyList)
                {
                        // FirstOrDefault returns null when nothing is selected or the ID is not in
                        // the list, which the check below handles.
                        var selectedPriority = _associationMaskPresentation.Priorities.FirstOrDefault(p => p.ID == _associationMaskPresentation.SelectedPriority);
                        if (selectedPriority != null && !string.IsNullOrEmpty(selectedPriority.Description))
                        {
                                propertyList.Add("PRIORITAET", selectedPriority.Description);
                        }
                }

                /// <summary>
                /// Writes FUNDSTELLE from the selected source's description, and only when that
                /// description is not empty.
                /// </summary>
                private void SetPlaceOfFinding(Dictionary<string, string> propertyList)
                {
                        var selectedPlaceOfFinding = _associationMaskPresentation.PlacesOfFindings.FirstOrDefault(p => p.ID == _associationMaskPresentation.SelectedPlaceOfFinding);
                        if (selectedPlaceOfFinding != null && !string.IsNullOrEmpty(selectedPlaceOfFinding.Description))
                        {
                                propertyList.Add("FUNDSTELLE", selectedPlaceOfFinding.Description);
                        }
                }

                /// <summary>
                /// Looks up the selected participant and delegates to the public SetPerson. If no
                /// participant matches, no PERSON keys are written at all.
                /// </summary>
                private void SetPerson(Dictionary<string, string> propertyList)
                {
                        var selectedPerson = _associationMaskPresentation.Persons.FirstOrDefault(p => p.ID == _associationMaskPresentation.SelectedPerson);
                        if (selectedPerson != null)
                        {
                                SetPerson(propertyList, selectedPerson);
                        }
                }

                /// <summary>
                /// Looks up the selected course and delegates to SetLehrgang. If no course matches,
                /// no LEHRGANG keys are written.
                /// </summary>
                private void SetCourseOfLecture(Dictionary<string, string> propertyList)
                {
                        var selectedCourseOfLecture = _associationMaskPresentation.CoursesOfLectures.FirstOrDefault(c => c.ID == _associationMaskPresentation.SelectedCourseOfLecture);
                        if (selectedCourseOfLecture != null)
                        {
                                SetLehrgang(propertyList, selectedCourseOfLecture);
                        }
                }

                /// <summary>
                /// Copies the reference-number parts into the AKTENZEICHEN and AZ_ keys. Each key
                /// is written only when its guarding value is not empty. If no reference-number
                /// object is selected, none of these keys are written.
                /// </summary>
                private void SetReferenceNumber(Dictionary<string, string> propertyList)
                {
                        var selectedReferenceNumberObject = _associationMaskPresentation.SelectedReferenceNumberObject;
                        if (selectedReferenceNumberObject != null)
                        {
                                if (!string.IsNullOrEmpty(selectedReferenceNumberObject.ReferenceNumber))
                                {
                                        propertyList.Add("AKTENZEICHEN", selectedReferenceNumberObject.ReferenceNumber);
                                }

                                if (!string.IsNullOrEmpty(selectedReferenceNumberObject.ReferenceNumber))
                                {
                                        propertyList.Add("AZ_BEZEICHNUNG", selectedReferenceNumberObject.Description);
                                }

                                if (!string.IsNullOrEmpty(selectedReferenceNumberObject.AreaNumber))
                                {
                                        propertyList.Add("AZ_BEREICHNR", selectedReferenceNumberObject.AreaNumber);
                                }

                                if (!string.IsNullOrEmpty(selectedReferenceNumberObject.Area))
                                {
                                        propertyList.Add("AZ_BEREICH", selectedReferenceNumberObject.Area);
                                }

                                if (!string.IsNullOrEmpty(selectedReferenceNumberObject.AdditionalInformation))
                                {
                                        propertyList.Add("AZ_ZUSATZ", selectedReferenceNumberObject.AdditionalInformation);
                                }

                                if (!string.IsNullOrEmpty(selectedReferenceNumberObject.Year))
                                {
                                        propertyList.Add("AZ_JAHR", selectedReferenceNumberObject.Year);
                                }
                        }
                }

                /// <summary>
                /// Writes the EREIGNIS_ keys for the selected event. Each key is guarded by a
                /// non-empty check, and no keys are written if no event matches the selected ID.
                /// </summary>
                private void SetOccasion(Dictionary<string, string> propertyList)
                {
                        var selectedOccasion = _associationMaskPresentation.Occasions.FirstOrDefault(o => o.ID == _associationMaskPresentation.SelectedOccasion);
                        if (selectedOccasion != null)
                        {
                                if (!string.IsNullOrEmpty(selectedOccasion.Shortname))
                                {
                                        propertyList.Add("EREIGNIS_KÜRZEL", selectedOccasion.Shortname);
                                }

                                if (!string.IsNullOrEmpty(selectedOccasion.Year))
                                {
                                        propertyList.Add("EREIGNIS_JAHR", selectedOccasion.Year);
                                }

                                if (!string.IsNullOrEmpty(selectedOccasion.Committee))
                                {
                                        propertyList.Add("EREIGNIS_GREMIUM", selectedOccasion.Committee);
                                }

                                if (!string.IsNullOrEmpty(selectedOccasion.Type))
                                {
                                        propertyList.Add("EREIGNIS_TYP", selectedOccasion.Type);
                                }
                        }
                }

                /// <summary>
                /// Writes AUTOR_BEZ from the selected author's long name, and only when that name
                /// is not empty.
                /// </summary>
                private void SetAuthor(Dictionary<string, string> propertyList)
                {
                        var selectedDmsAuthor = _associationMaskPresentation.DmsAuthors.FirstOrDefault(a => a.ID == _associationMaskPresentation.SelectedDmsAuthor);
                        if (selectedDmsAuthor != null && !string.IsNullOrEmpty(selectedDmsAuthor.Longname))
                        {
                                propertyList.Add("AUTOR_BEZ", selectedDmsAuthor.Longname);
                        }
                }

                /// <summary>
                /// Stores the note in two forms: BEMERKUNG holds a header line followed by the
                /// note, and BEMERKUNG_VIEW holds the note exactly as entered. BEMERKUNG_VORHANDEN
                /// is set to "1". With an empty note none of the three keys are written.
                /// </summary>
                private void SetNote(Dictionary<string, string> propertyList)
                {
                        string note = _associationMaskPresentation.Note;
                        if (!string.IsNullOrEmpty(note))
                        {
                                // The header is the current user's long name and DateTime.Now in
                                // brackets, followed by a line break and the note. The date and
                                // time use the current culture's default format.
                                propertyList.Add("BEMERKUNG", "[" + SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + note);
                                propertyList.Add("BEMERKUNG_VORHANDEN", "1");
                                propertyList.Add("BEMERKUNG_VIEW", note);
                        }
                }

                /// <summary>
                /// Writes KENNTNIS_BEZ with the selected users as one string. Null and empty both
                /// leave the key out.
                /// </summary>
                private void SetNoticeUsers(Dictionary<string, string> propertyList)
                {
                        string selectedNotice = _associationMaskPresentation.SelectedNoticeUsersAsString;
                        if (selectedNotice != null)
                        {
                                if (!string.IsNullOrEmpty(selectedNotice))
                                {
                                        propertyList.Add("KENNTNIS_BEZ", selectedNotice);
                                }
                        }
                }

                /// <summary>
                /// Always writes ERLEDIGUNG_BEZ, using an empty string when no editor matches the
                /// selected ID.
                /// </summary>
                private void SetEmployee(Dictionary<string, string> propertyList)
                {
                        var selectedDmsUser = _associationMaskPresentation.DmsUsers.FirstOrDefault(u => u.ID == _associationMaskPresentation.SelectedDmsUser);
                        propertyList.Add("ERLEDIGUNG_BEZ", selectedDmsUser != null ? selectedDmsUser.Longname : string.Empty);
                }

                /// <summary>
                /// Writes the document status, the dates with their check flags, creator data and
                /// the template flag. Each optional date adds a _DATUM key only when set, while its
                /// _CHECK flag is always written as "1" or "0".
                /// </summary>
                private void SetAttributes(Dictionary<string, string> propertyList)
                {
                        var selectedDocumentStatus = _associationMaskPresentation.DocumentStatus.FirstOrDefault(ds => ds.ID == _associationMaskPresentation.SelectedDocumentStatus);
                        // DOKU_STATUS is always present, and it is empty when no status matches
                        // the selected ID.
                        propertyList.Add("DOKU_STATUS", selectedDocumentStatus != null ? selectedDocumentStatus.Description : string.Empty);

                        if (_associationMaskPresentation.DocumentDate != null)
                        {
                                // DOKU_DATUM has no paired check flag, unlike the other dates
                                // below. All dates are formatted with ToShortDateString and so
                                // follow the current culture.
                                propertyList.Add("DOKU_DATUM", Convert.ToDateTime(_associationMaskPresentation.DocumentDate).ToShortDateString());
                        }

                        // Wiedervorlage Datum und Soll-Wert
                        if (_associationMaskPresentation.ReminderDate != null)
                        {
                                // For example, a set reminder date adds WV_DATUM with that date
                                // and WV_CHECK "1". Without a date only WV_CHECK "0" is written.
                                propertyList.Add("WV_DATUM", Convert.ToDateTime(_associationMaskPresentation.ReminderDate).ToShortDateString());
                                propertyList.Add("WV_CHECK", "1");
                        }
                        else
                        {
                                propertyList.Add("WV_CHECK", "0");
                        }

                        // Löschen am Datum und Soll-Wert
                        if (_associationMaskPresentation.DocumentDeleteDate != null)
                        {
                                propertyList.Add("LOESCH_DATUM", Convert.ToDateTime(_associationMaskPresentation.DocumentDeleteDate).ToShortDateString());
                                propertyList.Add("LOESCH_CHECK", "1");
                        }
                        else
                        {
                                propertyList.Add("LOESCH_CHECK", "0");
                        }

                        // Erstellungszeitpunkt/-datum, Erstelleranmeldename
                        AddAttributesCreationDateTime(propertyList);
                        // The creator name comes from the archive access controller at archive
                        // time, not from any field on the mask.
                        propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());

                        // Dokument Eingang - Datum und Soll-Wert
                        if (_associationMaskPresentation.DateOfInboundCommunication != null)
                        {
                                propertyList.Add("PE_DATUM", Convert.ToDateTime(_associationMaskPresentation.DateOfInboundCommunication).ToShortDateString());
                                propertyList.Add("PE_CHECK", "1");
                        }
                        else
                        {
                                propertyList.Add("PE_CHECK", "0");
                        }

                        /*
                        Dokument Ausgang - Datum und Soll-Wert
                        Sicherung der Readonly Informationen erfolgt ebenfalls mit dem Dokument Ausgang - Datum und Soll-Wert
                        */
                        if (_associationMaskPresentation.DateOfOutboundCommunication != null)
                        {
                                // READONLY_CHECK always follows PA_CHECK: it is "1" exactly when
                                // an outbound date is set.
                                propertyList.Add("PA_DATUM", Convert.ToDateTime(_associationMaskPresentation.DateOfOutboundCommunication).ToShortDateString());
                                propertyList.Add("PA_CHECK", "1");
                                propertyList.Add("READONLY_CHECK", "1");
                        }
                        else
                        {
                                propertyList.Add("PA_CHECK", "0");
                                propertyList.Add("READONLY_CHECK", "0");
                        }

                        // Vorlage
                        propertyList.Add("VORLAGE", _associationMaskPresentation.TemplateCheck ? "1" : "0");
                }

                /// <summary>
                /// Writes the topic-rule description as BETREFF_EXT, the topic extension as WI_BEZ
                /// and the topic as BETREFF. Each key is written only when its value is not empty.
                /// </summary>
                private void SetTopics(Dictionary<string, string> propertyList)
                {
                        // Betreff / Zusatzbetreff
                        var topicExtension = _associationMaskPresentation.TopicExtension;

                        // Regel
                        var selectedTopicRule = _associationMaskPresentation.TopicRules.FirstOrDefault(tr => tr.ID == _associationMaskPresentation.SelectedTopicRule);
                        // The rule is matched by the selected rule ID, the same lookup
                        // CallValidationExtenders uses.
                        if (selectedTopicRule != null && !string.IsNullOrEmpty(selectedTopicRule.Description))
                        {
                                propertyList.Add("BETREFF_EXT", selectedTopicRule.Description);
                        }

                        if (!string.IsNullOrEmpty(topicExtension))
                        {
                                propertyList.Add("WI_BEZ", topicExtension);
                        }

                        var topic = _associationMaskPresentation.Topic;
                        if (topic != null && !string.IsNullOrEmpty(topic))
                        {
                                propertyList.Add("BETREFF", topic);
                        }
                }

                /// <summary>
                /// Writes the filing plan's area, folder and register. The area keys are always
                /// present. Folder and register keys are written only when a matching entry has a
                /// description.
                /// </summary>
                private void SetFilingPlan(Dictionary<string, string> propertyList)
                {
                        // Bereich, Ordner und Register
                        var selectedBereich = _associationMaskPresentation.Bereich.FirstOrDefault(b => b.ID == _associationMaskPresentation.SelectedBereich);
                        var selectedOrdner = _associationMaskPresentation.Ordner.FirstOrDefault(o => o.ID == _associationMaskPresentation.SelectedOrdner);
                        var selectedRegister = _associationMaskPresentation.Register.FirstOrDefault(r => r.ID == _associationMaskPresentation.SelectedRegister);

                        // The area's description is taken from Description_Dms, while folder and
                        // register use Description.
                        propertyList.Add("ARP_BEREICH_ID", selectedBereich != null ? selectedBereich.ID : string.Empty);
                        propertyList.Add("ARP_BEREICH_BEZ", selectedBereich != null ? selectedBereich.Description_Dms : string.Empty);

                        // Folder ID and description are written together or not at all, so the
                        // archive never receives a folder ID without its description.
                        if (selectedOrdner != null && !string.IsNullOrEmpty(selectedOrdner.Description))
                        {
                                propertyList.Add("ARP_ORDNER_ID", selectedOrdner.ID);
                                propertyList.Add("ARP_ORDNER_BEZ", selectedOrdner.Description);
                        }

                        if (selectedRegister != null && !string.IsNullOrEmpty(selectedRegister.Description))
                        {
                                propertyList.Add("ARP_REGISTER_ID", selectedRegister.ID);
                                propertyList.Add("ARP_REGISTER_BEZ", selectedRegister.Description);
                        }
                }

                /// <summary>
                /// Writes MANDANT_ID, MANDANT_NR and MANDANT_BEZ for the selected client. If no
                /// client matches the selected ID, none of the three keys are written.
                /// </summary>
                private void SetClient(Dictionary<string, string> propertyList)
                {
                        var keyValuePair = _associationMaskPresentation.Clients.FirstOrDefault(c => c.ID == _associationMaskPresentation.SelectedClientId);
                        // The values are added as they are, with no empty-string substitution.
                        if (keyValuePair != null)
                        {
                                propertyList.Add("MANDANT_ID", keyValuePair.ID);
                                propertyList.Add("MANDANT_NR", keyValuePair.Number);
                                propertyList.Add("MANDANT_BEZ", keyValuePair.Description);
                        }
                }

                /// <summary>
                /// Detaches the presentation from the rules engine before the base class finishes
                /// termination.
                /// </summary>
                protected override void OnTerminated()
                {
                        // Tests the fields rather than the properties. If the mask was never
                        // shown, termination does not create an engine or a presentation just to
                        // remove one from the other.
                        if (_rulesEngine != null && _associationMaskPresentation != null)
                        {
                                _rulesEngine.RemoveTarget(_associationMaskPresentation);
                        }

                        // The base termination runs last, after this provider's own cleanup.
                        base.OnTerminated();
                }
        }
}
