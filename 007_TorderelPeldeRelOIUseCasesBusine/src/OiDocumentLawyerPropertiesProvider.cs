/*
 * Detects Word documents that arrive with a companion XML file, named after the document plus
 * ".XML", and checks that the XML has the expected shape. When it does, the service prefills
 * filing properties, syncs case-file master data, and later removes both files.
 * CreateLawyerDocumentProperties drives the main path: ExistsLawyerContext finds and validates the
 * XML through GuardLawyerXmlFile, then the data is deserialized, the case file is synced through
 * UpdateLawyerMasterData, and the result is converted and passed to the Office document
 * properties. The document's LawyerData (IsLawyerContext, OriginalDocumentName) carries state to
 * PerformInitialFilingFinalization, which deletes the files afterwards.
 * PerformCancellationHandling asks the user, then closes and deletes, raising the static
 * ExplicitCloseInLawyerContext flag around the close so that IsLawyerContextDocument answers false
 * meanwhile.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    using Reasons = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseBusiness3Module;

    /// <summary>
    ///   Realizes logic for lawyer-aspecs of an OI-document.
    /// </summary>
    [PeldeRel.Shared.Interfaces.DmsService(typeof(IOiDocumentLawyerPropertiesProvider))]
    public sealed class OiDocumentLawyerPropertiesProvider : IOiDocumentLawyerPropertiesProvider
    {
        #region Fields

        /// <summary>
        ///   Provides the usecase-service.
        /// </summary>
        private IOiDocumentPropertiesProvider _documentPropertiesProvider;

        /// <summary>
        ///   Provides the UI-messageservice.
        /// </summary>
        private IOiUiMessageService _uiMessageService;

        #endregion

        #region IOiDocumentLawyerPropertiesProvider Members

        /// <summary>
        ///   Creates and prepares a <see cref = "DocumentProperties" />-object with lawyer-extensions inside the given OI-document.
        /// </summary>
        /// <param name="oiDocument">OI-document for that the properties should be created (MUST be given).</param>
        /// <param name="rootDocument">Root-document for ensuing search actions (MAY be <c>null</c>).</param>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="oiDocument" /> is <c>null</c>.</exception>
        public void CreateLawyerDocumentProperties(OiDocument oiDocument, IDmsDocument rootDocument)
        {
            // Only a null document is rejected up front; a non-Word document, or one without a
            // valid companion XML, falls through and the method returns without changing anything.
            if (oiDocument == null)
            {
                throw (new ArgumentNullException("oiDocument", "NO OI-document given!"));
            }

            // The null-conditional makes a missing application adapter count as not Word, so such
            // documents are left untouched.
            if (oiDocument.ApplicationAdapter?.Application == OiApplication.Word)
            {
                // For Word documents the adapter and its file name are required, because both the
                // XML lookup and the later deletion derive their paths from FullFileName.
                if (oiDocument.DocumentAdapter == null)
                {
                    throw (new MemberAccessException("NO document-adapter given!"));
                }

                if (string.IsNullOrEmpty(oiDocument.DocumentAdapter?.FullFileName))
                {
                    throw (new MemberAccessException("NO FullFileName!"));
                }

                // Stays null unless ExistsLawyerContext finds a companion XML that passes the
                // structure check; only then is it set to the full XML path.
                string xmlFileName = null;
                if (this.ExistsLawyerContext(oiDocument.DocumentAdapter, ref xmlFileName))
                {
                    using (IRecorderScope scope = DmsRecorder.RecordScope(
                        Reasons.Business, 
                        Reasons.CreateLawyerDocumentProperties, 
                        string.Format("doc = {0} | XML-file = {1}", oiDocument.DocumentAdapter.FullFileName, xmlFileName),
                        null,
                        this))
                    {
                        try
                        {
                            // The lawyer markers are set before any step that can fail, so they
                            // remain on the document even when a later step throws;
                            // PerformInitialFilingFinalization reads both of them.
                            oiDocument.LawyerData.IsLawyerContext = true;
                            // DeleteLawyerFiles later derives both the document path and the XML
                            // path from this stored value.
                            oiDocument.LawyerData.OriginalDocumentName = oiDocument.DocumentAdapter.FullFileName;

                            // get lawyer-document-properties
                            LawyerDocumentProperties lawyerDocumentProperties = LawyerDocumentProperties.Deserialize(xmlFileName);
                            // A null result is only logged here; it surfaces in the next step,
                            // where UpdateLawyerMasterData rejects the missing case-file number.
                            scope.RecordInformation(string.Format("lawyer-doc-props DESERIALIZED = {0}", lawyerDocumentProperties != null ? "Ok" : "<null>"));

                            // update application-master-data
                            this.UpdateLawyerMasterData(lawyerDocumentProperties?.Document?.CaseFileNumber);
                            // Reached only when the sync succeeded, because UpdateLawyerMasterData
                            // throws on an empty number or a zero result.
                            scope.RecordInformation(string.Format("lawyer master-data UPDATED for {0}", lawyerDocumentProperties?.Document?.CaseFileNumber));

                            // update CaseFile in lawyer-database
                            LawyerDocumentDataAccess.UpdateLawyerDocument(lawyerDocumentProperties?.Document);
                            // The record update follows the master-data sync, so a failed sync
                            // leaves the lawyer record and the Office properties untouched.
                            scope.RecordInformation("lawyer-doc-data UPDATED/COMPLETED!");

                            // convert lawyer-props into OI-aspecs
                            IReadOnlyDictionary<string, OiDocumentProperty> oiProps = this.ConvertLawyerDocumentProperties2OfficeDocumentProperties(lawyerDocumentProperties);
                            // The conversion yields a read-only name-to-property map, which is
                            // handed unchanged to the lazily resolved properties provider.
                            scope.RecordInformation("lawyer-doc-props CONVERTED!");

                            // pass to Office-documentproperties
                            DocumentPropertiesProvider.PassLawyerDocumentPropertiesToOffice(oiDocument, oiProps);
                            scope.RecordInformation("doc-props PASSED to Office!");

                            return;
                        }
                        catch (Exception ex)
                        {
                            // System exceptions, as classified by IsSystemException, propagate
                            // unchanged. Everything else is logged and wrapped, so callers see one
                            // OiUseCaseException naming the source document.
                            if (ex.IsSystemException())
                            {
                                throw;
                            }

                            DmsRecorder.RecordError(Reasons.Business, Reasons.CreateLawyerDocumentProperties, null, ex);
                            // The user-facing message names the original file and keeps the caught
                            // exception as the inner exception.
                            throw (
                                new OiUseCaseException(
                                    "Die Vorbelegung der Index-Maske im Anwalt pro - Kontext konnte nicht korrekt durchgeführt werden.\n"
                                    + string.Format("Folgendes Ausgangsdokument: '{0}'.", oiDocument.DocumentAdapter.FullFileName), 
                                    ex));
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Provides a user-question after cancellation-event of document.
        /// </summary>
        /// <param name="documentAdapter">Document-adapter for operation.</param>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="documentAdapter" /> is <c>null</c>.</exception>
        public void PerformCancellationHandling(IOfficeDocumentAdapter documentAdapter)
        {
            // Uses the same XML detection as the prefill path; xmlFileName is needed only as the
            // ref argument and is not read afterwards.
            string xmlFileName = null;
            if (documentAdapter == null)
            {
                throw (new ArgumentNullException("documentAdapter", "documentAdapter MUST be given!"));
            }

            // Non-Word documents, and Word documents without a valid companion XML, return at once
            // and no question is shown.
            if (documentAdapter.ApplicationAdapter.Application != OiApplication.Word 
                || !this.ExistsLawyerContext(documentAdapter, ref xmlFileName))
            {
                return;
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Reasons.PerformCancellationHandling, documentAdapter.FullFileName, null, this))
            {
                // The question combines a numbered message prefix with fixed text; the answer
                // decides between closing and deleting, or leaving the document open.
                var result = this.UiMessageService.ShowYesNoQuestionMessage(
                    string.Format("{0}\n\n", OiUiGlobals.Messages.MakeMessageNumber(72))
                    + string.Format("Das aktuelle Dokument '{0}' wird nicht in ", documentAdapter.Name)
                    + "PELDEREL classic archiviert.\n\nSoll das Dokument nun geschlossen und automatisch gelöscht werden?\n\n"
                    + "- JA - das Dokument wird geschlossen und gelöscht\n- Nein - das Dokument bleibt zur Weiterbearbeitung offen");

                // Any answer other than Yes leaves the document open and both files in place.
                if (result == OiMessageResult.Yes)
                {
                    try
                    {
                        // close document
                        string f2c = documentAdapter.FullFileName;
                        // The path is read before Close so the deletion still has it afterwards.
                        // The flag is raised before Close so that IsLawyerContextDocument returns
                        // false for Word documents while the close runs.
                        OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext = true;
                        // Closing before deleting releases the file held open by Word, so
                        // DeleteLawyerFiles can remove it.
                        documentAdapter.Close();
                        scope.RecordInformation("document CLOSED!");

                        // delete lawyer data (closed doc and XML)
                        DeleteLawyerFiles(f2c);
                        // DeleteLawyerFiles logs and swallows non-system failures, so this line is
                        // also reached when a file could not be removed.
                        scope.RecordInformation("Lawyerdocuments DELETED!");
                    }
                    finally
                    {
                        // Resetting the flag in finally keeps it from staying true after a failed
                        // close or delete. If it stayed true, IsLawyerContextDocument would return
                        // false for every later Word document.
                        OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext = false;
                    }
                }
            }
        }

        /// <summary>
        ///   Finalize lawyer-application in the initial-filing-procedure.
        /// </summary>
        /// <param name="oiDocument">OI-document that has delivered the result (MUST be given).</param>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="oiDocument" /> is <c>null</c>.</exception>
        public void PerformInitialFilingFinalization(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException("oiDocument", "NO OI-document given!");
            }

            // Acts only on documents that CreateLawyerDocumentProperties marked as lawyer context;
            // everything else returns without touching the file system.
            if (oiDocument.ApplicationAdapter.Application != OiApplication.Word || !oiDocument.LawyerData.IsLawyerContext)
            {
                return;
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Business, 
                Reasons.PerformInitialFilingFinalization, 
                oiDocument.LawyerData.OriginalDocumentName,
                null,
                this))
            {
                try
                {
                    // OriginalDocumentName, stored during prefill, is the base path for both the
                    // document and its ".XML" companion.
                    DeleteLawyerFiles(oiDocument.LawyerData.OriginalDocumentName);
                    scope.RecordInformation("Lawyerdocuments DELETED!");
                }
                catch (Exception ex)
                {
                    // Deletion is best effort: non-system failures are only logged, so
                    // finalization never fails its caller because a file was left behind.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Business, Reasons.PerformInitialFilingFinalization, null, ex);
                }
            }
        }

        /// <summary>
        ///   Determines whether the current OI document is a lawyer document or will be transfered.
        /// </summary>
        /// <param name="documentAdapter">Current office-document-adapter (MUST be given).</param>
        /// <param name="xmlFileName">Lawyer-document-property-file name.</param>
        /// <returns><see langword="true" /> if lawyer document, otherwise <see langword="false" />.</returns>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="documentAdapter" /> is <c>null</c>.</exception>
        public bool ExistsLawyerContext(IOfficeDocumentAdapter documentAdapter, ref string xmlFileName)
        {
            // Called by this class and, through the registered service, by
            // IsLawyerContextDocument. xmlFileName is written only on a positive result, so
            // callers start it as null.
            if (documentAdapter == null)
            {
                throw (new ArgumentNullException("documentAdapter", "NO document-adapter given!"));
            }

            if (string.IsNullOrEmpty(documentAdapter.FullFileName))
            {
                throw (new MemberAccessException("NO FullFileName!"));
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Reasons.ExistsLawyerContext, documentAdapter.FullFileName, null, this))
            {
                bool exists;
                // Only Word documents can carry a lawyer XML; any other application yields false
                // without touching the file system.
                if (documentAdapter.ApplicationAdapter?.Application == OiApplication.Word)
                {
                    // The companion name appends ".XML" to the full name including its extension;
                    // for example, "Brief.docx" becomes "Brief.docx.XML".
                    var fileName = documentAdapter.FullFileName + ".XML";
                    scope.RecordInformation(string.Format("XML-file to check = {0}", fileName));
                    // A missing file service counts as a missing file, through the
                    // null-conditional and the fallback to false.
                    exists = DmsServiceProvider.GetService<IFileServicesProvider>()?.Exists(fileName) ?? false;
                    if (exists)
                    {
                        // An existing file must still pass the structure check. An XML of another
                        // shape turns the result back to false and leaves xmlFileName unchanged.
                        if (this.GuardLawyerXmlFile(fileName))
                        {
                            xmlFileName = fileName;
                            scope.RecordInformation("RESULTING XML-file SET!");
                        }
                        else
                        {
                            scope.RecordInformation("NO lawyer XML-file!");
                            exists = false;
                        }
                    }
                }
                else
                {
                    exists = false;
                }

                scope.SetScopeReturnValue(string.Format("lawyer-context EXISTS = {0}", exists));

                return exists;
            }
        }

        /// <summary>
        ///   Determines whether the current document is a document in lawyer-context.
        /// </summary>
        /// <param name="documentAdapter">Current Office-document-context (MUST be given).</param>
        /// <returns><see langword="true" /> if lawyer-context document, otherwise <see langword="false" />.</returns>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="documentAdapter" /> is <c>null</c>.</exception>
        public bool IsLawyerContextDocument(IOfficeDocumentAdapter documentAdapter)
        {
            // Starts false, so non-Word documents and a missing lawyer service both answer false.
            var result = false;
            if (documentAdapter == null)
            {
                throw (new ArgumentNullException("documentAdapter", "NO document-adapter given!"));
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseWorkflowsModule.IsLawyerContextDocument, documentAdapter.FullFileName, null, this))
            {
                if (documentAdapter.ApplicationAdapter.Application == OiApplication.Word)
                {
                    // While PerformCancellationHandling is closing a document the static flag is
                    // true, so every Word document answers false until the flag is reset.
                    result = !OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext;
                    scope.RecordInformation(string.Format("explicit CLOSE = {0}", OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext));

                    if (result)
                    {
                        // The check goes through the registered
                        // IOiDocumentLawyerPropertiesProvider rather than this instance, so the
                        // registered implementation decides.
                        var service = DmsServiceProvider.GetService<IOiDocumentLawyerPropertiesProvider>();
                        scope.RecordInformation(string.Format("lawyer-service = {0}", service != null ? "Ok" : "<null>"));

                        string fileName = null;
                        // The XML path that was found is only logged; callers receive nothing but
                        // the boolean.
                        result = service?.ExistsLawyerContext(documentAdapter, ref fileName) ?? false;
                        scope.RecordInformation(string.Format("lawyer-context {0} | XML = {1}", result, fileName));
                    }
                }

                scope.SetScopeReturnValue(string.Format("IS lawyer-context doc = {0}", result));
            }

            return result;
        }

        #endregion

        #region Others

        /// <summary>
        /// Gets the document-properties provider.
        /// </summary>
        private IOiDocumentPropertiesProvider DocumentPropertiesProvider
        {
            get
            {
                // Resolved on first access and then cached. A null from the service provider is
                // not cached, so the lookup is retried on the next access.
                return this._documentPropertiesProvider ?? (this._documentPropertiesProvider = DmsServiceProvider.GetService<IOiDocumentPropertiesProvider>());
            }
        }

        /// <summary>
        /// Gets the UI-message-service.
        /// </summary>
        private IOiUiMessageService UiMessageService
        {
            get
            {
                // Uses the same lazy lookup as DocumentPropertiesProvider: cached once non-null,
                // retried while null.
                return this._uiMessageService ?? (this._uiMessageService = DmsServiceProvider.GetService<IOiUiMessageService>());
            }
        }

        /// <summary>
        ///   Updates application-master-data with the master-data-transfer-API about the companies-api documents.
        /// </summary>
        /// <param name="caseFileNumber">Key for CaseFile (MUST be given).</param>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="caseFileNumber" /> is <c>null</c>.</exception>
        private void UpdateLawyerMasterData(string caseFileNumber)
        {
            // Null or empty numbers are rejected before the scope opens, so this exception goes to
            // the caller's catch rather than the one below.
            if (string.IsNullOrEmpty(caseFileNumber))
            {
                throw new ArgumentNullException("caseFileNumber", "NO case-file-number given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Reasons.UpdateLawyerMasterData, string.Format("case-file-number = {0}", caseFileNumber), null, this))
            {
                try
                {
                    var service = DmsServiceProvider.GetService<IDownstreamArchivingMasterDataTransferService>();
                    scope.RecordInformation(string.Format("lawyer master-data-service = {0}", service != null ? "Ok" : "<null>"));

                    // GetCaseFile returns an int status. A missing transfer service also yields 0,
                    // which is treated as failure just like a zero from the service.
                    int result = service?.GetCaseFile(caseFileNumber) ?? 0;
                    scope.RecordInformation(string.Format("result = {0}", result));

                    // Only 0 is treated as failure; any other value, including a negative one, is
                    // accepted. For example, a missing service gives 0 and raises the exception
                    // below, whose message reports return value 0.
                    if (result == 0)
                    {
                        throw (
                            new OiUseCaseException(
                                string.Format("Bei der Akten-Stammdatenübernahme für die Akte '{0}' ", caseFileNumber)
                                + string.Format("ist ein Fehler aufgetreten (Rückgabewert ist {0}).", result)));
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Business, Reasons.UpdateLawyerMasterData, null, ex);

                    // The OiUseCaseException raised just above is rethrown as it is, so it is not
                    // wrapped a second time.
                    if (ex.IsOfType<OiUseCaseException>())
                    {
                        throw;
                    }

                    // Any other non-system failure, such as one thrown by the transfer service
                    // itself, is wrapped. The message always states return value 0, whatever the
                    // service did.
                    throw (
                        new OiUseCaseException(
                            string.Format("Bei der Akten-Stammdatenübernahme für die Akte '{0}' ist ein ", caseFileNumber) + "Fehler aufgetreten (Rückgabewert ist 0).", ex));
                }
            }
        }

        /// <summary>
        ///   Converts the lawyer document-properties aspecs into a valid OI dictionary.
        /// </summary>
        /// <param name="documentProperties">Lawyer document-properties for conversion (MUST be given).</param>
        /// <returns><see cref="IReadOnlyDictionary{TKey,TValue}" /> for named OI document-properties representing the lawyer document-properties.</returns>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="documentProperties" /> is <c>null</c>.</exception>
        private IReadOnlyDictionary<string, OiDocumentProperty> ConvertLawyerDocumentProperties2OfficeDocumentProperties(LawyerDocumentProperties documentProperties)
        {
            // Within CreateLawyerDocumentProperties a null cannot arrive here, because a null
            // deserialization result already fails at the case-file check.
            if (documentProperties == null)
            {
                throw new ArgumentNullException();
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Reasons.ConvertLawyerDocumentProperties2OfficeDocumentProperties, null, null, this))
            {
                // Only the Document part is converted, and the number of resulting properties
                // becomes the scope's return value.
                IReadOnlyDictionary<string, OiDocumentProperty> properties = LawyerDocumentProperties.AsOfficeDocumentProperties(documentProperties.Document);
                scope.SetScopeReturnValue(string.Format("office-doc-props = {0}", properties.Count));

                return properties;
            }
        }

        /// <summary>
        ///   Determines whether the given XML-file is a valid lawyer-document-XML-file.
        /// </summary>
        /// <param name="xmlFileName">XML-file-name to check (MUST be given).</param>
        /// <returns><see langword="true" /> if lawyer XML-file, otherwise <see langword="false" />.</returns>
        /// <exception cref="System.ArgumentNullException">Will be thrown if the parameter <paramref name="xmlFileName" /> is <c>null</c>.</exception>
        private bool GuardLawyerXmlFile(string xmlFileName)
        {
            // Starts false, so a missing file, unreadable XML, or any failed check all answer
            // false.
            var result = false;
            if (string.IsNullOrEmpty(xmlFileName))
            {
                throw new ArgumentNullException("xmlFileName", "NO XML-file-name given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Reasons.GuardLawyerXmlFile, string.Format("XML = {0}", xmlFileName)))
            {
                try
                {
                    // The file is checked again because the caller tested existence through the
                    // file service, while the load below reads directly from disk.
                    if (File.Exists(xmlFileName))
                    {
                        // With XmlResolver set to null, the load does not resolve external
                        // resources such as a referenced DTD.
                        var xmlDoc = new XmlDocument { XmlResolver = null };
                        xmlDoc.Load(xmlFileName);

                        var rootElem = xmlDoc.DocumentElement;
                        scope.RecordInformation(string.Format("root-element = {0}", rootElem?.LocalName));

                        if (rootElem != null)
                        {
                            // The root must be named Dokumente; the comparison uses the local
                            // name, so it ignores case and any namespace prefix.
                            result = rootElem.LocalName.Equals("Dokumente", StringComparison.OrdinalIgnoreCase);
                            scope.RecordInformation(string.Format("root-elem CHECK = {0}", result));

                            if (result)
                            {
                                // Only the first child node is examined. If that node is not an
                                // element, for example a comment, the cast yields null and the
                                // check fails.
                                var docElem = rootElem.FirstChild as XmlElement;
                                scope.RecordInformation(string.Format("document-element = {0}", docElem?.LocalName ?? "<null>"));

                                if (docElem != null)
                                {
                                    // Any later sibling elements are not checked.
                                    result = docElem.LocalName.Equals("Dokument", StringComparison.OrdinalIgnoreCase);
                                    scope.RecordInformation(string.Format("document-elem CHECK = {0}", result));
                                }
                                else
                                {
                                    result = false;
                                }

                                if (result)
                                {
                                    // docElem is non-null here, because result can only be true
                                    // after the branch that found it. It needs at least three
                                    // attributes, so an element with two fails.
                                    result = docElem.HasAttributes && (docElem.Attributes.Count >= 3);
                                    scope.RecordInformation(string.Format("attributes-CHECK = {0}", result));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing file only leaves the result false.
                        scope.RecordInformation(string.Format("given XML does NOT EXIST ({0})", xmlFileName));
                    }
                }
                catch (Exception ex) when (!ex.IsSystemException())
                {
                    // Parse and IO errors are logged and answered with false instead of
                    // propagating; the filter lets system exceptions pass through.
                    DmsRecorder.RecordError(Reasons.Business, Reasons.GuardLawyerXmlFile, null, ex);
                    result = false;
                }

                scope.SetScopeReturnValue(string.Format("IS LAWYER = {0}", result));
            }

            return result;
        }

        /// <summary>
        /// Deletes lawyer XML-file and original document if exist.
        /// </summary>
        /// <param name="docFullFileName">Lawyer provider DOCX-file (MUST be provided).</param>
        private void DeleteLawyerFiles(string docFullFileName)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business, Reasons.DeleteLawyerFiles, docFullFileName, null, this))
            {
                try
                {
                    // The companion name is built the same way as in ExistsLawyerContext, so the
                    // pair is found from the document path alone.
                    var xmlFileName = docFullFileName + ".XML";
                    // Each file is deleted only if it is present, so a repeated call or an already
                    // removed file does nothing.
                    if (File.Exists(xmlFileName))
                    {
                        File.Delete(xmlFileName);
                        scope.RecordInformation(string.Format("XML-file {0} DELETED!", xmlFileName));
                    }

                    // The XML is removed before the document; if its deletion throws, the document
                    // deletion is skipped.
                    if (File.Exists(docFullFileName))
                    {
                        File.Delete(docFullFileName);
                        scope.RecordInformation(string.Format("document {0} DELETED!", docFullFileName));
                    }
                }
                catch (Exception ex)
                {
                    // System exceptions propagate; other failures are logged and swallowed, so
                    // callers cannot tell whether the files are gone.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Business, Reasons.PerformInitialFilingFinalization, null, ex);
                }
            }
        }

        #endregion
    }
}
