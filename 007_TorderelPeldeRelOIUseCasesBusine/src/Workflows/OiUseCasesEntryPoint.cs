/*
 * The office-integration use cases behind the ribbon: query and open a DMS document, archive the
 * active document as a new DMS document, add it to an existing DMS document as a new revision,
 * insert a link to a DMS document, archive several Outlook items at once, and the document events
 * that follow a DMS document in the Office application. Each use case runs under the use-case
 * guard (one at a time across all Office processes) and through the use-case services; the archive
 * is reached through the archive services (ISaperionApplication, IDmsDocumentAccess).
 */
namespace Torderel.PeldeRel.OI.UseCases.Workflows
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Saperion;
    using Torderel.PeldeRel.Shared.Saperion.Data;
    using static Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;

    /// <summary>
    /// Holds no state of its own: every service, including the archive and message services at the
    /// end, is fetched from DmsServiceProvider each time it is used, so the class works with
    /// whatever instances the provider returns at that moment.
    /// </summary>
    [DmsService(typeof(IOiUseCasesEntryPoint))]
    public sealed class OiUseCasesEntryPoint : IOiUseCasesEntryPoint
    {
        /// <summary>
        /// GetSection appends the application name to this prefix to form a configuration section
        /// name.
        /// </summary>
        private const string ConfigurationSectionPrefix = "MsOffice.";

        #region IOiUseCasesEntryPoint

        public void QueryDocument(IOfficeApplicationAdapter applicationAdapter, string fileType)
        {
            // Checked before RunUseCase because the application, read from this adapter, selects
            // the use-case guard.
            if (applicationAdapter == null)
            {
                throw new ArgumentNullException(nameof(applicationAdapter), "NO application-adapter given!");
            }
            RunUseCase(applicationAdapter.Application, OiUseCase.FileOpen, () =>
            {
                var profile = (OiProfileQuery)Service<IOiProfileSelection>().SelectProfile(applicationAdapter.Application, typeof(OiProfileQuery));
                // A null profile ends the use case quietly, with no message and no document
                // loaded.
                if (profile == null)
                {
                    return;
                }
                // false loads the hit as not modifiable, which is enough for export and opening.
                IDmsDocument dmsDocument = FindDocument(profile.Ddc, profile.Mask, false);
                if (dmsDocument == null)
                {
                    return;
                }
                // The stored file is exported under the document's subject into the temporary
                // folder and opened there; the documents manager remembers it for the events.
                IDocument nativeDocument = (IDocument)dmsDocument.NativeDocument;
                string extension = Path.GetExtension(nativeDocument.FileName);
                // fileType supplies an extension only when the stored file name has none; for
                // example, a stored file with no extension and fileType docx gets ".docx".
                if (!string.IsNullOrEmpty(fileType) && string.IsNullOrEmpty(extension))
                {
                    extension = "." + fileType;
                }
                // The subject is used, or the XhDoc when the subject is null, with characters
                // invalid in file names replaced by underscores.
                string name = Service<IOiFileAndDirectoryService>().GuardInvalidFileNameCharacters(dmsDocument.Subject ?? dmsDocument.XhDoc, '_');
                // The extension is appended only when missing, ignoring case, so a subject
                // "Angebot.DOCX" stays as it is instead of becoming "Angebot.DOCX.docx". An empty
                // extension matches every name, so nothing is added.
                if (!name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    name += extension;
                }
                string fullFileName = Path.Combine(Service<IOiFileAndDirectoryService>().GetOiTemporaryPath(), name);
                nativeDocument.SaveAs(1, fullFileName);
                // No document adapter exists yet because the file is not open; the application
                // adapter is set directly, and DocumentOpen attaches the document adapter once the
                // file opens.
                var oiDocument = new OiDocument(null, OiUseCase.FileOpen) { ApplicationAdapter = applicationAdapter, Profile = profile, DmsDocument = dmsDocument };
                oiDocument.UseCaseData.OriginalDocumentFullName = fullFileName;
                oiDocument.UseCaseData.CurrentDdcName = profile.Ddc;
                // Keyed by the full file name because the document events look it up by the
                // adapter's FullFileName; the entry must exist before OpenDocument, or the open
                // event would find nothing.
                Service<IOiDocumentsManager>().AddOrUpdateOiDocumentWithKey(fullFileName, oiDocument);
                applicationAdapter.OpenDocument(fullFileName);
            });
        }

        public void ArchiveActiveDocument(IOfficeDocumentAdapter documentAdapter, IReadOnlyDictionary<string, string> additionalInfos)
        {
            GuardDocumentAdapter(documentAdapter);
            // Runs as FileArchive whereas ArchiveNewDocument runs as FileNew; both pass no
            // profile, so ArchiveDocument asks the user for one.
            RunUseCase(documentAdapter.ApplicationAdapter.Application, OiUseCase.FileArchive,
                () => ArchiveDocument(documentAdapter, OiUseCase.FileArchive, null));
        }

        public void ArchiveNewDocument(IOfficeDocumentAdapter documentAdapter)
        {
            GuardDocumentAdapter(documentAdapter);
            RunUseCase(documentAdapter.ApplicationAdapter.Application, OiUseCase.FileNew,
                () => ArchiveDocument(documentAdapter, OiUseCase.FileNew, null));
        }

        public void ArchiveSelectedDocuments(IOfficeApplicationAdapter applicationAdapter, IReadOnlyList<IOfficeDocumentAdapter> documentAdapters, IReadOnlyDictionary<string, string> additionalInfos)
        {
            if (applicationAdapter == null)
            {
                throw new ArgumentNullException(nameof(applicationAdapter), "NO application-adapter given!");
            }
            // A null or empty selection returns before any guard is taken, so nothing is recorded
            // and the user is not asked for a profile.
            if (documentAdapters == null || documentAdapters.Count == 0)
            {
                return;
            }
            // The whole selection runs as one FileNew use case, so the guard is taken once for all
            // items.
            RunUseCase(applicationAdapter.Application, OiUseCase.FileNew, () =>
            {
                // One profile for all selected items.
                OiProfileBase profile = SelectArchiveProfile(applicationAdapter.Application);
                if (profile == null)
                {
                    return;
                }
                // In bulk mode all selected mails become one DMS document, else one document each.
                if ((profile as OiProfileArchiveMail)?.BulkMode ?? false)
                {
                    // Only an OiProfileArchiveMail with BulkMode on takes this path; any other
                    // profile gives one DMS document per item. With three selected mails, the
                    // first becomes the document and the other two are passed on as extra files
                    // saved with it.
                    ArchiveDocument(documentAdapters[0], OiUseCase.FileNew, profile, documentAdapters.Skip(1).ToList());
                    return;
                }
                foreach (IOfficeDocumentAdapter documentAdapter in documentAdapters)
                {
                    // All items share the one profile, so the user chooses once; because
                    // HandleErrors wraps the whole loop, a failure in one item leaves the items
                    // after it unarchived.
                    ArchiveDocument(documentAdapter, OiUseCase.FileNew, profile);
                }
            });
        }

        public void AddToDocument(IOfficeDocumentAdapter documentAdapter)
        {
            GuardDocumentAdapter(documentAdapter);
            OiApplication application = documentAdapter.ApplicationAdapter.Application;
            RunUseCase(application, OiUseCase.FileAdd, () =>
            {
                var profile = (OiProfileAdd)Service<IOiProfileSelection>().SelectProfile(application, typeof(OiProfileAdd));
                if (profile == null)
                {
                    return;
                }
                // The add profile must name the query profile that finds the target document;
                // without one the use case fails with a message naming the profile.
                if (profile.QueryProfile == null)
                {
                    throw new OiUseCaseException($"Das Profil '{profile.Name}' nennt kein gültiges Suchprofil.");
                }
                // true loads the hit as modifiable, because a revision is checked in to it.
                IDmsDocument rootDocument = FindDocument(profile.QueryProfile.Ddc, profile.QueryProfile.Mask, true);
                if (rootDocument == null)
                {
                    return;
                }
                var oiDocument = new OiDocument(documentAdapter, OiUseCase.FileAdd) { Profile = profile, DmsDocument = rootDocument };
                oiDocument.UseCaseData.OriginalDocumentFullName = documentAdapter.FullFileName;
                oiDocument.UseCaseData.CurrentDdcName = profile.QueryProfile.Ddc;
                // The lock guard spans the revision info, the save and the check-in, and is
                // disposed before FinishArchiving runs.
                using (Service<IOiLockGuardian>().GuardLockState(OiLockState.Lock, rootDocument))
                {
                    // A false result ends the use case before anything is saved or checked in.
                    if (!Service<IOiRevisionInfoService>().AddRevisionInfo(oiDocument, rootDocument))
                    {
                        return;
                    }
                    string savedFile = SaveToTemporaryFile(oiDocument);
                    if (application == OiApplication.Outlook)
                    {
                        // A mail's attachments stay inside the saved mail when it becomes a revision.
                        oiDocument.UseCaseData.SaveAsFullName = savedFile;
                    }
                    AddRevision(rootDocument, savedFile);
                }
                // close is false: after a revision is added the Office document stays open.
                FinishArchiving(oiDocument, rootDocument, false);
            });
        }

        public void InsertLink(IOfficeDocumentAdapter documentAdapter)
        {
            GuardDocumentAdapter(documentAdapter);
            OiApplication application = documentAdapter.ApplicationAdapter.Application;
            RunUseCase(application, OiUseCase.FileInsertLink, () =>
            {
                var profile = (OiProfileInsert)Service<IOiProfileSelection>().SelectProfile(application, typeof(OiProfileInsert));
                if (profile == null)
                {
                    return;
                }
                IDmsDocument linkedDocument = FindDocument(profile.Ddc, profile.Mask, false);
                if (linkedDocument == null)
                {
                    return;
                }
                if (application == OiApplication.Outlook)
                {
                    // A mail gets the document (or a DLK link file to it) as attachment.
                    var oiDocument = new OiDocument(documentAdapter, OiUseCase.FileInsertLink) { Profile = profile };
                    // For Outlook the link info carries a file that is attached to the mail; the
                    // other applications get a link written into the document instead.
                    OiOutlookDocumentLinkInfo outlookLinkInfo = Service<IOiDocumentLinkService>().GetOutlookDocumentLinkInfo(oiDocument, linkedDocument);
                    Service<IOiAttachmentsProvider>().AddNewAttachment(documentAdapter, outlookLinkInfo.FullFileName, outlookLinkInfo.DisplayName);
                }
                else
                {
                    OiDocumentLinkInfo linkInfo = Service<IOiDocumentLinkService>().GetDocumentLinkInfo(linkedDocument);
                    documentAdapter.CreateDocumentLink(linkInfo.DisplayName, linkInfo.Address, linkInfo.ToolTipText);
                }
                // Runs in both branches once the link or attachment is in place.
                DocumentAccess.CloseDocument(linkedDocument);
            });
        }

        public string GetInitialStartupString(string name, IOfficeApplicationAdapter applicationAdapter)
        {
            // Returns an empty string, never null, for a missing name or adapter; otherwise the
            // key is read from the section with ".Setup" appended, with an empty default.
            if (string.IsNullOrEmpty(name) || applicationAdapter == null)
            {
                return string.Empty;
            }
            return Service<IDmsConfigurationHandler>().GetConfigurationValue(GetSection(applicationAdapter.Application) + ".Setup", name, string.Empty);
        }

        public void DocumentOpen(IOfficeDocumentAdapter documentAdapter)
        {
            // The null-conditional also covers a null adapter; documents without a full file name
            // are ignored.
            if (string.IsNullOrEmpty(documentAdapter?.FullFileName))
            {
                return;
            }
            // A document opened from the DMS gets its adapter, its DMS properties and captions.
            OiDocument oiDocument = Service<IOiDocumentsManager>().GetOiDocument(documentAdapter.FullFileName);
            // Only files registered by QueryDocument or by archiving have an entry; any other
            // opened file is left alone.
            if (oiDocument == null)
            {
                return;
            }
            // Attached here because QueryDocument registered the document before Office had opened
            // the file.
            oiDocument.DocumentAdapter = documentAdapter;
            // Errors are recorded and shown through HandleErrors, but no use-case guard is taken
            // for this event.
            HandleErrors(() => Service<IOiDocumentPropertiesProvider>().UpdateCaptions(oiDocument, oiDocument.DmsDocument, true));
        }

        /// <summary>
        /// Returns true on every path, so the close is never cancelled from here.
        /// </summary>
        public bool DocumentBeforeClose(IOfficeDocumentAdapter documentAdapter, bool forceCancelPrerequisitesCheck)
        {
            if (string.IsNullOrEmpty(documentAdapter?.FullFileName))
            {
                return true;
            }
            // The DMS document opened with it is released; the Office document closes.
            IOiDocumentsManager documentsManager = Service<IOiDocumentsManager>();
            OiDocument oiDocument = documentsManager.GetOiDocument(documentAdapter.FullFileName);
            if (oiDocument != null)
            {
                if (oiDocument.DmsDocument != null)
                {
                    // The DMS document is closed before the entry is removed; an entry without a
                    // DMS document is still removed.
                    DocumentAccess.CloseDocument(oiDocument.DmsDocument);
                }
                documentsManager.RemoveOiDocument(oiDocument, documentAdapter.FullFileName, false);
            }
            return true;
        }

        public void DocumentBeforeSave(IOfficeDocumentAdapter documentAdapter, bool isInNativeSaveAs, bool saveAsUi, ref bool cancel)
        {
            // A DMS document is saved where it is; it reaches the DMS through "add to document".
            if (string.IsNullOrEmpty(documentAdapter?.FullFileName) || isInNativeSaveAs)
            {
                // Leaves cancel untouched on every path, so the save always goes ahead.
                return;
            }
            OiDocument oiDocument = Service<IOiDocumentsManager>().GetOiDocument(documentAdapter.FullFileName);
            if (oiDocument != null)
            {
                // Only the native-saved flag is set for a registered document; unregistered
                // documents are left alone.
                Service<IOiDocumentService>().SetDocumentNativeSaved(oiDocument, true);
            }
        }

        public void Disconnect()
        {
            Dispose();
        }

        /// <summary>
        /// The null-conditional skips disposing when the provider returns no guardian; Disconnect
        /// ends in this same call.
        /// </summary>
        public void Dispose()
        {
            Service<IOiUseCaseGuardian>()?.Dispose();
        }

        #endregion

        #region use cases

        private void ArchiveDocument(IOfficeDocumentAdapter documentAdapter, OiUseCase useCase, OiProfileBase profile, IReadOnlyList<IOfficeDocumentAdapter> bulkDocuments = null)
        {
            OiApplication application = documentAdapter.ApplicationAdapter.Application;
            // A profile passed in by ArchiveSelectedDocuments is reused; only a null asks the user
            // here, and a cancelled choice ends the archiving.
            profile = profile ?? SelectArchiveProfile(application);
            if (profile == null)
            {
                return;
            }
            var oiDocument = new OiDocument(documentAdapter, useCase) { Profile = profile };
            oiDocument.UseCaseData.OriginalDocumentFullName = documentAdapter.FullFileName;
            oiDocument.UseCaseData.CurrentDdcName = profile.Ddc;
            // the new, empty DMS document of the profile's archive table, filled by the mappings
            IDmsDocument dmsDocument = Service<IOiDocumentServicesProvider>().CreateNewEmptyDmsDocument(profile.Ddc);
            if (dmsDocument == null)
            {
                // Failing here stops the use case before anything is saved, and HandleErrors shows
                // this text.
                throw new OiUseCaseException($"Für die Ablage '{profile.Ddc}' konnte kein neues DMS-Dokument angelegt werden.");
            }
            oiDocument.DmsDocument = dmsDocument;
            // Lawyer properties are only looked for when the document has a file name; an unsaved
            // document goes straight to the field mappings.
            if (!string.IsNullOrEmpty(documentAdapter.FullFileName))
            {
                // a letter the lawyer program handed over brings its case-file properties along
                Service<IOiDocumentLawyerPropertiesProvider>().CreateLawyerDocumentProperties(oiDocument, null);
            }
            // Fills the DMS document's properties, which must be in place before they are copied
            // onto the native document below.
            Service<IOiFieldMappingService>().ProcessFieldMappings(oiDocument);
            var mailProfile = profile as OiProfileArchiveMail;
            if (mailProfile != null)
            {
                Service<IOiAttachmentsProvider>().SelectAttachments(oiDocument, mailProfile);
            }
            // Each bulk item is saved under its own OiDocument with the same profile, so it gets
            // its own temporary file; its path is collected in SavedFullNames of the main
            // document.
            foreach (IOfficeDocumentAdapter bulkDocument in bulkDocuments ?? new IOfficeDocumentAdapter[0])
            {
                oiDocument.OutlookData.SavedFullNames.Add(SaveToTemporaryFile(new OiDocument(bulkDocument, useCase) { Profile = profile }));
            }
            oiDocument.UseCaseData.SaveAsFullName = SaveToTemporaryFile(oiDocument);
            string attachmentsPath = null;
            // Attachments are written out only for a mail profile with at least one attachment;
            // otherwise attachmentsPath stays null, and the cleanup after storing is skipped.
            if (mailProfile != null && oiDocument.OutlookData.Attachments.Count > 0)
            {
                attachmentsPath = Service<IOiFileAndDirectoryService>().GetOiTemporaryPath();
                Service<IOiAttachmentsProvider>().SaveAttachments(attachmentsPath, oiDocument);
            }
            // the files into the native document, the index values onto it, then stored with the mask
            var nativeDocument = (IDocument)dmsDocument.NativeDocument;
            foreach (string fileName in Service<IOiDocumentService>().GetAllFileNamesToArchive(oiDocument))
            {
                nativeDocument.InsertFile(fileName);
            }
            // Only properties with a non-empty string value are copied onto the native document.
            foreach (DmsDocumentProperty property in dmsDocument.Properties.Where(p => !string.IsNullOrEmpty(p.StringValue)))
            {
                nativeDocument.SetProperty(property.Name, property.StringValue);
            }
            // Without an OiProfileArchive the mask stays hidden; with one, HideMask false shows
            // the mask when storing.
            bool hideMask = (profile as OiProfileArchive)?.HideMask ?? true;
            DocumentAccess.StoreNewDocument(dmsDocument, profile.Mask, !hideMask);
            if (attachmentsPath != null)
            {
                // The temporary attachments folder is removed only after the document has been
                // stored.
                Service<IOiAttachmentsProvider>().RemoveAttachmentsPath(attachmentsPath);
            }
            // ArchiveAndClose decides whether the Office document closes; for a profile that is
            // not an OiProfileArchive it stays open.
            FinishArchiving(oiDocument, dmsDocument, (profile as OiProfileArchive)?.ArchiveAndClose ?? false);
            // Runs last, after the document is stored, captioned and possibly closed.
            Service<IOiDocumentLawyerPropertiesProvider>().PerformInitialFilingFinalization(oiDocument);
        }

        /// <summary>
        /// Reads the stored document back, writes its DMS properties and captions into the Office
        /// document and keeps it as DMS document; closes it when the profile says so.
        /// </summary>
        private void FinishArchiving(OiDocument oiDocument, IDmsDocument dmsDocument, bool close)
        {
            DocumentAccess.CloseDocument(dmsDocument);
            DocumentAccess.GetDocumentProperties(dmsDocument, true);
            // The archive may return no unique id; the XhDoc then stands in, so captions and links
            // always have an id.
            if (string.IsNullOrEmpty(dmsDocument.UniqueDocId))
            {
                dmsDocument.UniqueDocId = dmsDocument.XhDoc;
            }
            IOfficeDocumentAdapter documentAdapter = oiDocument.DocumentAdapter;
            // Outlook items are not captioned, saved or registered; for them only the optional
            // close applies.
            if (documentAdapter.ApplicationAdapter.Application != OiApplication.Outlook)
            {
                Service<IOiDocumentPropertiesProvider>().UpdateCaptions(oiDocument, dmsDocument, true);
                using (Service<IOiNoEventsGuardian>().GuardNoEventsBlock(documentAdapter))
                {
                    documentAdapter.Save();
                }
                // From here on the document events find this document by its file name.
                Service<IOiDocumentsManager>().AddOrUpdateOiDocument(oiDocument);
            }
            if (close)
            {
                using (Service<IOiNoEventsGuardian>().GuardNoEventsBlock(documentAdapter))
                {
                    documentAdapter.Close();
                }
            }
        }

        /// <summary>Saves the Office document into the temporary folder under the use case's file name.</summary>
        private string SaveToTemporaryFile(OiDocument oiDocument)
        {
            string fileName = Service<IOiDocumentService>().GetFileNameForDocument(oiDocument);
            string saveAsFullName = Path.Combine(Service<IOiFileAndDirectoryService>().GetOiTemporaryPath(), fileName);
            using (Service<IOiNoEventsGuardian>().GuardNoEventsBlock(oiDocument.DocumentAdapter))
            {
                oiDocument.DocumentAdapter.SaveAs(saveAsFullName, true);
            }
            // Stored on the document as well as returned, so later steps can read the path from
            // UseCaseData.
            oiDocument.UseCaseData.SaveAsFullName = saveAsFullName;
            return saveAsFullName;
        }

        /// <summary>The file becomes the new revision of the document's first element, with its comment.</summary>
        private void AddRevision(IDmsDocument rootDocument, string fullFileName)
        {
            // Checked out first because the native file is overwritten in place; any failure that
            // is not a system exception discards the checkout and rethrows, so the document does
            // not stay checked out.
            DocumentAccess.CheckoutDocument(rootDocument, false);
            var nativeDocument = (IDocument)rootDocument.NativeDocument;
            try
            {
                File.Copy(fullFileName, nativeDocument.FileFullName, true);
                // The revision comment is copied from the root document's properties onto the
                // native document before the check-in.
                nativeDocument.SetProperty("SvRevComment", rootDocument.Properties.GetPropertyValue("SvRevComment"));
                DocumentAccess.CheckinDocument(rootDocument);
            }
            catch (Exception ex) when (!ex.IsSystemException())
            {
                // Exceptions that IsSystemException accepts skip this discard and propagate
                // unchanged.
                DocumentAccess.DiscardDocument(rootDocument);
                throw;
            }
        }

        /// <summary>
        /// Lets the user query with the query mask of the archive table and loads the document
        /// that they pick among the hits; with none the user is told, a cancelled query loads
        /// nothing. A modifiable document is locked for this user.
        /// </summary>
        private IDmsDocument FindDocument(string ddcName, string maskName, bool modifiable)
        {
            string hexUid;
            // A using statement accepts null, so a null mask and a null cursor cause no error on
            // disposal; the mask and cursor are disposed before loading, and only the hit's HexUid
            // leaves the block.
            using (IMask mask = SaperionApplication.UserQuery(ddcName, maskName))
            using (ICursor cursor = mask?.Cursor)
            {
                if (mask == null)
                {
                    return null;
                }
                if (cursor == null || cursor.Count == 0)
                {
                    // Message number 953 formats as DMS-OI-0953.
                    MessageService.ShowWarningMessage($"{OiUiGlobals.Messages.MakeMessageNumber(953)}\n\nIn der Ablage '{ddcName}' wurde mit der Maske '{maskName}' kein Dokument gefunden.");
                    return null;
                }
                using (IDocument hit = cursor.Document)
                {
                    hexUid = hit.HexUid;
                }
            }
            // A new DTO is built from the archive table name and the modifiable flag as a string,
            // "True" or "False".
            var dmsDocument = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string>
            {
                { "CtxtDocument", ddcName }, { "CtxtDocumentModifiable", modifiable.ToString() }
            });
            dmsDocument.XhDoc = hexUid;
            // The second argument is the inverse of modifiable: true for a read-only load.
            DocumentAccess.GetDocumentProperties(dmsDocument, !modifiable);
            // The same fallback as in FinishArchiving: with no unique id from the archive, the
            // HexUid stands in.
            if (string.IsNullOrEmpty(dmsDocument.UniqueDocId))
            {
                dmsDocument.UniqueDocId = hexUid;
            }
            return dmsDocument;
        }

        private OiProfileBase SelectArchiveProfile(OiApplication application)
        {
            // Outlook asks for a mail archive profile, every other application for an
            // OiProfileArchive.
            return Service<IOiProfileSelection>().SelectProfile(application,
                application == OiApplication.Outlook ? typeof(OiProfileArchiveMail) : typeof(OiProfileArchive));
        }

        /// <summary>
        /// Runs a use case under the use-case guard; a failure is recorded and shown to the user.
        /// </summary>
        private void RunUseCase(OiApplication application, OiUseCase useCase, Action useCaseSteps)
        {
            // The scope labels its record with application and use case, for example "Outlook |
            // FileNew".
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, UseCaseWorkflowsModule.RunUseCase, $"{application} | {useCase}", null, this))
            using (IOiUseCaseGuard guard = Service<IOiUseCaseGuardian>().GuardOiUseCase(application, useCase, true))
            {
                // When the guard refuses, the steps are skipped without a message to the user;
                // only the scope records it.
                if (!guard.UseCaseAllowedToRun)
                {
                    scope.RecordInformation("use case NOT allowed to run now");
                    return;
                }
                // HandleErrors runs inside the guard, so the guard is disposed only after any
                // error message has been shown.
                HandleErrors(useCaseSteps);
            }
        }

        private void HandleErrors(Action steps)
        {
            try
            {
                steps();
            }
            catch (Exception ex) when (!ex.IsSystemException())
            {
                // Exceptions that IsSystemException accepts are not caught here and reach the
                // caller of the use case.
                DmsRecorder.RecordError(Reasons.OfficeIntegration, UseCaseWorkflowsModule.RunUseCase, null, ex);
                var useCaseException = ex as OiUseCaseException;
                // An OiUseCaseException shows its DMS number and message, and Trim removes the
                // leading line breaks when the number is empty; any other exception shows
                // DMS-OI-0999 with the message of the innermost exception from GetBaseException.
                MessageService.ShowErrorMessage(useCaseException != null
                    ? $"{useCaseException.DmsErrorNumber}\n\n{useCaseException.Message}".Trim()
                    : $"{OiUiGlobals.Messages.MakeMessageNumber(999)}\n\nDie Aktion wurde wegen eines Fehlers abgebrochen:\n{ex.GetBaseException().Message}");
            }
        }

        private static void GuardDocumentAdapter(IOfficeDocumentAdapter documentAdapter)
        {
            // A null adapter and an adapter without an application adapter both fail here, because
            // every caller reads documentAdapter.ApplicationAdapter.Application next.
            if (documentAdapter?.ApplicationAdapter == null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter with application-adapter given!");
            }
        }

        private static string GetSection(OiApplication application)
        {
            // For example, Outlook gives "MsOffice.Outlook", and GetInitialStartupString reads
            // "MsOffice.Outlook.Setup".
            return ConfigurationSectionPrefix + application;
        }

        #endregion

        #region services

        private static TService Service<TService>() where TService : class
        {
            return DmsServiceProvider.GetService<TService>();
        }

        /// <summary>
        /// Expression-bodied, so each access asks the provider again and nothing is cached.
        /// </summary>
        private ISaperionApplication SaperionApplication => Service<ISaperionApplication>();

        private IDmsDocumentAccess DocumentAccess => Service<IDmsDocumentAccess>();

        private IOiUiMessageService MessageService => Service<IOiUiMessageService>();

        #endregion
    }
}
