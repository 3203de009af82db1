/*
 * Provides the shared base for adapters around an open Office document. Derived classes supply the
 * native members, and this class adds guarded saving, custom-property writing, window captions,
 * link updates and a metadata request. The Guard methods check their arguments and call
 * PerformGuardedSaveAction. That method repeats PerformBasicSaveAction, pausing after each
 * failure, until one attempt succeeds or the summed pauses exceed a limit, and then checks the
 * file's write time for modified documents. The settings service, the type converter and both
 * retry values are resolved lazily and cached in fields. ProvideNativeDocumentMetadata stores a
 * flag from BsOfficeAdapter and then asks an optional visualizer service to call back
 * DeliverDocumentMetadata.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Office = Microsoft.Office.Core;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Derived adapters supply the native document object, the paths, Save, SaveAs, Close and
    /// DocumentProperties. They are expected to route their native save calls through the protected
    /// Guard methods, so that every save gets the same retry and timestamp handling.
    /// </summary>
    public abstract class DocumentAdapterBase : AdapterBase, IOfficeDocumentAdapter
    {
        /// <summary>
        /// Fallback pause in milliseconds between two save attempts, passed to Thread.Sleep. It is
        /// used only when the configured SaveDelayBeforeRetry is zero.
        /// </summary>
        private const int DefaultSaveDelayBeforeRetry = 250;
        /// <summary>
        /// Fallback cap in milliseconds on the summed retry pauses, used when the configured
        /// MaxSaveDelayDuration is zero. With both defaults, 250 and 2000, the save loop runs at
        /// most nine attempts: after the eighth failure the sum is 2000, which still passes the
        /// &lt;= test; after the ninth it is 2250.
        /// </summary>
        private const int DefaultMaxSaveDelayDuration = 2000;

        #region fields

        /// <summary>
        /// Cached settings service. It stays null until SettingsService first resolves it, and
        /// again after any lookup that returned null.
        /// </summary>
        private IOiSettingsService _oiSettingsService;
        /// <summary>
        /// Cached retry pause in milliseconds. Zero means "not read yet", so a configured zero is
        /// never kept and is replaced by the default on first access.
        /// </summary>
        private int _saveDelayBeforeRetry;
        /// <summary>
        /// Cached upper bound for the summed retry pauses. Like the pause, zero marks an unread
        /// value.
        /// </summary>
        private int _maxSaveDelayDuration;
        /// <summary>
        /// Cached type converter, filled on the first access to TypeConverter.
        /// </summary>
        private IDmsTypeConverter _typeConverter;

        #endregion

        #region IOfficeDocumentAdapter

        /// <summary>
        /// Event, das ausgelöst wird, wenn der Adapter disposed wird.
        /// </summary>
        /// <remarks>Dieses Event wird ggf. auch von der Ursprungsapplikation ausgelöstund danach von DmsOiController im entsprechenden Document-Adapter ausgelöst.</remarks>
        public abstract event EventHandler Disposed;

        /// <summary>
        /// Computing entity for the native Word-Application-object.
        /// </summary>
        public abstract IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        /// <summary>
        /// Computing entity for the native Word-document-object.
        /// </summary>
        /// <remarks>The type of the native document-object depends on the Office-file format!</remarks>
        public abstract object NativeDocument { get; set; }

        /// <summary>
        /// Full path of the active Word-document.
        /// </summary>
        public abstract string FullPath { get; }

        /// <summary>
        /// Name of the active Word-document.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Full filename of the active Word-document.
        /// </summary>
        public abstract string FullFileName { get; }

        /// <summary>
        /// Status that determines whether there are changes in the document or not.
        /// </summary>
        public abstract bool Modified { get; set; }

        /// <summary>
        /// Indicator whether the document from the Word-application-container 
        /// is open as read-only.
        /// </summary>
        public abstract bool ReadOnly { get; }

        /// <summary>
        /// Indicator whether the document from the Word-application-container  
        /// contains VBA-macros or not.
        /// </summary>
        public abstract bool HasMacros { get; }

        /// <summary>
        /// Saves the document from the Word-application-container  under a new name and path.
        /// </summary>
        /// <param name="saveFullName">The path and the name of the target document from the Word-application-container .</param>
        /// <param name="beAwareOfMacros">Signalizes that Word-macros should be considered (default <c>false</c>).</param>
        public abstract void SaveAs(string saveFullName, bool beAwareOfMacros = false);

        /// <summary>
        /// Wrapping of the original Save-method.
        /// </summary>
        public abstract void Save();

        /// <summary>
        /// Wrapping of the original Close-method.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Determines the file-extension of the active Word-document.
        /// </summary>
        /// <returns>An instance of the requested file-extension.</returns>
        public abstract string GetDocumentSaveExtension();

        /// <summary>
        /// Enables or disables the events of the active Word-document.
        /// </summary>
        /// <param name="enableEvents">Flag, whether events should switched on <c>true</c> or off <c>false</c>.</param>
        public abstract void ToggleEvents(bool enableEvents);

        #region document-properties

        /// <summary>
        /// Gets a long business property value.
        /// </summary>
        /// <param name="propertyName">Office-property name.</param>
        /// <param name="propertyProcessed">Flag whether the office-property given shall be processed.</param>
        /// <returns>The business property information.</returns>
        public abstract string GetProperty(string propertyName, out bool propertyProcessed);

        #endregion

        #region document-fields

        /// <summary>
        /// Gets a document-field value.
        /// </summary>
        /// <param name="fieldName">Office-field name.</param>
        /// <param name="fieldProcessed">Flag whether the office-field given shall be processed.</param>
        /// <returns>The document-field information.</returns>
        public virtual string GetField(string fieldName, out bool fieldProcessed)
        {
            // The base reports every field as processed and returns an empty value. Adapters that
            // read real document fields override this, and the out flag must be assigned on every
            // path.
            fieldProcessed = true;

            return string.Empty;
        }

        #endregion

        #region document-links

        /// <summary>
        /// Creates dynamic document-links of type INCLUDETEXT and NOTEREF.
        /// </summary>
        /// <remarks>
        /// For each content-reference the only supported document-link-type is 'INCLUDETEXT' 
        /// which is researched from DMS in coding language VBA.
        /// For each summary/annotation two document-links are created: 'NOTEREF + INCLUDETEXT'.
        /// </remarks>
        /// <param name="displayName">Display-name of <see cref="IOfficeDocumentLink"/> for UI visualization to be created.</param>
        /// <param name="address">Full screen address of <see cref="IOfficeDocumentLink"/> for Office-addressing to be created.</param>
        /// <param name="tooTipText">Tooltip text.</param>
        public virtual void CreateDocumentLink(string displayName, string address, string tooTipText)
        {
            // The base only validates its arguments and creates nothing. Overrides can call it
            // first to get the same checks. The tooltip text is not checked and may be null or
            // empty.
            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "NO display-name given!");
            }

            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address", "NO address given!");
            }
        }

        /// <summary>
        /// Gets all existing document-links of the active document.
        /// </summary>
        /// <param name="predicate">The criteria, whether an document-link should be provided or not.</param>
        /// <returns>Read-only-collection of existing document-links (or an empty colleciton, if NO document-links were found or the application is NOT supported).</returns>
        public virtual IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(
                  Func<IOfficeDocumentLinkAdapter, bool> predicate)
        {
            // The base ignores the predicate and returns an empty collection. Callers of an
            // adapter that does not override this therefore receive no links.
            return new List<IOfficeDocumentLinkAdapter>().AsReadOnly();
        }

        /// <summary>
        /// Updates existing document-links of the active document.
        /// </summary>
        /// <param name="documentLinks">The set of document-links to be updated.</param>
        /// <remarks>
        /// Update of all modified document-links is done for PlainText, INCLUDETEXT 
        /// in file format: 'docx, doc, odf'.
        /// Update of all modified document-links is done for Table (for use-case 'annotation-tables') 
        /// in file format: 'docx, doc'.
        /// </remarks>
        public virtual void UpdateDocumentLinks(IReadOnlyCollection<IOfficeDocumentLinkAdapter> documentLinks)
        {
            // A null set throws. An empty set only opens a recorder scope that logs a count of 0
            // and then ends.
            if (documentLinks == null)
            {
                throw new ArgumentNullException("documentLinks", "NO document-links given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Communication, BaseAdaptersModule.UpdateDocumentLinks, 
                string.Format("doc-links count = {0}", documentLinks.Count), instance: this))
            {
                // Only links whose Modified flag is set reach DoUpdateOfModifiedLink. Unmodified
                // links are skipped without a log entry, and the links are handled in the
                // collection's enumeration order.
                foreach (var documentLink in documentLinks)
                {
                    if (documentLink.Modified)
                    {
                        scope.RecordInformation(string.Format("updating MODIFIED link '{0}'...", documentLink.DisplayName));

                        // do the actual handling in specialized method...
                        DoUpdateOfModifiedLink(documentLink);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets the caption of the document.
        /// </summary> 
        /// <param name="caption">The caption to be set to the document, that may be <c>null</c> or empty.</param>
        public virtual void SetCaption(string caption)
        {
            // caption may be null or empty!

            try
            {
                // Captions are written only for applications other than OpenOffice and Word, and
                // only once a native document is attached. For Word, OpenOffice or a missing
                // document the call returns without doing anything.
                if ((ApplicationAdapter.Application != OiApplication.OpenOffice)
                    && (ApplicationAdapter.Application != OiApplication.Word)
                    && (NativeDocument != null))
                {
                    dynamic dynamicWindows = null;

                    try
                    {
                        // The native document is accessed late-bound through dynamic, so its type
                        // may differ per Office format. A member missing at run time raises an
                        // exception that the outer handler deals with.
                        dynamic dynamicNativeDocument = NativeDocument;

                        dynamicWindows = dynamicNativeDocument.Windows;

                        // A null or empty Windows collection is skipped. Otherwise every window of
                        // the document receives the same caption, including a null or empty one.
                        if ((dynamicWindows != null) && (dynamicWindows.Count > 0))
                        {
                            foreach (dynamic window in dynamicWindows)
                            {
                                window.Caption = caption;

                                // Each window is passed to Nar right after its caption is set. A
                                // window whose caption assignment throws is not passed to Nar,
                                // because control leaves the loop.
                                Nar((object)window);
                            }
                        }
                    }
                    finally
                    {
                        // The finally block passes the collection to Nar even if reading Windows
                        // or setting a caption threw. If Windows was never read, Nar receives
                        // null.
                        Nar((object)dynamicWindows);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions for which IsSystemException is true are rethrown. Any other failure
                // while setting captions is swallowed without logging, so a caption that fails to
                // apply leaves no trace.
                if (ex.IsSystemException())
                {
                    // handle SystemExceptions as usual!
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the several document-properties of the active document.
        /// </summary>
        /// <param name="officeProperties">Office-properties of the currently active document to be set.</param>
        /// <param name="useDocumentVariables">Flag, whether document-variables should be used or not.</param> 
        /// <exception cref="ArgumentNullException">Gets thrown, if <paramref name="officeProperties"/> is <c>null</c>.</exception>
        public virtual void SetDocumentProperties(
                            IReadOnlyDictionary<string, OiDocumentProperty> officeProperties, 
                            bool useDocumentVariables)
        {
            if (officeProperties == null)
            {
                throw new ArgumentNullException("officeProperties", "NO Office-properties given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                       Reasons.Communication, BaseAdaptersModule.SetDocumentProperties,
                       string.Format("count = {0} | useDocVar = {1}", officeProperties.Count, useDocumentVariables), instance: this))
            {
                // The dictionary keys are not used. Each value carries both its DMS name and its
                // Office name together with the value to write.
                foreach (var officeProperty in officeProperties.Values)
                {
                    scope.RecordInformation(string.Format("processing doc-prop {0}", officeProperty.DmsPropertyName));

                    // One flag chooses the target for all properties in the call. With the flag
                    // set, properties go to AddOrUpdateDocumentVariable, which does nothing in the
                    // base. Otherwise they become custom document properties of the abstract
                    // DocumentProperties.
                    if (useDocumentVariables)
                    {
                        // use document-variables...
                        this.AddOrUpdateDocumentVariable(officeProperty);
                    }
                    else
                    {
                        // DocumentProperties is read again for every property and handed to
                        // AddOrUpdateCustomDocumentProperty. That method swallows and logs
                        // non-system failures, so one bad property does not stop the loop.
                        this.AddOrUpdateCustomDocumentProperty(officeProperty, this.DocumentProperties);
                    }

                    // The first log line uses the DMS name and this one uses the Office name, so
                    // the trace shows both names of each property.
                    scope.RecordInformation(string.Format("doc-prop HANDLED = {0}", officeProperty.OfficePropertyName));
                }
            }
        }

        /// <summary>
        /// Updates document-properties of all fields that were inserted before.
        /// </summary>
        public virtual void UpdateDocumentPropertyFields()
        {
        }

        /// <summary>
        /// Deletes the currently active document.
        /// </summary>
        public virtual void Delete()
        {
        }

        #region IDisposable (implementation)

        /// <summary>
        /// Dispose/Clean up all (relevant) sources.
        /// </summary>
        public abstract void Dispose();

        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Common settings-service.
        /// </summary>
        /// <remarks>NOT initialied in CTOR, so it is initialized on demand...</remarks>
        protected IOiSettingsService SettingsService
        {
            get 
            {
                // Resolved from DmsServiceProvider on first use and cached. If the provider
                // returns null, the lookup is repeated on the next access instead of caching null.
                if (_oiSettingsService == null)
                {
                    _oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>();
                }

                return _oiSettingsService; 
            }
        }

        /// <summary>
        /// Type converter for conversion of .NET-values to OLE Automation types.
        /// </summary>
        /// <remarks>NOT initialied in CTOR, so it is initialized on demand...</remarks>
        protected IDmsTypeConverter TypeConverter
        {
            // Same lazy pattern in one expression: the null-coalescing assignment keeps the cached
            // converter or stores a newly resolved one, and it also retries after a null result.
            get { return _typeConverter = _typeConverter ?? DmsServiceProvider.GetService<IDmsTypeConverter>(); }
        }

        /// <summary>
        /// Tests whether the native document object is initialized or not.
        /// </summary>
        protected bool NativeDocumentMetadataProvided { get; set; }

        #region document-properties

        /// <summary>
        /// Office document-properties of the currently active document.
        /// </summary>
        /// <remarks>Specializations have to provide access to valid instance of the native document-properties for each Office application separately!</remarks>
        protected abstract Office.DocumentProperties DocumentProperties { get; }

        #endregion

        #endregion

        #region methods

        /// <summary>
        /// Writes (or updates if existing) a new document variable into the currently active Word-document.
        /// </summary>
        /// <param name="dmsDocumentProperty">The document-property to be added.</param>
        /// <remarks>Method has to be overridden in decendant (PowerPoint, Word, Excel or Outlook respectively) to handle specialized settings for the metadata!</remarks>
        protected virtual void AddOrUpdateDocumentVariable(OiDocumentProperty dmsDocumentProperty)
        {
        }

        /// <summary>
        /// Generic save-action protector that encapsulates BASIC protection concept for document-modifying actions.
        /// </summary>
        /// <param name="saveAction">The save-action to be performed (that may be prepared).</param>
        /// <exception cref="ArgumentNullException">Gets thrown, if <paramref name="saveAction"/> is <c>null</c>.</exception>
        protected void GuardSaveAction(Action saveAction)
        {
            // A null action throws before any scope is opened, so nothing is recorded for that
            // call.
            if (saveAction == null)
            {
                throw new ArgumentNullException("saveAction", "NO save-action given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Communication, BaseAdaptersModule.GuardSaveAction, instance: this))
            {
                // Only the plain save slot is filled, so PerformBasicSaveAction takes its first
                // branch. The null target name appears only in traces and in the error message,
                // where FullFileName is used instead.
                this.PerformGuardedSaveAction(saveAction, null, null, null, false, false);

                scope.RecordInformation("save-action PERFORMED!");
            }
        }

        /// <summary>
        /// Generic save-as-action protector that encapsulates BASIC protection concept for document-modifying actions.
        /// </summary>
        /// <param name="saveAsAction">The 'save-as' action to be performed (that may be prepared).</param>
        /// <param name="saveFullName">Full path of the target document.</param>
        /// <param name="beAwareOfMacros">flag whether macros should be considered or not.</param>
        /// <exception cref="ArgumentNullException">Gets thrown, if <paramref name="saveAsAction"/> or <paramref name="saveFullName"/> is <c>null</c>.</exception>
        protected void GuardSaveAsAction(Action<string, bool> saveAsAction, string saveFullName, bool beAwareOfMacros)
        {
            if (saveAsAction == null)
            {
                throw new ArgumentNullException("saveAsAction", "NO save-as-action given!");
            }

            // A null or empty target name is rejected before any attempt, because the save-as
            // delegate receives the name unchanged.
            if (string.IsNullOrEmpty(saveFullName))
            {
                throw new ArgumentNullException("saveFullName", "NO target-filename for save-as given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Communication, BaseAdaptersModule.GuardSaveAsAction,
                               string.Format("target for save-as: {0} | (WITHOUT locale)", saveFullName), instance: this))
            {
                // Uses the two-argument save-as slot with the locale flag off. The timestamp check
                // that follows still reads FullFileName, not saveFullName.
                this.PerformGuardedSaveAction(null, saveAsAction, null, saveFullName, beAwareOfMacros, false);

                scope.RecordInformation(string.Format("save-as-action for '{0}' PERFORMED!", saveFullName));
            }
        }

        /// <summary>
        /// Next version of GuardSaveAsAction .
        /// </summary>
        /// <param name="saveAsAction">The 'save-as' action to be performed (that may be prepared).</param>
        /// <param name="saveFullName">Full path of the target document.</param>
        /// <param name="beAwareOfMacros">flag whether macros should be considered or not.</param>
        /// <param name="local">flag whether locale should be considered or not.</param>
        /// <exception cref="ArgumentNullException">Gets thrown, if <paramref name="saveAsAction"/> or <paramref name="saveFullName"/> is <c>null</c>.</exception>
        protected void GuardSaveAsAction(Action<string, bool, bool> saveAsAction, string saveFullName, bool beAwareOfMacros, bool local)
        {
            // Performs the same checks as the other overload. Only the delegate shape differs,
            // because this one also takes the locale flag.
            if (saveAsAction == null)
            {
                throw new ArgumentNullException("saveAsAction", "NO save-as-action given!");
            }

            if (string.IsNullOrEmpty(saveFullName))
            {
                throw new ArgumentNullException("saveFullName", "NO target-filename for save-as given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Communication, BaseAdaptersModule.GuardSaveAsAction,
                               string.Format("target for save-as: {0} | local = {1}", saveFullName, local), instance: this))
            {
                // Uses the third delegate slot, so PerformBasicSaveAction also forwards the local
                // flag to the native call.
                this.PerformGuardedSaveAction(null, null, saveAsAction, saveFullName, beAwareOfMacros, local);

                scope.RecordInformation(string.Format("save-as-action for '{0}' PERFORMED!", saveFullName));
            }
        }

        /// <summary>
        /// Provides the relevant metadata of the native document that is to be managed by some AddIn-use-case.
        /// </summary>
        /// <param name="application">com-object that represents the Office application.</param>
        /// <param name="applicationType">numerical representation  of the Office application.</param>
        /// <exception cref="ArgumentNullException">Gets thrown if <paramref name="application"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Gets thrown if <paramref name="applicationType"/> is NOT valid.</exception>
        /// <remarks>
        /// Access to valid instance of the native document-properties is managed by each specialized Office-application-specific class. 
        /// Native document-metadata is requested from common BarcodeSeparation-AddIn. 
        /// Common BarcodeSeparation-AddIn actually provides metadata-fields for file-types of type word-text. 
        /// It is NOT in the sense of the BarcodeSeparation-AddIn to provide metadata-fields 
        /// for Excel-Spreadsheets, PowerPoint-Presentations or Adobe-PDF-documents!
        /// </remarks>
        protected void ProvideNativeDocumentMetadata(dynamic application, int applicationType)
        {
            // The application object is dynamic, so the null check is the only compile-free guard
            // before late-bound member access below.
            if (application == null)
            {
                throw new ArgumentNullException("application", "NO application given!");
            }

            // Only application types 0 and 1 are accepted. Any other value throws before anything
            // is recorded or requested.
            if ((applicationType != 0)
                && (applicationType != 1))
            {
                throw new ArgumentOutOfRangeException("applicationType", string.Format("INVALID applicationId {0}", applicationType));
            }

            // application.Name is read late-bound to label the scope, so an object without a Name
            // member fails here, before BsOfficeAdapter is called.
            using (IRecorderScope communicationScope = DmsRecorder.RecordScope(Reasons.Communication, BaseAdaptersModule.ProvideNativeDocumentMetadata,
                       text: application.Name,
                       traceCategory: null,
                       instance: this))
            {
                // due to limitation of some design rules DocumentAdapterBase has to access specialized class BsOfficeAdapter !
                this.NativeDocumentMetadataProvided = BsOfficeAdapter.ProvideNativeDocumentMetadata(application, applicationType, this);

                // The flag returned by BsOfficeAdapter is stored before it is logged.
                // TrackDocumentMetadata then runs whether the flag is true or false, so the
                // visualizer request does not depend on the metadata having been provided.
                communicationScope.SetScopeReturnValue(string.Format("metadata provided = {0}", this.NativeDocumentMetadataProvided));

                // check services...
                this.TrackDocumentMetadata(communicationScope);
            }
        }

        /// <summary>
        /// Template-method to deliver the relevant metadata of the native document that is to be managed by some AddIn-use-case.
        /// </summary>
        /// <param name="documentMetadata">Well populated collection of document-metadata as evaluated by Barcode-Separation AddIn.</param>
        /// <remarks>
        /// Actually, the metadata, delivered by Barcode-Separation AddIn contains values dor following file-extensions are handled:
        /// 'doc', 'docx', 'odf'. BarcodeSeparation AddIn is NOT intended to provide such key-value-data-collection for file formats 
        /// of type Excel-Spreadsheets, PowerPoint-Presentations and Adobe-PDF!
        /// </remarks>
        protected virtual void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
        {
        }

        /// <summary>
        /// Gets the several parts of a date-time value.
        /// </summary>
        /// <param name="scope">Trace-scope, containing the current state of the evaluated date-time value.</param>
        /// <param name="dateTimeValue">The date-time value to be cut or evaluated.</param>
        /// <param name="index">Index of the date-time part that is of interest. Valid indices are 0 for date-part and 1 for time-part.</param>
        /// <returns>Requested date-part or time-part of the date-time value format.</returns>
        protected string GetDateTimePart(IRecorderScope scope, string dateTimeValue, int index)
        {
            // A null or empty input leaves the result null. A value that does not split into
            // exactly two parts yields an empty string. Callers therefore see two different "no
            // value" results.
            string result = null;

            if (scope == null)
            {
                throw new ArgumentNullException("scope", "NO trace-scope given!");
            }

            // Index 0 selects the text before the single space and 1 the text after it. Any other
            // index throws, even when the input is empty.
            if ((index != 0) && (index != 1))
            {
                throw new ArgumentOutOfRangeException("index", string.Format("INVALID date-time-index given - {0}", index));
            }

            if (!string.IsNullOrEmpty(dateTimeValue))
            {
                scope.RecordInformation(string.Format("original property-value = {0}", dateTimeValue));

                // The split uses single spaces only. For example, "D T" with index 1 returns "T",
                // while "D T PM", a doubled space or a trailing space produces three parts and
                // returns an empty string.
                string[] parts = dateTimeValue.Split(' ');

                // The split always yields at least one part, so a value without a space lands in
                // the else branch and returns empty.
                if (parts.Length == 2)
                {
                    // regular date - time format with | date == parts[0] and time == parts[1]...
                    result = parts[index];
                }
                else
                {
                    scope.RecordInformation("INVALID number of parts -> MUST be 2 for DateTime!");

                    result = string.Empty;
                }
            }
            else
            {
                scope.RecordInformation("NO input-value given!");
            }

            return result;
        }

        #region document-links

        /// <summary>
        /// Specialized method that executes the concrete call of an existing office-objects to be updated.
        /// </summary>
        /// <param name="documentLink">The particular office-document-link to be updated.</param>
        /// <remarks>
        /// Used for update of all PlainText and INCLUDETEXT-links in file formats 'docx, doc, odf'. 
        /// Is also used for update of all Table-links (for use-case 'annotation-tables') in file format 'docx, doc'.
        /// </remarks>
        protected virtual void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
        {
            // The base only rejects null links. The native update happens in overrides, so without
            // an override UpdateDocumentLinks logs each modified link but changes nothing.
            if (documentLink == null)
            {
                throw new ArgumentNullException("documentLink", "NO document-link given!");
            }
        }

        #endregion

        #endregion

        #region implementation

        #region save-logic

        /// <summary>
        /// delay time between two subsequenc save attempts...
        /// </summary>
        private int SaveDelayBeforeRetry
        {
            get 
            {
                // Read through SettingsService only while the cache is zero. A zero from the
                // settings counts as unconfigured and becomes the 250 ms default, which is then
                // cached so the settings are not read again.
                if (_saveDelayBeforeRetry == 0)
                {
                    _saveDelayBeforeRetry = this.SettingsService.OiSettings.UseCaseParameter.SaveDelayBeforeRetry;
                    if (_saveDelayBeforeRetry == 0)
                    {
                        // no valid value was configured -> apply default!
                        _saveDelayBeforeRetry = DefaultSaveDelayBeforeRetry;
                    }
                }

                return _saveDelayBeforeRetry;
            }
        }

        /// <summary>
        /// max. delay time for savings when Excel was busy...
        /// </summary>
        private int MaxSaveDelayDuration
        {
            get
            {
                // Follows the same lazy pattern. The value bounds the summed sleep time only: time
                // spent inside failed save calls is never added, so a save can take much longer in
                // wall-clock time than this limit.
                if (_maxSaveDelayDuration == 0)
                {
                    _maxSaveDelayDuration = this.SettingsService.OiSettings.UseCaseParameter.MaxSaveDelayDuration;
                    if (_maxSaveDelayDuration == 0)
                    {
                        // no valid value was configured -> apply default!
                        _maxSaveDelayDuration = DefaultMaxSaveDelayDuration;
                    }
                }

                return _maxSaveDelayDuration;
            }
        }

        /// <summary>
        /// Incremental delay  that should be performed before any save-attempt.
        /// </summary>
        private void DelayExecutionBeforeRetry()
        {
            // Sleeps for the same fixed pause after every failure. The pause itself does not grow;
            // only the caller's summed counter increases.
            Thread.Sleep(this.SaveDelayBeforeRetry);
        }

        /// <exception cref="ArgumentNullException">Gets thrown if <paramref name="fullFileName"/> is <c>null</c> or empty.</exception>
        /// <exception cref="FileNotFoundException">Gets thrown if <paramref name="fullFileName"/> is NOT existing.</exception>
        private bool CompareTargetFileTimeStamp(string fullFileName, DateTime startTimeStamp)
        {
            // Both checks throw rather than return false. A missing file therefore ends the
            // guarded save with FileNotFoundException instead of the DmsDataAccessException the
            // caller would build.
            if (string.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException("fullFileName", "NO full-filename given!");
            }

            if (!File.Exists(fullFileName))
            {
                throw new FileNotFoundException(string.Format("document '{0}' does NOT exist!", fullFileName));
            }

            var result = false;

            using (var scope = DmsRecorder.RecordScope(Reasons.Communication, BaseAdaptersModule.CompareTargetFileTimeStamp
                                                                                          , fullFileName, instance: this))
            {
                var fileInfo = new FileInfo(fullFileName);
                // Access time is only logged. The decision uses LastWriteTime, which is local time
                // like the DateTime.Now stamp the caller passes, and a write at exactly the start
                // instant counts as success because the test is >=.
                scope.RecordInformation(string.Format("file-dates: accessed = {0} | written: {1}"
                                               , fileInfo.LastAccessTime, fileInfo.LastWriteTime));

                // use write-date since Excel has locked the file while the file was created in this Add-In...
                result = fileInfo.LastWriteTime >= startTimeStamp;

                scope.SetScopeReturnValue(string.Format("didSucceed = {0}", result));
            }

            return result;
        }

        /// <summary>
        /// Specialized method realizing save-action-protection for this adapter-implementation.
        /// </summary>
        /// <param name="saveAction">The save-action to be performed (that may be prepared).</param>
        /// <param name="saveAsAction">The 'save-as' action to be performed (that may be prepared).</param>
        /// <param name="saveAsActionCulture">The 'save-as' action to be performed (that may be prepared).</param>
        /// <param name="targetFileName">full file name of the target file for 'save-as' that may be with or without local.</param>
        /// <param name="beAwareOfMacros">flag whether macros should be considered or not.</param>
        /// <param name="local">flag whether locale should be considered or not.</param>
        /// <exception cref="ArgumentException">Gets thrown, if NO save-action is specified - neither save nor save-as.</exception>
        /// <remarks>
        /// Several attempts will be performed until value of <see cref="MaxSaveDelayDuration"/> is reached.
        /// Between two attempts a basci delay will be applied.
        /// </remarks>
        private void PerformGuardedSaveAction(Action saveAction, Action<string, bool> saveAsAction , Action<string, bool, bool> saveAsActionCulture
            , string targetFileName, bool beAwareOfMacros, bool local)
        {
            // At least one delegate must be set. Callers in this class always pass exactly one,
            // and PerformBasicSaveAction uses the first non-null slot in the order save, save-as,
            // save-as with locale.
            if ((saveAction == null) && (saveAsAction == null) && saveAsActionCulture == null)
            {
                throw new ArgumentException("NO save-action specified!");
            }

            // The scope label shows the target name, which is null for plain saves.
            using (var scope = DmsRecorder.RecordScope(Reasons.Communication, BaseAdaptersModule.PerformGuardedSaveAction
                                                                                         , string.Format("targetFileName = {0}", targetFileName), instance: this))
            {
                var didSucceed = false;

                // time stamp before any save-attempt...
                var timeStampStart = DateTime.Now;

                // Summed pause time, passed by ref so each failed attempt can add its sleep. It
                // starts at zero, and the do-while runs the first attempt regardless.
                int rerunDelayDuration = 0;                
                // Captured once before the first attempt, so the check reflects the modified state
                // the document had when saving began. Unmodified documents and OpenOffice skip the
                // timestamp check entirely.
                bool checkFileTimeStamp = Modified && (ApplicationAdapter.Application != OiApplication.OpenOffice);
                scope.RecordInformation(string.Format("checkFileTimeStamp = {0}", checkFileTimeStamp));

                // Retries until an attempt succeeds or the summed pause exceeds
                // MaxSaveDelayDuration. With the defaults that means nine attempts, and even the
                // last failure is followed by a 250 ms sleep. Exceptions that IsSystemException
                // marks are not retried and leave the loop at once.
                do
                {
                    didSucceed = this.PerformBasicSaveAction(
                                    saveAction, saveAsAction, saveAsActionCulture, targetFileName, beAwareOfMacros, local, ref rerunDelayDuration);

                    // Each attempt logs its outcome and the running total, so the trace shows how
                    // many retries a save took.
                    scope.RecordInformation(string.Format("didSucceed = {0} | cumulatedDelay = {1}", didSucceed, rerunDelayDuration));
                }
                while (!didSucceed && (rerunDelayDuration <= this.MaxSaveDelayDuration));

                // extra comparison of timestamp in case of modifications...
                if (checkFileTimeStamp)
                {
                    // The check runs after the loop even when every attempt failed. For a modified
                    // document it is the timestamp, not the loop's result, that decides whether
                    // the save counts, and it always reads FullFileName.
                    didSucceed = CompareTargetFileTimeStamp(FullFileName, timeStampStart);

                    if (!didSucceed)
                    {
                        // The message names the save-as target when one was given, otherwise
                        // FullFileName, together with the start stamp. The exception is marked as
                        // root cause before it is thrown.
                        var ex = new DmsDataAccessException(string.Format("Das Dokument '{0}' ",
                                                                          string.IsNullOrEmpty(targetFileName)
                                                                              ? FullFileName
                                                                              : targetFileName) +
                                                            "konnte nicht erfolgreich gespeichert werden.\n" +
                                                            "Der Zeitstempel der Datei wurde " +
                                                            string.Format("nicht entsprechend verändert (muss 'größer' sein als {0}).",
                                                                          timeStampStart));
                        ex.IsRootCause = true; // always root-cause!

                        throw ex;
                    }
                }
                else if (!didSucceed)
                {
                    // Without the timestamp check the attempts decide: none of them saved.
                    var ex = new DmsDataAccessException(string.Format("Das Dokument '{0}' konnte nicht erfolgreich gespeichert werden.",
                                                                      string.IsNullOrEmpty(targetFileName) ? FullFileName : targetFileName));
                    ex.IsRootCause = true; // always root-cause!

                    throw ex;
                }
            }
        }

        /// <summary>
        /// Encapsulates alle kind of saving that might be performed in Office integration with Outlook, Excel, Word or PowerPoint.
        /// </summary>
        /// <param name="saveAction">The save-action to be performed (that may be prepared).</param>
        /// <param name="saveAsAction">The 'save-as' action to be performed (that may be prepared).</param>
        /// <param name="targetFileName">Full path of the target document.</param>
		/// <param name="saveAsActionCulture">The 'save-as' action to be performed (that may be prepared).</param>
		/// <param name="beAwareOfMacros">flag whether macros should be considered or not.</param>
		/// <param name="local">flag whether locale should be considered or not.</param>
        /// <param name="cumulatedDelay">cumulation of delays caused by Excel 'save' - attempts.</param>
        /// <returns><c>true</c> if actual file-write has successfully been performed, else <c>false</c>.</returns>
        private bool PerformBasicSaveAction(
                            Action saveAction, Action<string, bool> saveAsAction, Action<string, bool, bool> saveAsActionCulture
                            , string targetFileName, bool beAwareOfMacros, bool local, ref int cumulatedDelay)
        {
            // Returns true only when the chosen delegate ran without throwing. Non-system failures
            // return false and add one pause to cumulatedDelay.
            bool didSucceed = false;

            // The scope text records only whether each delegate is set, as OK or <null>, and never
            // the delegates themselves.
            using (var scope = DmsRecorder.RecordScope(
                                        Reasons.Communication, BaseAdaptersModule.PerformBasicSaveAction,
                                          string.Format("saveAction = {0} | saveAsAction = {1}",
                                             (saveAction != null) ? "OK" : "<null>", (saveAsAction != null) ? "OK" : "<null>") +
                                          string.Format(" | saveAsActionCulture = {0} | targetFileName = {1}", 
                                             (saveAsActionCulture != null) ? "OK" : "<null>", targetFileName), null, this))
            {
                try
                {
                    int scenario;

                    // The branch order fixes precedence: a plain save wins over save-as, which
                    // wins over save-as with locale. The scenario number 1, 2 or 3 is only logged.
                    if (saveAction != null)
                    {
                        saveAction();
                        scope.RecordInformation("native Save called!");

                        scenario = 1;
                    }
                    else
                    {
                        if (saveAsAction != null)
                        {
                            saveAsAction(targetFileName, beAwareOfMacros);
                            scope.RecordInformation("native SaveAs called!");

                            scenario = 2;
                        }
                        else
                        {
                            // Scenario 3 is reached when both earlier delegates are null.
                            // PerformGuardedSaveAction has already ensured that one delegate is
                            // set, so the locale delegate is the one that runs here.
                            if (saveAsActionCulture != null)
                            {
                                saveAsActionCulture(targetFileName, beAwareOfMacros, local);
                            }

                            scope.RecordInformation("native SaveAs called!");

                            scenario = 3;
                        }
                    }

                    // Reached only if the chosen delegate returned normally. Success here means
                    // the call completed, not that the file changed on disk; that is what the
                    // caller's timestamp check tests.
                    didSucceed = true;

                    scope.RecordInformation(string.Format("save-action DONE ({0})", scenario));
                }
                catch (Exception ex)
                {
                    // Exceptions that IsSystemException marks propagate straight out of the retry
                    // loop. Any other exception counts as a failed attempt: its type and message
                    // are logged, the thread sleeps, and the pause is added for the caller's loop.
                    if (ex.IsSystemException())
                    {
                        // handle SystemExceptions as usual!
                        throw;
                    }

                    scope.RecordInformation(string.Format("Exception is handled! '{0}'", ex.GetType().FullName));

                    // save native exception detail - this is possible DB-related info!
                    scope.RecordInformation(ex.Message);

                    // having native exception necessitates something like a retry!
                    this.DelayExecutionBeforeRetry();

                    // The pause is read from the same cached property used for the sleep, so the
                    // counter grows by exactly the time slept. With the default the totals run
                    // 250, 500, 750 and so on.
                    cumulatedDelay = cumulatedDelay + this.SaveDelayBeforeRetry;
                }

                scope.SetScopeReturnValue(string.Format("didSucceed = {0}", didSucceed));
            }

            return didSucceed;
        }

        #endregion

        /// <summary>
        /// Tracks indicated document-metadata if possible, that is if visualizer-service is available.
        /// </summary>
        /// <param name="scope">Scope for recording the result-states.</param>
        private void TrackDocumentMetadata(IRecorderScope scope)
        {
            // A missing visualizer service is not an error. The request is skipped, and this is
            // noted only when a scope was given.
            var documentMetadataVisualizer = DmsServiceProvider.GetService<IOiDocumentMetadataVisualizer>();
            if (documentMetadataVisualizer != null)
            {
                // Passes the virtual DeliverDocumentMetadata as the callback. Calls made through
                // it dispatch to the derived adapter's override, while the base version does
                // nothing with the data.
                documentMetadataVisualizer.RequestDocumentMetadata(this.DeliverDocumentMetadata);

                if (scope != null)
                {
                    scope.RecordInformation("document-metadata REQUESTED!");
                }
            }
            else
            {
                if (scope != null)
                {
                    scope.RecordInformation("document-metadata-visualizer is <null>!");
                }
            }
        }

        /// <summary>
        /// Adds a new custom document-property to the document properties.
        /// </summary>
        /// <param name="dmsDocumentProperty">The document-property to be added.</param>
        /// <param name="documentProperties">Office document-properties of the currently active document.</param>
        private void AddOrUpdateCustomDocumentProperty(OiDocumentProperty dmsDocumentProperty, Office.DocumentProperties documentProperties)
        {
            // A null property, a property without an Office name and a null collection are all
            // skipped silently, with no log entry and no Nar call.
            if (!string.IsNullOrEmpty(dmsDocumentProperty?.OfficePropertyName) && (documentProperties != null))
            {
                Office.DocumentProperty dmsDocProperty = null;

                try
                {
                    // The lookup by name comes first. If either the lookup or the value assignment
                    // throws a non-system exception, control falls through to Add instead.
                    try
                    {
                        // update first, because add causes trouble with existing properties (exception will be raised, no overwrite will be done, etc.)

                        dmsDocProperty = documentProperties[dmsDocumentProperty.OfficePropertyName];
                        dmsDocProperty.Value = dmsDocumentProperty.PropertyValue;

                        DmsRecorder.RecordInformation(
                            Reasons.Communication, BaseAdaptersModule.AddOrUpdateCustomDocumentProperty,
                                                       string.Format("custom doc-prop {0} UPDATED!", dmsDocumentProperty.OfficePropertyName));
                    }
                    catch (Exception exOnProperty)
                    {
                        // System exceptions skip the add and reach the outer handler, which
                        // rethrows them as well.
                        if (exOnProperty.IsSystemException())
                        {
                            // handle SystemExceptions as usual!
                            throw;
                        }

                        // Add creates a string-typed property whose second argument is false, with
                        // Type.Missing for the optional last parameter. If the earlier failure
                        // came from something other than a missing name, Add can fail too, and the
                        // outer handler logs that failure.
                        dmsDocProperty = documentProperties.Add(dmsDocumentProperty.OfficePropertyName,
                            false,
                            Office.MsoDocProperties.msoPropertyTypeString,
                            dmsDocumentProperty.PropertyValue,
                            Type.Missing);

                        DmsRecorder.RecordInformation(
                            Reasons.Communication, BaseAdaptersModule.AddOrUpdateCustomDocumentProperty,
                            string.Format("custom-doc-prop {0} ADDED!", dmsDocumentProperty.OfficePropertyName));
                    }
                }
                catch (Exception ex)
                {
                    // Non-system failures from the add are logged as errors and swallowed, so
                    // SetDocumentProperties carries on with the next property.
                    if (ex.IsSystemException())
                    {
                        // handle SystemExceptions as usual!
                        throw;
                    }

                    // Errors that refer to document-property-errors will be swollowed and only be logged
                    DmsRecorder.RecordError(Reasons.Communication, BaseAdaptersModule.AddOrUpdateCustomDocumentProperty, null, ex);
                }
                finally
                {
                    // The property is passed to Nar whether the update, the add or neither
                    // succeeded. The collection is passed as well; SetDocumentProperties reads
                    // DocumentProperties again for each property, so every call receives it
                    // afresh.
                    Nar(dmsDocProperty);
                    Nar(documentProperties);
                }
            }
        }

        #endregion
    }
}
