#region File- and Class-Description

/// <summary>
/// File <c>OiDocumentService.cs</c>.
/// <para>A service for document file-name algorithms with integration into the DMS (i) document environment.</para>
/// <remarks>This file provides the implementation of the DMS (i) document-services.</remarks>
/// </summary>

#endregion

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;


namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// <para>A document service defines different handlers for each supported use case to determine the final document file-name.</para>
    /// </summary>
    [DmsService(typeof(IOiDocumentService))]
    public sealed class OiDocumentService : IOiDocumentService
    {
        #region private fields

        /// <summary>
        /// Resolved lazily on first use by the FileAndDirectoryService property; the strategies
        /// call it to replace invalid file-name characters.
        /// </summary>
        private IOiFileAndDirectoryService _fileAndDirService;
        /// <summary>
        /// Resolved lazily by the DocumentPropertyAccess property and used only when
        /// GetArchiveTableName must look up the DDC name by XHDOC.
        /// </summary>
        private IDmsDocumentPropertyAccess _documentPropertyAccess;
        /// <summary>
        /// Built on first access by DocumentFileNameStrategies. Its delegates are bound to this
        /// instance, which lets GetFileNameForDocument compare an entry with
        /// GetDocumentFileNameBasedOnProfile by delegate equality.
        /// </summary>
        private IDictionary<OiUseCase, Func<OiDocument, string>> _documentFileNameStrategies;
        /// <summary>
        /// Resolved lazily by SettingsService. It is read only when a document with a physical path
        /// decides whether to keep its existing extension.
        /// </summary>
        private IOiSettingsService _oiSettingsService;

        #endregion

        #region public interface IOiDocumentService

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no doc-adapter in <paramref name="oiDocument"/>.</exception>
        public string GetFileNameForDocument(OiDocument oiDocument)
        {
            // Every caller of the private helpers enters through a public method, so these checks
            // guard the whole chain. The helpers repeat them only for direct calls.
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO doc-adapter in OI-document!");
            }

            // This stays empty if the strategy yields nothing, and the empty value is then
            // returned without any extension.
            string relativeFileName = string.Empty;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.GetFileNameForDocument,
                $"{oiDocument.UseCase} | {oiDocument.DocumentAdapter.Name}"))
            {
                try
                {
                    // This throws OiUseCaseException when the use case has no entry in
                    // DocumentFileNameStrategies. That exception also passes through the catch
                    // below.
                    relativeFileName = GetDocumentFileNameForUseCase(oiDocument);
                    // An empty strategy result skips every extension step, because
                    // AppendDocumentFileExtensionForUseCase rejects an empty name with
                    // ArgumentNullException.
                    if (!string.IsNullOrEmpty(relativeFileName))
                    {
                        // No full path means the document has never been saved to disk. It gets
                        // the default save extension because there is no existing one to keep.
                        if (string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullPath))
                        {
                            relativeFileName = AppendDocumentFileExtensionForUseCase(relativeFileName, oiDocument);
                            scope.RecordInformation("ADDED extension due to full-path!");
                        }
                        else if (DocumentFileNameStrategies.ContainsKey(oiDocument.UseCase)
                                 && DocumentFileNameStrategies[oiDocument.UseCase] == GetDocumentFileNameBasedOnProfile)
                        {
                            relativeFileName = AppendDocumentFileExtensionForUseCase(relativeFileName, oiDocument);
                            scope.RecordInformation("ADDED extension due to file-name-strategy!");
                        }
                        // For Outlook items the name must end with the save extension from
                        // GuardSaveExtension. Example: a checked-in mail named "Offer" with a full
                        // path skips both branches above. If its save extension is ".msg", "Offer"
                        // does not end with ".msg", so AppendDocumentFileExtensionForUseCase runs
                        // here.
                        if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook)
                        {
                            if (string.IsNullOrEmpty(relativeFileName))
                            {
                                relativeFileName = AppendDocumentFileExtensionForUseCase(relativeFileName, oiDocument);
                            }
                            // The comparison ignores case, so "Offer.MSG" counts as already ending
                            // with ".msg" and gets no second extension.
                            if (!relativeFileName.EndsWith(GuardSaveExtension(oiDocument), StringComparison.OrdinalIgnoreCase))
                            {
                                relativeFileName = AppendDocumentFileExtensionForUseCase(relativeFileName, oiDocument);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // System exceptions, as classified by IsSystemException, are rethrown
                    // unchanged. All others are recorded and then wrapped, so callers see a single
                    // OiUseCaseException type that carries the document name and the use-case
                    // name.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusinessModule.GetFileNameForDocument, null, ex);
                    throw new OiUseCaseException($"Für das Dokument {oiDocument.DocumentAdapter.Name} im Rahmen der Aktion '{oiDocument.UseCase.GetUseCaseName()}' "
                                                 + "konnte kein Dateiname ermittelt werden.", ex);
                }

                // The scope return value is set only on success. Every failure leaves the using
                // block by throwing.
                scope.SetScopeReturnValue(relativeFileName);
            }

            return relativeFileName;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no doc-adapter in <paramref name="oiDocument"/>.</exception>
        public bool HasDocumentChanged(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO doc-adapter in OI-document!");
            }

            bool retVal;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.HasDocumentChanged,
                $"{oiDocument.UseCase.GetUseCaseName()} | {oiDocument.DocumentAdapter.Name} | {oiDocument.UseCaseData.NativeSaved}"))
            {
                // The result is true if either the adapter reports unsaved edits or
                // SetDocumentNativeSaved flagged the document. A native save therefore still
                // counts as a change even when the adapter's Modified flag is false.
                retVal = oiDocument.DocumentAdapter.Modified || oiDocument.UseCaseData.NativeSaved;
                scope.SetScopeReturnValue($"HasChanged = {retVal}");
            }

            return retVal;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no doc-adapter in <paramref name="oiDocument"/>.</exception>
        public void SetDocumentNativeSaved(OiDocument oiDocument, bool nativeSaved)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO doc-adapter in OI-document!");
            }

            // The scope label falls back to the original document name when the adapter has no
            // full file name yet.
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.SetDocumentNativeSaved,
                $"{oiDocument.DocumentAdapter.FullFileName ?? oiDocument.UseCaseData.OriginalDocumentFullName}"))
            {
                // This flag lives on the per-document UseCaseData. It is the second input that
                // HasDocumentChanged combines with the adapter's Modified state.
                oiDocument.UseCaseData.NativeSaved = nativeSaved;
                scope.RecordInformation($"native-saved = {nativeSaved} SET!");
            }
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        public string GetArchiveTableName(OiDocument oiDocument, string xhDoc = null)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            string ddcName;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.GetArchiveTableName, $"XHDOC: {xhDoc}"))
            {
                // The lookup order is: the profile's DDC first, then the DDC name cached in
                // UseCaseData, and only then a lookup by XHDOC. The profile value is returned
                // directly and is never written to the cache.
                if (oiDocument.Profile != null)
                {
                    ddcName = oiDocument.Profile.Ddc;
                    scope.RecordInformation($"DDC-name {ddcName} taken from OI-profile!");
                }
                else
                {
                    ddcName = oiDocument.UseCaseData.CurrentDdcName;
                    scope.RecordInformation($"Current DDC: {ddcName}");
                    if (string.IsNullOrEmpty(ddcName))
                    {
                        // An explicit xhDoc argument takes priority over the XHDOC of the attached
                        // DMS document. The null-conditional operator keeps a document without a
                        // DmsDocument from throwing here.
                        string dokXh = xhDoc;
                        if (string.IsNullOrEmpty(dokXh))
                        {
                            dokXh = oiDocument.DmsDocument?.XhDoc;
                        }
                        if (!string.IsNullOrEmpty(dokXh))
                        {
                            ddcName = DocumentPropertyAccess.GetArchiveTableName(dokXh);
                        }
                        else
                        {
                            // Without any XHDOC, ddcName stays null or empty and that value is
                            // returned to the caller.
                            scope.RecordInformation("WARNING: NO XHDOC for fallback!");
                        }
                        oiDocument.UseCaseData.CurrentDdcName = ddcName;
                    }
                }
                scope.SetScopeReturnValue($"resulting DDC: {ddcName}");
            }

            return ddcName;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no OI-profile, no main-doc save-as-fullname</exception>
        public IReadOnlyList<string> GetAllFileNamesToArchive(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            // The profile is required up front, although it is read only on the Outlook path,
            // where it supplies ArchiveOriginal and BulkMode.
            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException("NO OI-profile given!");
            }
            if (string.IsNullOrEmpty(oiDocument.UseCaseData.SaveAsFullName))
            {
                throw new MemberAccessException("NO main-doc save-as-fullname!");
            }

            IList<string> allFileNamesToArchive;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.GetAllFileNamesToArchive,
                $"application = {oiDocument.ApplicationAdapter.Application}"))
            {
                bool bulkMode = false;
                allFileNamesToArchive = new List<string>();
                if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook)
                {
                    // A mail-archive profile can come directly or nested inside an add profile. If
                    // neither exists, archMailProf is null and the defaults below apply.
                    var archMailProf = oiDocument.Profile as OiProfileArchiveMail;
                    if (archMailProf == null)
                    {
                        archMailProf = (oiDocument.Profile as OiProfileAdd)?.ArchiveMailProfile;
                        scope.RecordInformation($"using NESTED archive-mail-profile = {(archMailProf != null ? "Ok" : "<null>")}");
                    }
                    // The defaults apply when no mail profile exists: archive the original, and
                    // bulk mode off.
                    bool archiveOriginal = archMailProf?.ArchiveOriginal ?? true;
                    scope.RecordInformation($"archive original = {archiveOriginal}");
                    bulkMode = archMailProf?.BulkMode ?? false;
                    scope.RecordInformation($"bulk-mode ON = {bulkMode}");

                    // The non-short-circuit OR adds the main document when either flag is set.
                    // Example: ArchiveOriginal false and BulkMode false leave the mail itself out,
                    // so only its attachments are archived.
                    if (archiveOriginal | bulkMode)
                    {
                        allFileNamesToArchive.Add(oiDocument.UseCaseData.SaveAsFullName);
                        scope.RecordInformation($"main-doc added '{oiDocument.UseCaseData.SaveAsFullName}'");
                    }
                }
                else
                {
                    // For applications other than Outlook, the main document is the only file that
                    // gets archived.
                    allFileNamesToArchive.Add(oiDocument.UseCaseData.SaveAsFullName);
                    scope.RecordInformation($"main-doc added '{oiDocument.UseCaseData.SaveAsFullName}'");
                }

                if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook)
                {
                    // Without bulk mode, every attachment's full file name is appended after the
                    // main document. Example: a mail with two attachments and ArchiveOriginal true
                    // yields three entries, and with ArchiveOriginal false it yields two.
                    if (!bulkMode)
                    {
                        scope.RecordInformation("NO bulk-mode");
                        scope.RecordInformation("adding attachments (if any) for Outlook...");
                        foreach (IOfficeAttachmentAdapter attachmentAdapter in oiDocument.OutlookData.Attachments)
                        {
                            allFileNamesToArchive.Add(attachmentAdapter.FullFileName);
                            scope.RecordInformation($"attachment ADDED '{attachmentAdapter.FullFileName}'");
                        }
                    }
                    else
                    {
                        // In bulk mode, attachments are not listed separately. Instead, every name
                        // in SavedFullNames is appended after the main document, so three saved
                        // items yield four entries.
                        scope.RecordInformation("bulk-mode ON");
                        if (oiDocument.OutlookData.SavedFullNames.Count > 0)
                        {
                            foreach (string savedFullName in oiDocument.OutlookData.SavedFullNames)
                            {
                                allFileNamesToArchive.Add(savedFullName);
                                scope.RecordInformation($"item ADDED '{savedFullName}'");
                            }
                        }
                    }
                }

                scope.SetScopeReturnValue(allFileNamesToArchive.Count);
            }

            // The cast succeeds because the list was created as List<string>, which implements
            // IReadOnlyList<string>.
            return (IReadOnlyList<string>)allFileNamesToArchive;
        }
        #endregion

        #region static assignments

        /// <summary>
        /// The dictionary with the document-file-name-strategies per use-case.
        /// </summary>
        /// <remarks>no remarks.</remarks>
        /// <returns>a <see cref="IDictionary{TKey,TValue}"/> with the use-cases as keys and functions defining the strategies of determining the document-file-names as the dictionary values.</returns>
        private IDictionary<OiUseCase, Func<OiDocument, string>> DocumentFileNameStrategies =>
            _documentFileNameStrategies
            ?? (_documentFileNameStrategies = new Dictionary<OiUseCase, Func<OiDocument, string>>
            {
                // Open-mode-independent use-cases
                { OiUseCase.FileAdd, GetDocumentFileNameBasedOnProfile },
                { OiUseCase.FileCheckIn, GetDocumentFileNameBasedOnBasicName },
                // Open-mode-dependent use-cases
                { OiUseCase.FileOpen, GetDocumentFileNameBasedOnProfile },
                { OiUseCase.FileNew, GetDocumentFileNameBasedOnProfile },
                { OiUseCase.FileArchive, GetDocumentFileNameBasedOnAlreadySaved }
            });

        #endregion

        #region Live properties

        /// <summary>
        /// A service via <see cref="IDmsDocumentPropertyAccess"/> providing access to a DDC-properties.
        /// </summary>
        /// <remarks>no remarks.</remarks>
        /// <value>the <see cref="IDmsDocumentPropertyAccess"/>-instance on <see langword="get"/>.</value>
        private IDmsDocumentPropertyAccess DocumentPropertyAccess =>
            _documentPropertyAccess
            ?? (_documentPropertyAccess = DmsServiceProvider.GetService<IDmsDocumentPropertyAccess>());

        /// <summary>
        /// A service for file and directory operations, e.g. guarding file-name characters.
        /// </summary>
        /// <remarks>no remarks.</remarks>
        /// <value>the <see cref="IOiFileAndDirectoryService"/>-instance on <see langword="get"/>.</value>
        /// <exception cref="Exception">via <see cref="LazyInitializer"/>.<see cref="LazyInitializer.EnsureInitialized{T}(ref T, Func{T})"/> if no resulting <see cref="IOiFileAndDirectoryService"/> instance</exception>
        private IOiFileAndDirectoryService FileAndDirectoryService =>
            _fileAndDirService
            ?? LazyInitializer.EnsureInitialized(ref _fileAndDirService,
                    () => DmsServiceProvider.GetService<IOiFileAndDirectoryService>());

        /// <summary>
        /// A service for handling OI-productive settings, e.g. the <see cref="OiSettings"/>' <see cref="OiSettings.UseCaseParameter"><c>UseCaseParameter</c></see>'s <see cref="OiUseCaseParameter.UseExistingFileExtension">UseExistingFileExtension</see>.
        /// </summary>
        /// <remarks>no remarks.</remarks>
        /// <value>the <see cref="IOiSettingsService"/>-instance on <see langword="get"/>.</value>
        private IOiSettingsService SettingsService =>
            _oiSettingsService
            ?? (_oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>());

        #endregion

        #region Strategies

        /// <summary>
        /// Provides the document file-name without file-extension what may or may not ignore the existing document file-name.
        /// </summary>
        /// <remarks>It's using <see cref="OiDocument.UseCase"/> and strategy assignments in <see cref="DocumentFileNameStrategies"/>.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>the file-name without extension</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="OiUseCaseException">if no default document file-name strategy for <see cref="OiDocument.UseCase"><paramref name="oiDocument"/>'s <c>UseCase</c></see> - if no default document file-name can be determined!</exception>
        private string GetDocumentFileNameForUseCase(OiDocument oiDocument)
        {
            // The lookup uses the document's UseCase as the key. Any use case not present in
            // DocumentFileNameStrategies ends in OiUseCaseException instead of a default name.
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            string relativeFileName;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.GetDocumentFileNameForUseCase,
                $"{oiDocument.UseCase}"))
            {
                Func<OiDocument, string> fileNameStrategyMethod = null;
                if (DocumentFileNameStrategies.ContainsKey(oiDocument.UseCase))
                {
                    fileNameStrategyMethod = DocumentFileNameStrategies[oiDocument.UseCase];
                }
                if (fileNameStrategyMethod != null)
                {
                    // The strategies return names without an extension. Extensions are added only
                    // later by GetFileNameForDocument.
                    relativeFileName = fileNameStrategyMethod(oiDocument);
                }
                else
                {
                    scope.RecordInformation($"ERROR: NO strategy for {oiDocument.UseCase}!!!");
                    throw new OiUseCaseException($"Für den Ablauf '{oiDocument.UseCase.GetUseCaseName()}' konnte keine Strategie ermittelt werden!");
                }

                scope.SetScopeReturnValue(relativeFileName);
            }

            return relativeFileName;
        }

        /// <summary>
        /// Provides the document file-name without file-extension at the base of the profile.
        /// </summary>
        /// <remarks>For Outlook it's using the subject; otherwise, or as fall-back, <see cref="OiDocument.Profile"/>'s <see cref="OiProfileBase.Name"><c>Name</c></see> and the current timestamp. Strips invalid file-name charactes for the productive file systems.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>the file-name without extension</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no OI-profile given.</exception>
        private string GetDocumentFileNameBasedOnProfile(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException("NO OI-profile!");
            }

            // Only Outlook items try the subject first. All other applications go straight to the
            // profile-name fallback.
            string guardedFileName = null;
            if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook)
            {
                guardedFileName = GuardSubjectAsFileName(oiDocument);
            }
            // The fallback applies when the subject is missing, or when it is blank after trimming
            // in GuardSubjectAsFileName. It builds "<guarded profile
            // name>_<yyyyMMdd>_<HHmmssfff>", which is eight date digits, an underscore, and nine
            // time digits including milliseconds, so names created one after another differ.
            if (string.IsNullOrEmpty(guardedFileName))
            {
                string guardedProfileName = GuardProfileNameAsFileName(oiDocument);
                string timeStamp = $"{DateTime.Now:yyyyMMdd}_{DateTime.Now:HHmmssfff}";
                guardedFileName = $"{guardedProfileName}_{timeStamp}";
            }
            guardedFileName = ConfirmDocumentFileName(guardedFileName);
            return guardedFileName;
        }


        /// <summary>
        /// Provides the document file-name without file-extension at the base of its basic native document-name ignoring changes.
        /// </summary>
        /// <remarks>It's using <see cref="OiDocument.DocumentAdapter"/>'s name and strips invalid file-name charactes for the productive file systems.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>the file-name without extension</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no document-adapter in <paramref name="oiDocument"/>.</exception>
        private string GetDocumentFileNameBasedOnBasicName(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO document-adapter!");
            }

            // This uses the document's current name unchanged except for invalid characters, which
            // are guarded with '-' as the replacement argument. Example: the name "Plan" stays
            // "Plan".
            string guardedFileName = oiDocument.DocumentAdapter.Name;
            guardedFileName = FileAndDirectoryService.GuardInvalidFileNameCharacters(guardedFileName, '-');
            return guardedFileName;
        }

        /// <summary>
        /// Provides the document file-name without file-extension at the base of its already native technical document-filename.
        /// </summary>
        /// <remarks>It's using <see cref="OiDocument.DocumentAdapter"/>'s name and strips invalid file-name charactes for the productive file systems.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>the file-name without extension</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no document-adapter in <paramref name="oiDocument"/>.</exception>
        private string GetDocumentFileNameBasedOnAlreadySaved(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO document-adapter!");
            }

            // A document that already has a physical path keeps its own name. A purely logical
            // document gets a profile-based name instead, which requires a profile and otherwise
            // throws MemberAccessException.
            return !string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullPath)
                ? GetDocumentFileNameBasedOnBasicName(oiDocument)
                : GetDocumentFileNameBasedOnProfile(oiDocument);
        }

        /// <summary>
        /// Provides the profile's name but guarded against path-separators and forbidden characters.
        /// </summary>
        /// <remarks>It's using <see cref="OiDocument.Profile"/>'s name.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>a stripped profile-name</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no OI-profile assigned to <paramref name="oiDocument"/>.</exception>
        private string GuardProfileNameAsFileName(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException("NO OI-profile!");
            }

            string guardedFileName;
            // The name falls back in this order: the profile name, then the DMS property BETREFF,
            // then the use-case enum name. Without a DmsDocument the BETREFF step is skipped.
            if (string.IsNullOrEmpty(oiDocument.Profile.Name))
            {
                guardedFileName = oiDocument.DmsDocument != null && oiDocument.DmsDocument.Properties.Exists("BETREFF")
                    ? oiDocument.DmsDocument.Properties["BETREFF"].StringValue
                    : oiDocument.UseCase.ToString();
            }
            else
            {
                guardedFileName = oiDocument.Profile.Name;
            }
            // The guarding runs on the chosen name whichever source supplied it.
            guardedFileName = FileAndDirectoryService.GuardInvalidFileNameCharacters(guardedFileName, '-');
            if (!string.IsNullOrEmpty(guardedFileName))
            {
                // Dots become underscores, so an appended extension stays the only dot in the file
                // name. Example: "Rep.v2" becomes "Rep_v2", and Path.GetExtension later sees only
                // the appended extension.
                guardedFileName = guardedFileName.Replace('.', '_');
            }
            return guardedFileName;
        }

        /// <summary>
        /// Provides the subject-line but guarded against path-separators and forbidden characters.
        /// </summary>
        /// <remarks>It's using <see cref="OiDocument.DocumentAdapter"/>'s name.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>a stripped subject-line</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="MemberAccessException">if no document-adapter in <paramref name="oiDocument"/>.</exception>
        private string GuardSubjectAsFileName(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }
            if (oiDocument.DocumentAdapter == null)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            string guardedFileName;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.GuardSubjectAsFileName,
                $"subject = {oiDocument.DocumentAdapter.Name ?? "<null>"}"))
            {
                // The subject is read from the adapter's Name. Null or whitespace-only subjects
                // come back as null or empty, which makes GetDocumentFileNameBasedOnProfile fall
                // back to the profile name.
                guardedFileName = oiDocument.DocumentAdapter.Name;
                if (!string.IsNullOrEmpty(guardedFileName))
                {
                    guardedFileName = guardedFileName.Trim();
                    scope.RecordInformation($"AFTER trim = '{guardedFileName}'");
                    if (!string.IsNullOrEmpty(guardedFileName))
                    {
                        // Subjects are guarded with '_' as the replacement argument, while profile
                        // names and basic names use '-'.
                        guardedFileName = FileAndDirectoryService.GuardInvalidFileNameCharacters(guardedFileName, '_');
                    }
                }
                scope.SetScopeReturnValue($"document file-name = {guardedFileName ?? "<null>"}");
            }
            return guardedFileName;
        }

        private string ConfirmDocumentFileName(string docFileName)
        {
            return docFileName;
        }

        private string AppendDocumentFileExtensionForUseCase(string documentName, OiDocument oiDocument)
        {
            // An empty name is rejected because appending an extension alone would produce a file
            // name without a base name.
            if (string.IsNullOrEmpty(documentName))
            {
                throw new ArgumentNullException(nameof(documentName), "NO documentName given!");
            }
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            string docFileName;
            using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusinessModule.AppendDocumentFileExtensionForUseCase, $"{documentName}"))
            {
                docFileName = documentName;
                string saveExtension;
                // The branch order matters: a logical document always uses the default extension.
                // A physical document keeps its current extension if the setting says so, keeps it
                // anyway if it has macros, and otherwise uses the default. Example: a physical
                // macro document "C:\x\Plan.xlsm" with the setting off still yields ".xlsm", so
                // "Plan" becomes "Plan.xlsm".
                if (string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullPath))
                {
                    saveExtension = GuardSaveExtension(oiDocument);
                    scope.RecordInformation("LOGICAL document -> default save-ext used!");
                }
                else if (SettingsService.OiSettings.UseCaseParameter.UseExistingFileExtension)
                {
                    // Path.GetExtension returns the extension including its dot. For a file name
                    // without an extension it returns an empty string, which leaves the name
                    // unchanged below.
                    saveExtension = Path.GetExtension(oiDocument.DocumentAdapter.FullFileName);
                    scope.RecordInformation("PHYSICAL document -> current ext used!");
                }
                else if (oiDocument.DocumentAdapter.HasMacros)
                {
                    saveExtension = Path.GetExtension(oiDocument.DocumentAdapter.FullFileName);
                    scope.RecordInformation("MACRO-ENABLED document -> ALWAYS current ext used!");
                }
                else
                {
                    saveExtension = GuardSaveExtension(oiDocument);
                    scope.RecordInformation("DONT USE EXISTING -> default save-ext used!");
                }
                scope.RecordInformation($"save-extension = {saveExtension}");
                // A null or empty extension leaves the name without any suffix.
                if (!string.IsNullOrEmpty(saveExtension))
                {
                    docFileName += saveExtension;
                }

                scope.SetScopeReturnValue(docFileName);
            }

            return docFileName;
        }

        /// <summary>
        /// A fall-back default file extension based on the <see cref="IOfficeApplicationAdapter"/>.
        /// </summary>
        /// <remarks>It uses the <see cref="IOfficeDocumentAdapter"/>'s <see cref="IOfficeDocumentAdapter.GetDocumentSaveExtension()"><c>GetDocumentSaveExtension</c></see>-method and <see cref="IOfficeApplicationAdapter"/>'s <see cref="IOfficeApplicationAdapter.GetDefaultSaveExtension"><c>GetDefaultSaveExtension</c></see>-method.</remarks>
        /// <param name="oiDocument">the <see cref="OiDocument"/></param>
        /// <returns>the file-extension or <c>null</c></returns>
        /// <exception cref="ArgumentNullException">if <paramref name="oiDocument"/> is <c>null</c>.</exception>
        private string GuardSaveExtension(OiDocument oiDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            // The document's own save extension wins. The application default is used only when
            // that is empty, and the result may still be null. This method reads DocumentAdapter
            // without checking it, so callers must have checked it first.
            string saveExtension = oiDocument.DocumentAdapter.GetDocumentSaveExtension();
            if (string.IsNullOrEmpty(saveExtension))
            {
                saveExtension = oiDocument.ApplicationAdapter.GetDefaultSaveExtension();
            }
            return saveExtension;
        }

        #endregion

    }    // class OiDocumentService
}
