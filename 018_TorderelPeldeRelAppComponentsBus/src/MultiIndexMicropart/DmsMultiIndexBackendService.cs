/*
 * Re-indexes a batch of archived documents by writing one prepared set of index values into each
 * and saving it, and returns the documents that could not be changed. ExecuteMultiIndexing opens
 * the protocol, runs Execute and always terminates the protocol. Execute takes the archive name
 * and document ids from the shared multi-index state handler and builds a name-to-value map once.
 * For each id it reads the number and description from a read-only copy, then applies the values
 * to a modifiable copy, saves it and closes it. Per-document failures become result entries, while
 * system exceptions and cancellation end the run.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.Framework.PlugInModel;

#endregion

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
    /// <summary>
    /// Backend Service for Multi-Indexing
    /// </summary>
    [Service(typeof(IDmsMultiIndexBackendService))]
    public sealed class DmsMultiIndexBackendService : DmsBaseMicropartService, IDmsMultiIndexBackendService
    {
        #region Fields

        /// <summary>
        /// The services below are resolved lazily on first use and cached in these fields for the
        /// lifetime of the instance.
        /// </summary>
        private IDmsDocumentPersistenceService _documentPersistenceService;

        private IDmsMultiIndexStateHandler _dmsMultiIndexStateHandler;

        private IDmsDocumentHelper _dmsDocumentHelper;

        private DmsMultiIndexErrorHelper _dmsErrorHelper;

        #endregion

        #region Properties

        /// <summary>
        /// Fetched from WorkItem.Services the first time it is read, and later reads reuse the
        /// cached instance.
        /// </summary>
        private IDmsDocumentPersistenceService DmsDocumentPersistenceService
        {
            get
            {
                return _documentPersistenceService
                       ?? (_documentPersistenceService = WorkItem.Services.Get<IDmsDocumentPersistenceService>());
            }
        }

        /// <summary>
        /// Supplies the RequestData that names the archive and the documents to process; both
        /// Execute and GetDocumentIdListFromState read it.
        /// </summary>
        private IDmsMultiIndexStateHandler DmsMultiIndexStateHandler
        {
            get
            {
                return _dmsMultiIndexStateHandler
                       ?? (_dmsMultiIndexStateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>());
            }
        }

        /// <summary>
        /// Unlike the other services this one comes from DmsServiceProvider, and
        /// ReadSelectedDocuments checks it for null before converting ids.
        /// </summary>
        private IDmsDocumentHelper DmsDocumentHelper
        {
            get
            {
                return _dmsDocumentHelper ?? (_dmsDocumentHelper = DmsServiceProvider.GetService<IDmsDocumentHelper>());
            }
        }

        /// <summary>
        /// Created on first use with the current WorkItem; it turns an exception into the error
        /// description and hint stored in each failed result.
        /// </summary>
        private DmsMultiIndexErrorHelper DmsErrorHelper
        {
            get { return _dmsErrorHelper ?? (_dmsErrorHelper = new DmsMultiIndexErrorHelper(WorkItem)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Executes the Multi-Indexing.
        ///  - Uses the useOnlySelected - property to determine, whether it should use the "Selected-Documents"-Property or use every Document from the Mask-Cursor.
        /// </summary>
        public IReadOnlyCollection<MultiIndexResultDocument> ExecuteMultiIndexing(
            IReadOnlyCollection<MultiIndexValueField> indexFields, IProgress<int> progress, CancellationToken cancellationToken)
        {
            // The protocol is opened here and closed in the finally block, so each call writes one
            // complete protocol whether it returns, is cancelled or fails.
            try
            {
                DmsProtocol.InitializeProtocol("PELDEREL Classic Massenindexierung", "7.0E", "K0005198");

                return Execute(indexFields, progress, cancellationToken);
            }
            catch (OperationCanceledException opCancelledException)
            {
                // The cancellation message, which carries the processed-document count, goes into
                // the protocol before the exception travels on to the caller.
                DmsProtocol.WriteLine(opCancelledException.Message);

                throw;
            }
            catch (Exception e)
            {
                // Rethrow to preserve stack details
                if (DmsExceptionHelper.IsSystemException(e))
                {
                    throw;
                }

                //check if exception is catchable
                if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e))
                {
                    throw;
                }

                // Callers receive cancellation, system exceptions and business exceptions
                // unchanged; every other failure arrives wrapped in a business exception.
                throw new DmsAppComponentsBusinessException("ERROR in ExecuteMultiIndexing", e);
            }
            finally
            {
                DmsProtocol.TerminateProtocol();
            }
        }

        public void Reset()
        {
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Executes the processing of the Multi-Indexing:
        /// 
        /// - gets the list of document-ids to process from the state
        /// - iterates of every document and tries to open it
        /// - after the document was opened, every field is validated and the correct value is set
        /// - after all fields were validated and set, the document is persisted and closed
        /// </summary>
        private IReadOnlyCollection<MultiIndexResultDocument> Execute(IReadOnlyCollection<MultiIndexValueField> indexFields, IProgress<int> progress,
                                                        CancellationToken cancellationToken)
        {
            // Holds one entry per document that was not changed, and this list is the method's
            // result. An empty list comes back both when every document was saved and when there
            // were no ids to process.
            IList<MultiIndexResultDocument> failedDocuments = new List<MultiIndexResultDocument>();

            // These are declared outside the loop but reset at the top of every iteration, so
            // values from one document never leak into the next document's failure entry.
            bool hasAllDocumentsBeenChanged;
            string currentDocNr;
            string currentDocDescription;
            string currentErrorDescription;
            string currentErrorHint;

            DmsProtocol.WriteLine("Vorbereitung der Massenindexierung");
            DmsProtocol.WriteLine("----------------------------------");

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Plugins, MultiIndexDialogModule.Execute, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                // The ids and the value map are built before the archive check below, so a missing
                // RequestData first yields an empty id list here and is rejected only afterwards.
                IList<string> selectedDocumentIds = GetDocumentIdListFromState();
                // The values are computed once and written unchanged into every document.
                IDictionary<string, string> fieldsToSetValuesFor = FormatIndexFieldValuesByType(indexFields);
                var archiveReference = string.Empty;

                if (DmsMultiIndexStateHandler.RequestData != null)
                {
                    recorderScope.RecordInformation("State found, getting archive-context");

                    archiveReference = DmsMultiIndexStateHandler.RequestData.ArchiveName;

                    recorderScope.RecordInformation("archive context found: {0}", archiveReference);
                }

                // Without an archive name no document can be opened, so the run stops here with a
                // business exception before anything is written.
                if (DmsMultiIndexStateHandler.RequestData == null || string.IsNullOrEmpty(archiveReference))
                {
                    DmsRecorder.RecordError(MultiIndexDialogModule.Execute,
                        "RequestData Property is null or archive-context is not set - Exiting");

                    throw new DmsAppComponentsBusinessException("RequestData-Property ir archive-Context is not set!");
                }

                // The archive name picks which properties hold the number and description used in
                // the protocol and in failure entries. "I_BELEG" uses BELEG_NR and BUCHUNGSTEXT;
                // any other archive uses DOKU_NR and BETREFF.
                var documentNumberPropertyName = archiveReference == "I_BELEG" ? "BELEG_NR" : "DOKU_NR";
                var descriptionPropertyName = archiveReference == "I_BELEG" ? "BUCHUNGSTEXT" : "BETREFF";

                recorderScope.RecordInformation("Name of the document number property is set to {0}",
                    documentNumberPropertyName);

                DmsProtocol.WriteLine("Vorbereitung der Massenindexierung abgeschlossen");
                DmsProtocol.WriteLine("------------------------------------------------");

                DmsProtocol.WriteLine("Beginn der Stapelverarbeitung");
                DmsProtocol.WriteLine("-----------------------------");

                // This counter grows after each document, failed or not, and only when a progress
                // reporter is given. The cancellation message and the exception's
                // NumberOfDocuments entry use its value.
                var documentsSuccessfullyModified = 0;


                foreach (string documentId in selectedDocumentIds)
                {
                    // Cancellation is checked only between documents, so a document already being
                    // saved is finished before the run stops.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        var msgAborted = string.Format(CultureInfo.CurrentCulture, "ABBRUCH durch den Benutzer nach {0} Dokumenten.", documentsSuccessfullyModified);

                        DmsProtocol.WriteLine(msgAborted);
                        
                        // Passing the token ties the exception to this cancellation.
                        // ExecuteMultiIndexing logs and rethrows it, so the failure entries
                        // gathered so far are not returned.
                        var operationCanceledException = new OperationCanceledException(msgAborted, cancellationToken);

                        operationCanceledException.Data.Add("NumberOfDocuments", documentsSuccessfullyModified.ToString(CultureInfo.CurrentCulture));

                        throw operationCanceledException;
                    }

                    recorderScope.RecordInformation("Entering loop for document with XHDOC: {0}", documentId);

                    hasAllDocumentsBeenChanged = false;
                    currentDocNr = string.Empty;

                    currentDocDescription = string.Empty;
                    currentErrorDescription = string.Empty;
                    currentErrorHint = string.Empty;
                    Exception lastException = null;
                    try
                    {
                        // An empty id skips opening, but the changed flag stays false, so it still
                        // produces a failure entry with an empty document number.
                        if (!string.IsNullOrEmpty(documentId))
                        {
                            recorderScope.RecordInformation("Trying to open document");
                            
                            // The read-only copy is used only to read the number and description,
                            // and it is disposed before the modifiable copy is opened.
                            using (IDmsDocument document = DmsDocumentPersistenceService.GetReadonlyDocumentByXhDoc(documentId, archiveReference))
                            {
                                currentDocNr = document.Properties.GetPropertyValue(documentNumberPropertyName);
                                currentDocDescription = document.Properties.GetPropertyValue(descriptionPropertyName);
                            }

                            using (IDmsDocument document = DmsDocumentPersistenceService.GetModifiableDocumentByXhDoc(documentId, archiveReference))
                            {
                                DmsProtocol.WriteLine(String.Format("Dokument mit Dokumentennummer: '{0}' wird bearbeitet", currentDocNr));

                                recorderScope.RecordInformation("SUCCESS! Loading document with Document-Number: {0}", currentDocNr);

                                // The result is true when at least one value was written. An empty
                                // value map leaves it false, so the document is not saved and is
                                // listed as failed. An exception from setting a value is not
                                // caught by the try below and reaches the outer catch instead.
                                hasAllDocumentsBeenChanged = SetValuesForDocument(document, fieldsToSetValuesFor);

                                // Saving is guarded separately, so a failed save marks only this
                                // document as failed without aborting the batch.
                                try
                                {
                                    if (hasAllDocumentsBeenChanged)
                                    {
                                        DmsProtocol.WriteLine("Setzen des Revisionskommentars");

                                        // The revision comment is set just before saving, and only
                                        // for documents whose values were written.
                                        document.Properties.SetPropertyValue("SvRevComment", "Massenindexierung durchgeführt!");
                                        
                                        DmsProtocol.WriteLine("Speichern des geänderten Dokuments");
                                        
                                        DmsDocumentPersistenceService.SaveModifiedDocument(document);
                                        
                                        DmsProtocol.WriteLine("Speichern erfolgreich");
                                    }
                                }
                                catch (Exception innerException)
                                {
                                    // Rethrow to preserve stack details
                                    if (DmsExceptionHelper.IsSystemException(innerException))
                                    {
                                        // System exceptions leave the loop and end the whole run,
                                        // after the finally block below has closed the document.
                                        throw;
                                    }

                                    // Clearing the flag makes the block after the using add this
                                    // document to the failure list.
                                    hasAllDocumentsBeenChanged = false;

                                    // find the innermost exception
                                    while (innerException.InnerException != null)
                                    {
                                        // Error information comes from the innermost exception, so
                                        // a business exception wrapping an I/O exception yields
                                        // the I/O exception's description and hint.
                                        innerException = innerException.InnerException;
                                    }

                                    DmsErrorHelper.GetErrorInformationFromException(innerException, out currentErrorDescription, out currentErrorHint);

                                    //Protocol Errorinformations 
                                    DmsProtocol.WriteLine(String.Format("Ein Fehler ist aufgetreten beim Bearbeiten des Dokuments: {0}", currentDocNr));
                                    DmsProtocol.WriteLine(String.Format("Error-Message: {0}", currentErrorDescription));
                                    
                                    DmsRecorder.RecordError(MultiIndexDialogModule.Execute, "ERROR! Saving the modifiable document!");


                                    // Kept so that the failure entry created after the using
                                    // carries the exception that caused it.
                                    lastException = innerException;
                                }
                                finally
                                {
                                    recorderScope.RecordInformation("Closing document");
                                    DmsProtocol.WriteLine("Dokument wird geschlossen");
                                    DmsProtocol.WriteLine("Ende");
                                    DmsProtocol.WriteLine(String.Empty);

                                    // Runs after a successful save and after a caught save failure
                                    // alike, so the modifiable document opened above is handed
                                    // back to the persistence service in both cases.
                                    DmsDocumentPersistenceService.CloseModifiableDocument(document);
                                }
                            }
                        }
                        else
                        {
                            recorderScope.RecordInformation("Found empty string as XHDOC - going for next");
                        }

                        // Reached after a successful save, a caught save failure, an empty id or
                        // an empty value map. Every case except the first adds a failure entry
                        // with whatever number, description and error text were gathered.
                        if (!hasAllDocumentsBeenChanged)
                        {
                            var failedDocument = new MultiIndexResultDocument
                            {
                                DocumentNumber = currentDocNr,
                                DocumentDescription = currentDocDescription,
                                ErrorDescription = currentErrorDescription,
                                ErrorHint = currentErrorHint,
                                ActionResult = DmsActionResult.Failure,
                                LastException = lastException
                            };

                            DmsProtocol.WriteLine(String.Format("Ändern des Dokuments mit der Nummer: {0} NICHT erfolgreich", currentDocNr));

                            failedDocuments.Add(failedDocument);
                        }
                    }
                    catch (Exception e)
                    {
                        // Rethrow to preserve stack details
                        if (DmsExceptionHelper.IsSystemException(e))
                        {
                            // Failures while opening, reading or setting values land here. System
                            // exceptions end the run; all others become a failure entry, and the
                            // loop moves on to the next id.
                            throw;
                        }

                        // The full exception is recorded before unwrapping, while the protocol and
                        // the failure entry use the innermost one.
                        DmsRecorder.RecordError(MultiIndexDialogModule.Execute, e);

                        while (e.InnerException != null)
                        {
                            e = e.InnerException;
                        }

                        DmsErrorHelper.GetErrorInformationFromException(e, out currentErrorDescription, out currentErrorHint);
                        
                        // If opening failed, the number and description may still be empty,
                        // because they are filled only after the read-only open succeeds.
                        MultiIndexResultDocument failedDocument = new MultiIndexResultDocument
                        {
                            DocumentNumber = currentDocNr,
                            DocumentDescription = currentDocDescription,
                            ErrorDescription = currentErrorDescription,
                            ErrorHint = currentErrorHint,
                            ActionResult = DmsActionResult.Failure,
                            LastException = e,
                        };

                        DmsProtocol.WriteLine(String.Format("Error-Message: {0}", e.Message));

                        failedDocuments.Add(failedDocument);
                    }

                    // Reports the running count of processed documents, failures included, so
                    // three ids report 1, 2 and 3.
                    if (progress != null)
                    {
                        documentsSuccessfullyModified++;

                        progress.Report(documentsSuccessfullyModified);
                    }
                }

                // The scope's return value is the number of failed documents.
                recorderScope.SetScopeReturnValue(failedDocuments.Count.ToString(CultureInfo.CurrentCulture));
            }

            // List<T> implements IReadOnlyCollection<T>, so the cast succeeds and hands out the
            // list itself.
            return (IReadOnlyCollection<MultiIndexResultDocument>) failedDocuments;
        }

        /// <summary>
        /// Sets the values of the document
        /// </summary>
        private bool SetValuesForDocument(IDmsDocument document, IDictionary<string, string> formattedValues)
        {
            // Stays false only when the map is empty, because a failed set throws instead of
            // returning. With three values it becomes true on the first one.
            bool hasDocumentBeenChanged = false;

            DmsProtocol.WriteLine("Vorbereitete Werte werden am Dokument gesetzt");

            foreach (var indexByNameAndValue in formattedValues)
            {
                try
                {
                    // Values are written in dictionary enumeration order. A failure stops at that
                    // field and leaves the earlier fields set on the open document.
                    document.Properties.SetPropertyValue(indexByNameAndValue.Key, indexByNameAndValue.Value);
                
                    hasDocumentBeenChanged = true;
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(MultiIndexDialogModule.SetValuesForDocument, e);

                    // Rethrow to preserve stack details
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    // Any non-system failure becomes a business exception, which Execute's outer
                    // catch records as a failed document.
                    throw new DmsAppComponentsBusinessException("ERROR in SetValuesForDocument", e);
                }
            }

            DmsProtocol.WriteLine(String.Format("Setzen der Werte erfolgreich beendet? - {0}", hasDocumentBeenChanged ? "JA" : "NEIN"));

            return hasDocumentBeenChanged;
        }

        /// <summary>
        /// Gets the current value of each index-field, keyed by its physical name
        /// </summary>
        private IDictionary<string, string> FormatIndexFieldValuesByType(IReadOnlyCollection<MultiIndexValueField> indexFields)
        {
            // Maps each field's PhysicalName to the string from GetCurrentValue, and Execute
            // writes these pairs into every document.
            var formattedValues = new Dictionary<string, string>();

            using (IRecorderScope recorderScope= DmsRecorder.RecordScope(Reasons.Plugins, MultiIndexDialogModule.FormatIndexFieldValuesByType, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                recorderScope.RecordInformation("starting to loop over the properies to convert");
                
                foreach (var indexField in indexFields)
                {
                    try
                    {
                        var formattedValue = indexField.GetCurrentValue();
                        
                        // Dictionary.Add throws when a second field has the same PhysicalName, and
                        // that failure passes through the catch below like any other.
                        formattedValues.Add(indexField.PhysicalName, formattedValue);
                    }
                    catch (Exception e)
                    {
                        DmsRecorder.RecordError(MultiIndexDialogModule.FormatIndexFieldValuesByType, e);

                        // Rethrow to preserve stack details
                        if (DmsExceptionHelper.IsSystemException(e))
                        {
                            throw;
                        }
                        // This method runs in Execute before the loop, so a failure here stops the
                        // run before any document is opened.
                        throw new DmsAppComponentsBusinessException("ERROR in FormatIndexFieldValuesByType", e);
                    }
                }

                recorderScope.RecordInformation("Finished to format values");

                // The number of prepared values is recorded as the scope result.
                recorderScope.SetScopeReturnValue(formattedValues.Count.ToString(CultureInfo.CurrentCulture));
            }

            return formattedValues;
        }

        /// <summary>
        /// Gets the list of document-ids from the DmsMultiIndexStateHandler
        /// </summary>
        private IList<string> GetDocumentIdListFromState()
        {
            // Returned unchanged when RequestData is null, which gives an empty list.
            IList<string> selectedDocumentIds = new List<string>();

            var requestData = DmsMultiIndexStateHandler.RequestData;

            if (requestData != null)
            {
                // UseOnlySelected decides the source: either the SelectedDocuments text or every
                // entry of the mask cursor. The two checks are mutually exclusive, so exactly one
                // of them runs.
                if (requestData.UseOnlySelected)
                {
                    // The protocol shows the counts from the request data, which may differ from
                    // the number of ids actually read.
                    DmsProtocol.WriteLine(String.Format("Die ausgewählten {0} Dokumente der Ergebnisliste werden massenindexiert!", requestData.SelectedDocumentsCount));

                    selectedDocumentIds = ReadSelectedDocuments(requestData.SelectedDocuments, requestData.SelectedDocumentsCount);
                }
                if (!requestData.UseOnlySelected)
                {
                    DmsProtocol.WriteLine(string.Format("Alle {0} Dokumente der Ergebnisliste werden massenindexiert!", requestData.AllDocumentsCount));
                    selectedDocumentIds = ReadAllDocuments(requestData.Mask, requestData.AllDocumentsCount);
                }
            }

            return selectedDocumentIds;
        }

        /// <summary>
        /// Splits the given "Selected" - string into document-ids and converts them into unique hex-uids.
        ///     - At the end it compares the number of "selected documents" from the request-data and the listcount. In case of difference it is logged!
        /// </summary>
        private IList<string> ReadSelectedDocuments(string selectedDocuments, int documentCount)
        {
            // documentIds holds the raw split tokens and uniqueDocumentIds the converted ids
            // without duplicates; only the second list is returned.
            IList<string> documentIds = new List<string>();
            IList<string> uniqueDocumentIds = new List<string>();

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Plugins, MultiIndexDialogModule.ReadSelectedDocuments, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                if (!String.IsNullOrEmpty(selectedDocuments))
                {
                    recorderScope.RecordInformation("Mask object found - continue");
                    recorderScope.RecordInformation("Splitting the 'Selected' - Property");

                    // Splitting on both separators and dropping empty entries turns "A;B; C" into
                    // A, B and C.
                    documentIds = selectedDocuments.Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                    recorderScope.RecordInformation("Splitting resulted in {0} document-ids", documentIds.Count);
                    
                    if (DmsDocumentHelper != null)
                    {
                        foreach (var documentId in documentIds)
                        {
                            // Duplicates are removed after conversion, so two tokens that convert
                            // to the same hex uid yield one entry.
                            var convertedId = DmsDocumentHelper.ConvertFrontendUidToHexUid(documentId);

                            if (!uniqueDocumentIds.Contains(convertedId))
                            {
                                uniqueDocumentIds.Add(convertedId);
                            }
                        }
                    }
                    else
                    {
                        // Without the helper the method still returns, but with an empty list, so
                        // nothing gets indexed.
                        DmsRecorder.RecordWarning(Reasons.Plugins, MultiIndexDialogModule.ReadSelectedDocuments, null, "DmsDocumentHelper could not be instantiated! - EXITING!");
                    }

                    // The comparison uses the token count before conversion and de-duplication, so
                    // duplicate tokens do not trigger this warning.
                    if (documentCount != documentIds.Count)
                    {
                        recorderScope.RecordInformation("WARNING! There were {0} selected but splitting resulted in {1} ids!", documentCount, documentIds.Count);
                    }
                }
                else
                {
                    recorderScope.RecordInformation("ERROR: NO selected documents!");
                }

                // The recorded result is the raw token count, which can be larger than the size of
                // the returned list.
                recorderScope.SetScopeReturnValue(documentIds.Count.ToString(CultureInfo.CurrentCulture));
            }

            return uniqueDocumentIds;
        }
        
        /// <summary>
        /// Reads the given mask-object (IMask needed) and returns a list of every document from the mask.
        ///  - At the end it compares the number of "selected documents" from the request-data and the listcount. In case of difference it is logged!
        /// </summary>
        private IList<string> ReadAllDocuments(object nativeMaskObject, int documentCount)
        {
            IList<string> documentIds = new List<string>();

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Plugins, MultiIndexDialogModule.ReadAllDocuments, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                // Anything that is not an IMask produces an empty list.
                var mask = nativeMaskObject as IMask;

                if (mask != null)
                {
                    recorderScope.RecordInformation("Mask object found - continue");

                    IMask iMask = (IMask) nativeMaskObject;

                    recorderScope.RecordInformation("Reading mask-cursor - continue");

                    using (ICursor cursor = iMask.Cursor)
                    {
                        recorderScope.RecordInformation("Selecting first cursor - continue");

                        // The cursor starts at the first entry and is stepped documentCount times,
                        // so the loop is bounded by the requested count rather than by the
                        // cursor's end.
                        cursor.First();

                        recorderScope.RecordInformation("iterating over all cursor entries - continue");
                        for (int i = 1; i <= documentCount; i++)
                        {
                            using (IDocument document = cursor.Document)
                            {
                                var hexDocumentUid = document.HexUid;

                                // Saperion specific bug "needs to" be removed 
                                hexDocumentUid = hexDocumentUid.Replace(";", "").Trim();

                                // Empty uids are skipped and repeated ones are kept once, so the
                                // list can be shorter than documentCount.
                                if (!String.IsNullOrEmpty(hexDocumentUid) && !documentIds.Contains(hexDocumentUid))
                                {
                                    documentIds.Add(hexDocumentUid);
                                }
                            }

                            // The cursor advances after the current document has been disposed,
                            // ready for the next iteration.
                            cursor.Next();
                        }
                    }

                    // Warns when skipped or repeated uids made the list length differ from the
                    // requested count.
                    if (documentCount != documentIds.Count)
                    {
                        recorderScope.RecordInformation("WARNING! There were {0} selected but splitting resulted in {1} ids!", documentCount, documentIds.Count);
                    }
                }

                recorderScope.SetScopeReturnValue(documentIds.Count.ToString(CultureInfo.CurrentCulture));
            }

            return documentIds;
        }

        #endregion
    }
}
