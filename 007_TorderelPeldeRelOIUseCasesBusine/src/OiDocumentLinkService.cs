/*
 * Implements IOiDocumentLinkService by turning DMS-documents into link details, DLK link files or
 * exported file copies, and by replacing legacy links found in an open Office document. A link
 * counts as legacy when its tool tip starts with a fixed prefix. CheckForSaperionLink picks these
 * links out and the leaf XHDOC is cut from the tool tip. From there, either the root document is
 * found through the xrevise table and the link is pointed at a DMS address, or the leaf
 * sub-document is exported read-only to a temporary folder and the link is pointed at that file.
 * Changed link adapters carry a Modified flag and are written back into the Office document only
 * afterwards, through the document adapter's UpdateDocumentLinks. Collaborating services are
 * resolved lazily from DmsServiceProvider and cached in private fields, and each step is traced in
 * a DmsRecorder scope.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// Service with which is handling the document-links of Office-documents.
    /// </summary>
    [DmsService(typeof(IOiDocumentLinkService))]
    public sealed class OiDocumentLinkService : IOiDocumentLinkService
    {
        #region public services ----------------------------------------------

        /// <summary>
        /// Cached service instances. Each stays null until its matching private property below
        /// reads it from DmsServiceProvider on first use, so code must go through the properties
        /// and not the fields.
        /// </summary>
        private IOiUiMessageService _messageService;

        private Shared.Saperion.Data.IDmsDocumentAccess _documentHandler;

        private IOiDocumentService _oiDocumentService;

        private IOiDocumentServicesProvider _oiDocServicesProvider;

        private IOiFileAndDirectoryService _fileAndDirectoryService;

        private IOiContinousProgress _continousProgress;

        private IDmsDocumentPropertyAccess _documentPropertyAccess;

        /// <summary>
        /// Service returns info about the link to the provided document-object.
        /// </summary>
        /// <param name="document">DMS-document of which to get the link-info</param>
        /// <returns>link-info of the provided document-object</returns>
        /// <exception cref="ArgumentNullException">is thrown if no document-object is provided</exception>
        public OiDocumentLinkInfo GetDocumentLinkInfo(IDmsDocument document)
        {
            if (null == document)
            {
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            // The scope traces the call with the document's subject, and its return value is
            // recorded before leaving the using block.
            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate , OpCodes.UseCaseBusiness2Module.GetDocumentLinkInfo, document.Subject, null, this))
            {
                // Each part comes from its own helper. CreateAddress throws MemberAccessException
                // when the document has no UniqueDocId, so this method throws too in that case,
                // and CreateToolTipText always yields an empty string.
                var linkInfo =
                    new OiDocumentLinkInfo
                    {
                        DisplayName = CreateDisplayName(document),

                        Address = CreateAddress(document),

                        ToolTipText = CreateToolTipText(document)
                    };

                scope.SetScopeReturnValue($"link-info = {linkInfo}");

                return linkInfo;
            }
        }

        /// <summary>
        /// Service converts legacy document-links (eg. Saperion-links) of
        /// Word- and Excel-documents into valid document-links (eg. DLK-links).
        /// So if an Office-document contains old style Saperion-links this service
        /// provides the possibility to convert the links to oi3 DLK-links.
        /// </summary>
        /// <param name="oiDocument">OI-document of which to retrieve Saperion-links</param>
        /// <exception cref="ArgumentNullException">is thrown if no OI-document is provided</exception>
        /// <exception cref="MemberAccessException">is thrown if no document-adapter is provided</exception>
        /// <exception cref="OiUseCaseException">is thrown if a exception is encountered</exception>
        public void ConvertLegacyDocumentLinks(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            // The adapter is needed both to read the links through the CheckForSaperionLink filter
            // and to write the changed links back.
            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ConvertLegacyDocumentLinks, null, null, this))
            {
                // Declared outside the try so the finally block can dispose it. It stays null when
                // too few links exist for a progress bar, and every later use checks for null.
                IOiProgress<string> progress = null;

                try
                {
                    // The document adapter returns only the links for which CheckForSaperionLink
                    // yields true. The result may be null, which is handled like an empty list.
                    var saperionLinks = oiDocument.DocumentAdapter.GetDocumentLinks(CheckForSaperionLink);

                    scope.RecordInformation($"Saperion-Links = {saperionLinks?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"}");

                    if (null != saperionLinks
                        && saperionLinks.Count > 0)
                    {
                        try
                        {
                        // Asks the user through a yes/no message. This throws
                        // MemberAccessException when UseCaseData.LeafParentDocument is null, and
                        // the catch below then wraps that exception.
                        var confirmation = ConfirmSaperionLinksConversion(oiDocument, saperionLinks);

                        // Any answer other than Yes skips the conversion entirely. The adapters
                        // are still disposed further down.
                        if (OiMessageResult.Yes == confirmation)
                        {
                            // The bar is shown only above CountForProgress (5). For example, 6
                            // links get a bar, while 5 links are converted without one.
                            if (saperionLinks.Count > CountForProgress)
                            {
                                progress = ContinousProgress.ShowContinousProgressBar("Verlinkungen werden konvertiert...", 1).AsOiProgress<string>();
                            }

                            // Changes the adapters in memory only: address, tool tip and Modified
                            // flag. A failure on a single link is logged there and that link stays
                            // unchanged.
                            ConvertSaperionLinksIntoDlkLinks(oiDocument, saperionLinks, progress);

                            scope.RecordInformation("Saperion-links CONVERTED!");

                            if (null != progress)
                            {
                                progress.Report("Verlinkungen in der Office-Anwendung werden aktualisiert...");
                            }

                            // Must come after the conversion, because only now are the changed
                            // adapter values pushed into the Office document. The whole collection
                            // is passed, converted or not.
                            oiDocument.DocumentAdapter.UpdateDocumentLinks(saperionLinks);

                            scope.RecordInformation("Saperion-links UPDATED!");

                            // Counts the adapters flagged Modified, and sets the bar's final
                            // status before any warning appears.
                            ShowResultOfSaperionLinkConversion(saperionLinks, progress);

                            scope.RecordInformation("Saperion-links-conversion FINISHED!");
                        }

                        }
                        finally
                        {
                            // Runs for both answers once links were found, so the adapters are
                            // released even when the user declines.
                            DisposeDocumentLinkAdapters(saperionLinks);

                            scope.RecordInformation("doc-link-adapter DISPOSED!");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions that IsSystemException classes as system exceptions pass through
                    // unchanged. All others are logged and wrapped with a message naming the
                    // document and the application.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ConvertLegacyDocumentLinks, null, ex);

                    throw new OiUseCaseException(
                        "Bei der Konvertierung der bestehenden OI3-Verlinkungen im Dokument "
                            + $"{oiDocument.DocumentAdapter.Name} ist ein schwerwiegender Fehler "
                            + $"aufgetreten.\nBitte beenden Sie die Anwendung {oiDocument.ApplicationAdapter.ApplicationName}, "
                            + "starten sie dann neu und wiederholen den Vorgang.", ex);
                }
                finally
                {
                    (progress as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// Service to provide document-attachment link-info intended for the current Outlook-element
        /// </summary>
        /// <param name="oiDocument">OI-document of which to get the attachment link-info</param>
        /// <param name="documentToLink">document to link as attachment to the current Outlook-element</param>
        /// <exception cref="ArgumentNullException">is thrown if no OI-document is provided</exception>
        /// <exception cref="ArgumentNullException">is thrown if no document to link is provided</exception>
        /// <exception cref="MemberAccessException">is thrown if no OI-profile is provided with the OI-document</exception>
        /// <exception cref="OiUseCaseException">is thrown if a exception is encountered during generating link-info</exception>
        public OiOutlookDocumentLinkInfo GetOutlookDocumentLinkInfo(OiDocument oiDocument, IDmsDocument documentToLink)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == documentToLink)
            {
                throw new ArgumentNullException(nameof(documentToLink), "NO document to link given!");
            }

            // The profile is needed for the cast below, which decides between attaching a file
            // copy and attaching a DLK link.
            if (null == oiDocument.Profile)
            {
                throw new MemberAccessException("NO OI-profile in OI-doc given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetOutlookDocumentLinkInfo, $"target = {documentToLink.Subject}", null, this))
            {
                // Tracks how far the method got, and is shown as Statuscode in the wrapped error.
                // The value is 1 before the profile cast, 5 after it, 10 after the leaf lookup, 15
                // after a file export and 20 after a DLK file. For example, a failure inside the
                // export reports 10.
                var step = 1;

                try
                {
                    // A direct cast: a profile of another type raises InvalidCastException here,
                    // and that exception goes through the catch below.
                    var oiProfile = (AppComponents.Interfaces.OfficeIntegration.OiProfileTypes.OiProfileInsert)oiDocument.Profile;

                    scope.RecordInformation($"AttachAsOriginalFile = {oiProfile.AttachAsOriginalFile}");

                    step = 5;

                    var outlookDocInfo =
                        new OiOutlookDocumentLinkInfo
                        {
                            DisplayName = CreateDisplayName(documentToLink)
                        };

                    // The sub-document at leaf position 1 is fetched before the branch, even
                    // though only the file-copy branch uses it.
                    var leafDoc = DocumentHandler.GetSubDocumentByLeafPosition(documentToLink, 1);

                    scope.RecordInformation($"leaf-doc retrieved on pos. 1 = {(null != leafDoc ? "OK" : "<null>")}");

                    step = 10;

                    // When true, the real sub-document file is exported. When false, only a DLK
                    // link file pointing at documentToLink is written, named after the display
                    // name set above.
                    if (oiProfile.AttachAsOriginalFile)
                    {
                        if (null != leafDoc)
                        {
                            ExportSubDocumentWithFileName(leafDoc, outlookDocInfo);

                            step = 15;
                        }
                        else
                        {
                            // This is raised inside the try, so it also passes through the catch
                            // below, which adds the status code.
                            throw new OiUseCaseException($"Für das angegebene Root-Dokument '{documentToLink.Subject}' " + $"konnte kein Teildokument an der Position {1} ermittelt werden.");
                        }
                    }
                    else
                    {
                        // Uses outlookDocInfo.DisplayName as the base of the DLK file name, so it
                        // must already be set, which happens just above.
                        CreateDlkLinkFromSubDocumentWithFileName(documentToLink, outlookDocInfo);

                        step = 20;
                    }

                    return outlookDocInfo;
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetOutlookDocumentLinkInfo, null, ex);

                    // The original exception is kept as the inner exception, and the step value
                    // shows where the failure happened.
                    throw new OiUseCaseException(
                        "Bei der Aufbereitung der Informationen für den Anhang an das aktuelle Outlook-Element, ist "
                        + "ein schwerwiegender Fehler aufgetreten.\n" + $"Statuscode = {step}", ex);
                }
            }
        }

        /// <summary>
        /// Service to provide document-attachment link-info as file intended for the current Outlook-element
        /// </summary>
        /// <param name="subDocument">sub-document for which to get the attachment link-info</param>
        /// <exception cref="ArgumentNullException">is thrown if no sub-document is provided</exception>
        /// <exception cref="MemberAccessException">is thrown if no filename is set at the sub-document</exception>
        /// <exception cref="OiUseCaseException">is thrown if a exception is encountered during generating link-info</exception>
        public OiOutlookDocumentLinkInfo GetOutlookSubDocumentLinkInfoAsFile(IDmsDocument subDocument)
        {
            if (null == subDocument)
            {
                throw new ArgumentNullException(nameof(subDocument), "NO sub-document given!");
            }

            // The full file name is needed twice: for the display name and for the export file
            // name in the temporary links folder.
            if (string.IsNullOrEmpty(subDocument.FileFullName))
            {
                throw new MemberAccessException("NO file-fullname of sub-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetOutlookSubDocumentLinkInfoAsFile, subDocument.FileFullName, null, this))
            {
                // Only the file-name part is shown. For example, 'D:\in\Plan.xlsx' gives
                // 'Plan.xlsx'.
                var outlookDocInfo =
                    new OiOutlookDocumentLinkInfo
                    {
                        DisplayName = Path.GetFileName(subDocument.FileFullName)
                    };

                // Sets FullFileName to the temporary links path joined with the same file name.
                // This method has no catch, so export errors reach the caller unwrapped.
                ExportSubDocumentWithFileName(subDocument, outlookDocInfo);

                scope.SetScopeReturnValue(outlookDocInfo.ToString());

                return outlookDocInfo;
            }
        }

        /// <summary>
        /// Service to process old Saperion links in Office-documents
        /// </summary>
        /// <param name="oiDocument">currently used OI-document</param>
        /// <param name="rootDocument">root-document of the leaf</param>
        /// <exception cref="ArgumentNullException">is thrown if no OI-document is provided</exception>
        /// <exception cref="ArgumentNullException">is thrown if no root-document is provided</exception>
        /// <exception cref="OiUseCaseException">is thrown if a exception is encountered</exception>
        public void ProcessLegacyDocumentLinks(OiDocument oiDocument, IDmsDocument rootDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == rootDocument)
            {
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ProcessLegacyDocumentLinks, $"subject = '{rootDocument.Subject}'", null, this))
            {
                try
                {
                    // Same filter as in ConvertLegacyDocumentLinks. Here, though, the links are
                    // redirected to exported local files rather than to DMS addresses.
                    var saperionLinks = oiDocument.DocumentAdapter.GetDocumentLinks(CheckForSaperionLink);

                    scope.RecordInformation($"Saperion-Links = {saperionLinks?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"}");

                    if (null != saperionLinks
                        && saperionLinks.Count > 0)
                    {
                        // Unlike the conversion path, a bar is always shown here once any legacy
                        // link exists, and the using block disposes it.
                        using (var progress = ContinousProgress.ShowContinousProgressBar("Veraltete Verlinkungen werden exportiert...", 0))
                        {
                            try
                            {
                                // Exports each linked leaf, switches the link addresses to the
                                // exported file paths, and stores the changed adapters in
                                // UseCaseData.OiDocumentLegacyLinks.
                                ExportLinkedSubDocuments(oiDocument, saperionLinks, progress);

                                scope.RecordInformation("LINKED-sub-docs are EXPORTED!");

                                // ExportLinkedSubDocuments sets this list only when at least one
                                // link was exported, so the write-back is skipped when every link
                                // failed.
                                if (null != oiDocument.UseCaseData.OiDocumentLegacyLinks
                                    && oiDocument.UseCaseData.OiDocumentLegacyLinks.Count > 0)
                                {
                                    scope.RecordInformation($"UPDATING {oiDocument.UseCaseData.OiDocumentLegacyLinks.Count} hyper-links...");

                                    // The bar object is only IDisposable here, so AsOiProgress
                                    // gives it the reporting interface for each call.
                                    progress?.AsOiProgress<string>().Report("Aktualisieren der Verlinkungen im Dokument...");

                                    oiDocument.DocumentAdapter.UpdateDocumentLinks(oiDocument.UseCaseData.OiDocumentLegacyLinks);

                                    scope.RecordInformation($"'{oiDocument.UseCaseData.OiDocumentLegacyLinks.Count}' hyper-links UPDATED!");
                                }
                            }
                            catch
                            {
                                // Marks the bar as failed before rethrowing, so the outer catch
                                // shows its error message after the bar has a final state.
                                progress.AsOiProgress<string>().SetFailureState();

                                throw;
                            }

                            // Reached only when exporting and updating finished without an
                            // exception.
                            progress.AsOiProgress<string>().SetSuccessStatus();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Non-system exceptions are never rethrown from this method. They are logged
                    // and shown to the user as an error text that includes ex.Message, and the
                    // caller then continues normally.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ProcessLegacyDocumentLinks, null, ex);

                    MessageService.ShowErrorMessage($"In dem aktuellen Dokument '{rootDocument.Subject}' befinden sich noch veraltete "
                        + "Verlinkungen.\nUm diese Verlinkungen öffnen zu können, müssen die verlinkten Teildokumente aus PELDEREL classic exportiert werden. "
                        + "Dabei ist ein Fehler (Exception) aufgetreten.\nEntsprechend können Sie die veralteten Verlinkungen im Dokument nicht öffnen.\n\n"
                        + "Sie können die veralteten Verlinkungen löschen und durch neue Verlinkungen ersetzen.\n"
                        + "Möglicherweise lässt sich das Problem auch beheben durch Schließen und erneutes Öffnen des Dokuments.\n\n"
                        + "Nachfolgend der " + $"Fehlertext der aufgetretenen Exception:\n{ex.Message}");
                }
            }
        }

        /// <summary>
        /// Service creates DLK-file for the provided DMS-document
        /// </summary>
        /// <param name="dmsDocument">DMS-document for which to create a DLK-file</param>
        /// <returns>filename of the created DLK-file</returns>
        /// <exception cref="ArgumentNullException">is thrown if no DMS-document is provided</exception>
        /// <exception cref="OiUseCaseException">is thrown if the creation of the DLK-file fails</exception>
        public string CreateDlkLinkFileFromDmsDocument(IDmsDocument dmsDocument)
        {
            if (null == dmsDocument)
            {
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.CreateDlkLinkFileFromDmsDocument,
                $"subject = '{dmsDocument.Subject}'", null, this))
            {
                try
                {
                    // The subject is preferred as the file base, with UniqueDocId as the fallback
                    // when the subject is null or empty.
                    var destInfo = string.IsNullOrEmpty(dmsDocument.Subject)
                        ? dmsDocument.UniqueDocId
                        : dmsDocument.Subject;

                    var dlkFilename = FileAndDirectoryService.GetOiTemporaryLinksPath();

                    scope.RecordInformation($"destination-path = {dlkFilename}");

                    // check for invalid characters inside filename (especially with the subject)!!!
                    destInfo = $"{FileAndDirectoryService.GuardInvalidFileNameCharacters(destInfo, '_')}.DLK";

                    // At this point the base name has had characters the guard rejects replaced by
                    // '_' and the '.DLK' extension appended.
                    scope.RecordInformation($"basic filename = {destInfo}");

                    // The file lands in the shared temporary links folder. Two documents with the
                    // same subject therefore map to the same file path.
                    dlkFilename = Path.Combine(dlkFilename, destInfo);

                    scope.RecordInformation($"destination-file = {dlkFilename}");

                    // Writes the DLK content for dmsDocument into that file.
                    OiDlkFileWriter.WriteDlkLink(dmsDocument, dlkFilename);

                    scope.RecordInformation($"DLK-link {dlkFilename} written");

                    scope.SetScopeReturnValue($"DLK-filename = '{dlkFilename}'");

                    return dlkFilename;
                }
                catch (Exception ex)
                when (!ex.IsSystemException())
                {
                    // Because of the when filter, system exceptions are not caught at all. Others
                    // are logged and rethrown with the full exception text inside the message
                    // rather than as an inner exception.
                    DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.CreateDlkLinkFileFromDmsDocument, null, ex);

                    throw new OiUseCaseException($"Beim Erzeugen der DLK-Datei für das DMS-Dokument '{dmsDocument.Subject}' "
                        + "ist ein schwerwiegender Fehler (Exception) aufgetreten.\n\n"
                        + $"Fehlerdetails:\n{ex}");
                }
            }
        }

        #endregion
        #region private stuff ------------------------------------------------

        // duration (in seconds) of converting one link
        private const int DurationOfLinkConverion = 2;  // conversion takes about 2 seconds

        // first part of Saperion-link-pattern to test whether it's a Saperion-link
        private const string SaperionLinkPattern = "SAPERIONLINK:";

        // count of links after which to show progress
        private const int CountForProgress = 5;

        // user-interface message-service
        private IOiUiMessageService MessageService
        {
            // Resolved on first read and stored in _messageService, and later reads reuse that
            // instance. The other service properties below follow the same pattern.
            get { return _messageService ?? (_messageService = DmsServiceProvider.GetService<IOiUiMessageService>()); }
        }

        // document-handler-service
        private Shared.Saperion.Data.IDmsDocumentAccess DocumentHandler
        {
            // Used here to load document information, to get the sub-document at a leaf position,
            // to export sub-documents and to close loaded documents.
            get { return _documentHandler ?? (_documentHandler = DmsServiceProvider.GetService<Shared.Saperion.Data.IDmsDocumentAccess>()); }
        }

        // service to handle documents in general
        private IOiDocumentService OiDocumentService
        {
            // Only used to find the archive table (DDC) name that belongs to an XHDOC.
            get { return _oiDocumentService ?? (_oiDocumentService = DmsServiceProvider.GetService<IOiDocumentService>()); }
        }

        // service which provides other oi document-services
        private IOiDocumentServicesProvider OiDocumentServicesProvider
        {
            // Creates the empty DMS-documents that are then filled by setting XhDoc and loading
            // their information.
            get { return _oiDocServicesProvider ?? (_oiDocServicesProvider = DmsServiceProvider.GetService<IOiDocumentServicesProvider>()); }
        }

        // service which handles file and directory operations
        private IOiFileAndDirectoryService FileAndDirectoryService
        {
            // Supplies the temporary links folder, the file-name character guard and the
            // file-attribute setter.
            get { return _fileAndDirectoryService ?? (_fileAndDirectoryService = DmsServiceProvider.GetService<IOiFileAndDirectoryService>()); }
        }

        // service which provides progress-status-window
        private IOiContinousProgress ContinousProgress
        {
            // Supplies the progress windows for conversion and export.
            get { return _continousProgress ?? (_continousProgress = DmsServiceProvider.GetService<IOiContinousProgress>()); }
        }

        // service to access document-properties
        private IDmsDocumentPropertyAccess DocumentPropertyAccess
        {
            // Reads archive table names from already loaded documents in GetDdcNameFromOiDocument.
            get { return _documentPropertyAccess ?? (_documentPropertyAccess = DmsServiceProvider.GetService<IDmsDocumentPropertyAccess>()); }
        }

        // creates the displayname of the provided document-object: e.g. DokNr_DocSubject
        private string CreateDisplayName(IDmsDocument document)
        {
            if (null == document)
            {
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, OpCodes.UseCaseBusiness2Module.CreateDisplayName, null, null, this))
            {
                string docNo = null;

                // The document context parameter decides which property holds the number. Without
                // a context, the number part stays null.
                var docContext = document.GetParameterValue("CtxtDocument");

                scope.RecordInformation($"DDC = {docContext}");

                if (!string.IsNullOrEmpty(docContext))
                {
                    // A case-insensitive containment test. For example, a context containing
                    // 'I_Beleg' reads BELEG_NR, and any other context reads DOKU_NR.
                    var docNoProperty = docContext.ToUpper(CultureInfo.CurrentCulture).Contains("I_BELEG".ToUpper(CultureInfo.CurrentCulture))
                        ? "BELEG_NR"
                        : "DOKU_NR";

                    scope.RecordInformation($"doc-number-property = {docNoProperty}");

                    docNo = document.Properties.GetPropertyValue(docNoProperty);

                    scope.RecordInformation($"doc-number = {docNo}");
                }

                // Null parts become '<leer>'. For example, with no context and subject 'Contract'
                // the result is '<leer>_Contract', and with number '4711' and subject 'Contract'
                // it is '4711_Contract'. An empty number, unlike a null one, gives '_Contract'.
                var displayName = $"{docNo ?? "<leer>"}_{document.Subject ?? "<leer>"}";

                scope.SetScopeReturnValue(displayName);

                return displayName;
            }
        }

        // creates the address of the provided document-object
        private string CreateAddress(IDmsDocument document)
        {
            if (null == document)
            {
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            // Checked before tracing, because the address is built only from UniqueDocId. Both
            // GetDocumentLinkInfo and UpdateCurrentDocumentLink depend on this check.
            if (string.IsNullOrEmpty(document.UniqueDocId))
            {
                throw new MemberAccessException("NO UNIQUE_DOK_ID given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.CreateAddress, $"unique-doc-id = {document.UniqueDocId}", null, this))
            {
                // For example, UniqueDocId 'A1B2' gives 'DMS:A1B2'.
                var address = $"DMS:{document.UniqueDocId}"; // like this the link will be DMS or DLK !!!

                scope.SetScopeReturnValue(address);

                return address;
            }
        }

        // creates the tool-tip-text of the provided document-object
        private string CreateToolTipText(IDmsDocument document)
        {
            if (null == document)
            {
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            // After the null check the result is always the empty string, so link info built by
            // GetDocumentLinkInfo carries no tool tip text.
            return string.Empty;
        }

        // checks whether the provided document-link is a legacy Saperion-link
        private bool CheckForSaperionLink(IOfficeDocumentLinkAdapter documentLink)
        {
            // A null adapter yields false without opening a trace scope.
            var result = false;

            if (null != documentLink)
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.CheckForSaperionLink, documentLink.Address, null, this))
                {
                    // Needs a non-empty address and a tool tip that, upper-cased with the current
                    // culture, starts with the prefix. The colon is not part of this check, so a
                    // tool tip holding only the prefix word passes here but later yields no XHDOC,
                    // and that link then stays unconverted.
                    if (!string.IsNullOrEmpty(documentLink.Address)
                        && !string.IsNullOrEmpty(documentLink.ToolTipText)
                        && documentLink.ToolTipText.ToUpper(CultureInfo.CurrentCulture).StartsWith("SAPERIONLINK"))
                    {
                        result = true;
                    }
                    else
                    {
                        scope.RecordInformation("address-field is empty in document-link!");
                    }

                    scope.SetScopeReturnValue($"is Saperion-Link = {result}");
                }
            }

            return result;
        }

        // ask user to confirm conversion of Saperion-links into DLK-link
        private OiMessageResult ConfirmSaperionLinksConversion(OiDocument oiDocument, IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == saperionLinks)
            {
                throw new ArgumentNullException(nameof(saperionLinks), "NO Saperion-links-collection given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            // The leaf-parent document's subject is named in the question, so it must be loaded.
            if (null == oiDocument.UseCaseData.LeafParentDocument)
            {
                throw new MemberAccessException("NO leaf-parent-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ConfirmSaperionLinksConversion, oiDocument.DocumentAdapter.FullFileName, null, this))
            {
                // The wording switches on the count. One link gives the word for 'one' and the
                // singular noun, while 3 links give '3' and the plural. The time hint is the fixed
                // DurationOfLinkConverion per link and is not multiplied by the count.
                var question = $"{OiUiGlobals.Messages.MakeMessageNumber(68)}\n\n"
                    + $"Das aktuelle Dokument '{oiDocument.UseCaseData.LeafParentDocument.Subject}' "
                    + $"beinhaltet {(saperionLinks.Count == 1 ? "eine" : saperionLinks.Count.ToString(CultureInfo.CurrentCulture))} "
                    + $"veraltete {(saperionLinks.Count == 1 ? "Verlinkung" : "Verlinkungen")} zu "
                    + "DMS-Dokumenten.\nVeraltete Verlinkungen können durch aktuelle Verlinkungen automatisiert ersetzt werden.\n"
                    + "Der Vorgang dauert pro Verlinkung ca. " + $"{DurationOfLinkConverion} Sekunden.\n\n"
                    + $"Möchten Sie die veralteten Verlinkungen durch aktuelle ersetzen?";

                // The answer is passed straight back. Only the caller acts on it, and only when it
                // is Yes.
                var confirmation = MessageService.ShowYesNoQuestionMessage(question);

                scope.SetScopeReturnValue($"confirmation = {confirmation}");

                return confirmation;
            }
        }

        // takes these legacy Saperion-links and converts it to DLK-links with which providing
        // a new direct way to call up the destination-document
        private void ConvertSaperionLinksIntoDlkLinks(OiDocument oiDocument, IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks, IOiProgress<string> progress)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == saperionLinks)
            {
                throw new ArgumentNullException(nameof(saperionLinks), "NO Saperion-links-collection given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ConvertSaperionLinksIntoDlkLinks, oiDocument.DocumentAdapter.FullFileName, null, this))
            {
                // keep list of non converted links
                IList<string> nonConvertedLinks = null;

                // For each link, the tool tip gives the leaf XHDOC, the leaf XHDOC gives the leaf
                // document, the leaf document gives the root document through xrevise, and the
                // root document gives the new address. Only the Modified flag set on success marks
                // a converted link.
                foreach (var saperionLink in saperionLinks)
                {
                    if (null != progress)
                    {
                        // Reporting is optional, because the caller creates a bar only for more
                        // than CountForProgress links.
                        progress.Report($"Konvertierung Verlinkung '{saperionLink.DisplayName}'...");
                    }

                    try
                    {
                        // Each step below runs only if the previous one produced a value. A tool
                        // tip without the full prefix, or a leaf without a root, therefore just
                        // leaves the link as it is.
                        IDmsDocument leafDocument = null;

                        IDmsDocument rootDocument = null;

                        // determine leaf-XHDOC from Saperion-link
                        var lcLeafDocXhDoc = GetLeafDocumentXhDocFromLink(saperionLink.ToolTipText);

                        scope.RecordInformation($"leaf-XHDOC = {lcLeafDocXhDoc}");

                        // determine leaf-document from leaf-XHDOC
                        if (!string.IsNullOrEmpty(lcLeafDocXhDoc))
                        {
                            // Returns null if no empty document could be created for the archive
                            // table.
                            leafDocument = GetLeafDocumentFromXhDoc(oiDocument, lcLeafDocXhDoc);

                            scope.RecordInformation($"leaf-doc = {(null != leafDocument ? "OK" : "<null>")}");
                        }

                        // determine root-document from leaf-document
                        if (null != leafDocument)
                        {
                            // Must run before the leaf is closed, because the root lookup reads
                            // the leaf's XHDOC and document context.
                            try
                            {
                                rootDocument = GetRootDocumentFromLeafDocument(oiDocument, leafDocument);

                                scope.RecordInformation($"root-doc = {(null != rootDocument ? "OK" : "<null>")}");
                            }
                            finally
                            {
                                // The leaf is needed only to find the root, so it is closed and
                                // disposed right after.
                                DocumentHandler.CloseDocument(leafDocument);

                                leafDocument.Dispose();
                            }
                        }

                        // modify link and set it into modified status
                        if (null != rootDocument)
                        {
                            // Points the link at 'DMS:' plus the root's UniqueDocId, replaces the
                            // tool tip and sets Modified.
                            try
                            {
                                UpdateCurrentDocumentLink(saperionLink, rootDocument);

                                scope.RecordInformation($"doc-link '{saperionLink.DisplayName}' UPDATED!");
                            }
                            finally
                            {
                                // The root is needed only for its address, so it is released right
                                // after the update.
                                DocumentHandler.CloseDocument(rootDocument);

                                rootDocument.Dispose();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A system exception ends the whole loop, while other errors are logged
                        // and the loop moves on to the next link.
                        if (ex.IsSystemException())
                        {
                            throw;
                        }

                        DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ConvertSaperionLinksIntoDlkLinks, null, ex);

                        (nonConvertedLinks ?? (nonConvertedLinks = new List<string>())).Add(saperionLink.DisplayName);
                    }
                }
            }
        }

        // determines the leaf-XHDOC from the provided tool-tip-text of the given document-link
        // if tool-tip-text pattern is a Saperion-link-pattern
        private string GetLeafDocumentXhDocFromLink(string toolTipText)
        {
            string leafDocXhDoc = null;

            // Both null and empty raise ArgumentNullException. Callers only pass tool tips that
            // CheckForSaperionLink already accepted.
            if (string.IsNullOrEmpty(toolTipText))
            {
                throw new ArgumentNullException(nameof(toolTipText), "NO tool-tip-text of Saperion-link");
            }

            // The whole text is upper-cased, so the returned XHDOC is upper-case too. For example,
            // a tool tip of the prefix followed by '0a1b' gives '0A1B'.
            var ttipText = toolTipText.ToUpper(CultureInfo.CurrentCulture);

            if (ttipText.StartsWith(SaperionLinkPattern))
            {
                // Takes everything after the 13-character prefix. A tool tip equal to the prefix
                // gives an empty string, which callers treat like null. Without the prefix, null
                // is returned.
                leafDocXhDoc = ttipText.Substring(SaperionLinkPattern.Length);
            }

            return leafDocXhDoc;
        }

        // creates an empty DMS-document from the provided DDC-name
        // and loads the document information by the provided leaf-XHDOC
        private IDmsDocument GetLeafDocumentFromXhDoc(OiDocument oiDocument, string leafDocXhDoc)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (string.IsNullOrEmpty(leafDocXhDoc))
            {
                throw new ArgumentNullException(nameof(leafDocXhDoc), "NO leaf-XHDOC given!");
            }

            // The archive table is looked up from the leaf XHDOC itself, so the empty document is
            // created in the table that holds that leaf.
            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetLeafDocumentFromXhDoc, leafDocXhDoc, null, this))
            {
                // retrieve DDC-name
                var ddcName = OiDocumentService.GetArchiveTableName(oiDocument, leafDocXhDoc);

                scope.RecordInformation($"DDC = {ddcName}");

                // create empty document from DDC-name
                var leafDocument = CreateNewEmptyDmsDocument(ddcName);

                scope.RecordInformation($"empty leaf-doc = {(null != leafDocument ? "OK" : "<null>")}");

                // When no empty document could be created, null is returned and the caller skips
                // this link.
                if (null != leafDocument)
                {
                    // XhDoc must be set before loading, because GetDmsDocumentInformation loads
                    // the document by it.
                    leafDocument.XhDoc = leafDocXhDoc;

                    // Loads with the flags (false, true), while the root lookup uses (false,
                    // false). Afterwards LeafUid receives the same XHDOC.
                    DocumentHandler.GetDocumentProperties(leafDocument, false, true); // don't retrieve folder-information

                    scope.RecordInformation("leaf-document LOADED!");

                    // store leaf-uid in leaf-property
                    leafDocument.LeafUid = leafDocument.XhDoc;
                }

                return leafDocument;
            }
        }

        // creates an ampty DMS-documnet and loads the root-document of the provided
        // leaf-document
        private IDmsDocument GetRootDocumentFromLeafDocument(OiDocument oiDocument, IDmsDocument leafDocument)
        {
            IDmsDocument rootDocument = null;

            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == leafDocument)
            {
                throw new ArgumentNullException(nameof(leafDocument), "NO leaf-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetRootDocumentFromLeafDocument, leafDocument.XhDoc, null, this))
            {
                // BdoActiv chooses the lookup: for the matching tenant, the query goes through the
                // application's own SQL syntax, and otherwise through a direct SqlCommand. Both
                // return the root XHDOC or null.
                try
                {
                    // retrieve root-XHDOC from database using SQL-statement
                    // this DOES NOT WORK with BDO - with BDO you have to connect to SaperionApplication
                    // and execute an SQL-statement (can only do by the SaperionApplication !!!)
                    var rootXhDoc = BdoActiv()
                        ? GetRootXhDocViaDatabaseOverSaperion(leafDocument)
                        : GetRootXhDocViaDatabase(leafDocument);

                    // A null or empty root XHDOC means the leaf has no xrevise entry, so null is
                    // returned and the link stays unconverted.
                    scope.RecordInformation($"root-XHDOC = {rootXhDoc ?? "<null>"}");

                    // create an ampty document with the DDC-name of the given leaf-document
                    if (!string.IsNullOrEmpty(rootXhDoc))
                    {
                        // retrieve DDC-name
                        var ddcName = OiDocumentService.GetArchiveTableName(oiDocument, leafDocument.XhDoc);

                        scope.RecordInformation($"DDC = {ddcName}");

                        // The archive table name comes from the leaf's XHDOC, so the root document
                        // object is created in the leaf's DDC.
                        rootDocument = CreateNewEmptyDmsDocument(ddcName);

                        scope.RecordInformation($"empty root-doc = {(null != rootDocument ? "OK" : "<null>")}");

                        if (null != rootDocument)
                        {
                            // Set before loading, because the document information is read by this
                            // XHDOC.
                            rootDocument.XhDoc = rootXhDoc;

                            DocumentHandler.GetDocumentProperties(rootDocument, false, false);

                            scope.RecordInformation($"root-doc '{rootXhDoc}' ('{rootDocument.Subject}') RETRIEVED!");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Non-system errors are wrapped with the leaf XHDOC. The per-link catch in
                    // ConvertSaperionLinksIntoDlkLinks then logs the error and moves on.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetRootDocumentFromLeafDocument, null, ex);

                    throw new OiUseCaseException($"Es war nicht möglich für das Teildokument '{leafDocument.XhDoc}' das "
                        + "zugehörige Root-Dokument zu ermitteln.", ex);
                }

                return rootDocument;
            }
        }

        // checks wether BDO is active
        private static bool BdoActiv()
        {
            var isBdoActive = false;

            // A session is resolved on every call, and the using disposes it once TenantSuffix has
            // been read.
            using (var saperionSession = DmsServiceProvider.GetService<ISaperionSession>())
            {
                var tenantSuffix = saperionSession.TenantSuffix;

                if (!string.IsNullOrEmpty(tenantSuffix))
                {
                    // Only an exact match with this fixed suffix counts. A null or empty suffix
                    // gives false. GetRootXhDocViaDatabaseOverSaperion appends the same suffix to
                    // the table name.
                    if (tenantSuffix == "_10000014")
                    {
                        isBdoActive = true;
                    }
                }
            }

            return isBdoActive;
        }

        // retrieves root-XHDOC for the provided leaf-docmunet from database using
        // XREVISE and employing the xdest-field
        private string GetRootXhDocViaDatabase(IDmsDocument leafDocument)
        {
            string rootXhDoc = null;

            if (null == leafDocument)
            {
                throw new ArgumentNullException(nameof(leafDocument), "NO leaf-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetRootXhDocViaDatabase, $"leaf-XHDOC = {leafDocument.XhDoc}", null, this))
            {
                // retrieve database-manager
                var dbManager = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>();

                // Without a connection manager the lookup cannot run, so OiUseCaseException is
                // thrown instead of returning null.
                if (null != dbManager)
                {
                    // guard for valid document-context
                    var docContext = GuardDocumentContext(leafDocument);

                    // The query uses the handler's connection and its transaction. It joins the
                    // context table with xrevise on sysrowid = docrowid, filters xdest by the leaf
                    // XHDOC parameter, and keeps rows with sysindexstate <= 65000. The table name
                    // is the CtxtDocument text, inserted as written. For example, context 'DOKU'
                    // gives 'select DOKU.xhdoc from DOKU, xrevise where ...'.
                    using (var connectionHandler = dbManager.GetConnectionHandler())
                    {
                        // retrieve root-XHDOC from I_BELEG- or DOKU-table
                        using (var sqlCommand = connectionHandler.SqlConnection.CreateCommand())
                        {
                            sqlCommand.CommandText = "select " + docContext + ".xhdoc from " + docContext + ", xrevise where " + docContext + ".sysrowid = xrevise.docrowid " + "and xrevise.xdest = @LEAFXHOC and " + docContext + ".sysindexstate <= 65000";
                            sqlCommand.Transaction = connectionHandler.SqlTransaction;
                            // add leaf-XHDOC as parameter to SQL-statement
                            var leafParameter = sqlCommand.CreateParameter(); leafParameter.ParameterName = "@LEAFXHOC"; leafParameter.Value = leafDocument.XhDoc; sqlCommand.Parameters.Add(leafParameter);

                            using (var reader = sqlCommand.ExecuteReader())
                            {
                                // Only the first row is read, and further matches are ignored. The
                                // query sets no sort order.
                                if (reader.HasRows)
                                {
                                    reader.Read(); // just read first row

                                    // The 'as string' cast turns DBNull or a non-string value into
                                    // null, which is then reported as no root.
                                    rootXhDoc = reader[0] as string;
                                }
                                else
                                {
                                    scope.RecordInformation("reader has NO rows!");
                                }
                            }
                        }
                    }
                }
                else
                {
                    scope.RecordInformation("ERROR: DMS-connection-manager = <null>");

                    throw new OiUseCaseException("Der für den Datenbankzugriff erforderliche DMS-Connection-Manager "
                        + "konnte nicht ermittelt werden.");
                }

                // Null and empty are both logged as '<null>'. The caller checks with
                // IsNullOrEmpty.
                scope.SetScopeReturnValue($"root-XHDOC = {(!string.IsNullOrEmpty(rootXhDoc) ? rootXhDoc : "<null>")}");

                return rootXhDoc;
            }
        }

        // retrieves root-XHDOC for the proivded leaf-document from database using
        // XREVISE and employing the xdest-field - but via SaperionDatabase connection and using
        // Saperions own SQL-Statement syntax
        private string GetRootXhDocViaDatabaseOverSaperion(IDmsDocument leafDocument)
        {
            string rootXhDoc = null;

            if (null == leafDocument)
            {
                throw new ArgumentNullException(nameof(leafDocument), "NO leaf-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.GetRootXhDocViaDatabase, $"leaf-XHDOC = {leafDocument.XhDoc}", null, this))
            {
                // retrieve Saperion-Application-service
                var saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>();

                // Without the application service the lookup cannot run, so OiUseCaseException is
                // thrown.
                if (null != saperionApplication)
                {
                    // guard for valid document-context
                    var docContext = GuardDocumentContext(leafDocument);

                    // The table name is the document context plus the fixed tenant suffix, and the
                    // row filter uses a subquery on XREVISE. The leaf XHDOC is embedded as a
                    // literal with single quotes doubled, so ab'c becomes 'ab''c'. A null XHDOC
                    // becomes an empty literal.
                    var sqlStatement = "@SELECT[*] " + "FROM " + docContext + "_10000014 " + "WHERE SYSINDEXSTATE <= 65000 " + "AND SYSROWID IN" + "(SELECT DOCROWID FROM XREVISE " + "WHERE XDEST = '" + $"{leafDocument.XhDoc?.Replace("'", "''")}" + "')";

                    scope.RecordInformation($"sqlStatement: {sqlStatement}");

                    // The cursor is disposed by the using, and so is the document read from it
                    // below.
                    using (var cursor = saperionApplication.SelectSql(docContext, sqlStatement))
                    {
                        // Needs exactly one matching row. Zero or several matches give null,
                        // unlike the direct SqlCommand variant, which takes the first row.
                        if (null != cursor && cursor.Count == 1 && cursor.First())
                        {
                            scope.RecordInformation($"cursor-count: {cursor.Count}");

                            using (var document = cursor.Document)
                            {
                                if (null != document)
                                {
                                    // The root XHDOC is the cursor document's HexUid.
                                    rootXhDoc = document.HexUid;

                                    scope.RecordInformation($"XHDOC: {rootXhDoc}");
                                }
                            }
                        }
                        else
                        {
                            scope.RecordInformation("SQL-Query over Saperion has no result!");
                        }
                    }
                }
                else
                {
                    scope.RecordInformation("ERROR: SaperionApplicaton = <null>");

                    throw new OiUseCaseException("Der für den Datenbankzugriff erforderliche SaperionApplication-Zugriff "
                        + "konnte nicht ermittelt werden.");
                }

                scope.SetScopeReturnValue($"root-XHDOC = {(!string.IsNullOrEmpty(rootXhDoc) ? rootXhDoc : "<null>")}");

                return rootXhDoc;
            }
        }

        // guard for valid and set document-context in provided document
        private string GuardDocumentContext(IDmsDocument document)
        {
            if (null == document)
            {
                throw new ArgumentNullException(nameof(document), "NO document given! (<null>)");
            }

            // The context is the table name used by both SQL variants, so an empty value raises
            // DmsDataAccessException before any query is built.
            var docContext = document.GetParameterValue("CtxtDocument");

            if (string.IsNullOrEmpty(docContext))
            {
                throw new DmsDataAccessException("NO document-context set!");
            }

            return docContext;
        }

        // updates the provided current legacy document-link with new information: changes address
        // to the new root-document and tool-tip-text
        private void UpdateCurrentDocumentLink(IOfficeDocumentLinkAdapter currentDocLink, IDmsDocument rootDocument)
        {
            if (null == currentDocLink)
            {
                throw new ArgumentNullException(nameof(currentDocLink), "NO current document-link given!");
            }

            if (null == rootDocument)
            {
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.UpdateCurrentDocumentLink, $"doc-link {currentDocLink.DisplayName} | root-XHDOC = {rootDocument.XhDoc}", null, this))
            {
                // After this fixed text replaces the legacy tool tip, CheckForSaperionLink no
                // longer matches the link, so a later run skips it.
                currentDocLink.ToolTipText = "Verlinkung wurde aktualisiert.";

                // If CreateAddress throws because the root has no UniqueDocId, the tool tip is
                // already replaced but Modified stays false, and the link counts as not converted.
                currentDocLink.Address = CreateAddress(rootDocument);

                // The flag is what ShowResultOfSaperionLinkConversion counts as a converted link.
                currentDocLink.Modified = true;

                scope.RecordInformation($"doc-link = {currentDocLink}");
            }
        }

        // creates a new DMS-document from the provided DDC-name
        private IDmsDocument CreateNewEmptyDmsDocument(string ddcName)
        {
            // May return null, and every caller checks for that before setting XhDoc.
            return OiDocumentServicesProvider.CreateNewEmptyDmsDocument(ddcName);
        }

        // creates a Word or Excel document with the current filename which is the subject or UniqueDocId
        // and including the filename the user can directly open via "Open with..." - the same functionality
        // as provided for Saperion in Explorer
        private void ExportSubDocumentWithFileName(IDmsDocument documentToLink, OiOutlookDocumentLinkInfo outlookDocInfo)
        {
            if (null == documentToLink)
            {
                throw new ArgumentNullException(nameof(documentToLink), "NO document to link given!");
            }

            if (null == outlookDocInfo)
            {
                throw new ArgumentNullException(nameof(outlookDocInfo), "NO Outlook-doc-info given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ExportSubDocumentWithFileName, $"to export = {documentToLink.Subject}", null, this))
            {
                // The export goes into the temporary links folder, so the same file name from two
                // sub-documents leads to the same path.
                var exportFilename = FileAndDirectoryService.GetOiTemporaryLinksPath();

                scope.RecordInformation($"destination-path = {exportFilename}");

                scope.RecordInformation($"basic sub-doc-fullname = {documentToLink.FileFullName}");

                // there should be a filename with correct extention like filename.doc for the sub-document
                var subDocFilename = Path.GetFileName(documentToLink.FileFullName);

                // Path.GetFileName gives null for a null name and an empty string for a path
                // ending in a separator. Both cases reach the exception below.
                if (!string.IsNullOrEmpty(subDocFilename))
                {
                    // For example, a FileFullName of 'D:\in\Plan.xlsx' is exported as '<temporary
                    // links path>\Plan.xlsx'.
                    exportFilename = Path.Combine(exportFilename, subDocFilename);

                    scope.RecordInformation($"destination-file = {exportFilename}");

                    DocumentHandler.ExportSubDocument(documentToLink, exportFilename);

                    scope.RecordInformation("sub-doc EXPORTED");

                    // FullFileName is set only after a successful export. Callers read it to mark
                    // the file read-only and to redirect the link.
                    outlookDocInfo.FullFileName = exportFilename;
                }
                else
                {
                    scope.RecordInformation("ERROR: could NOT retrieve filename for export!");

                    throw new OiUseCaseException("Für das Teildokument '" + $"{documentToLink.XhDoc}' konnte anhand des " + $"vorhandenen Dateinamens '{documentToLink.FileFullName}' kein gültiger " + "Name für den Exportvorgang ermittelt werden.");
                }

                scope.SetScopeReturnValue($"resulting export-filename = {(outlookDocInfo.FullFileName ?? "<leer>")}");
            }
        }

        // creates a DLK-link from the provided DMS-document
        private void CreateDlkLinkFromSubDocumentWithFileName(IDmsDocument documentToLink, OiOutlookDocumentLinkInfo outlookDocInfo)
        {
            if (null == documentToLink)
            {
                throw new ArgumentNullException(nameof(documentToLink), "NO document to link given!");
            }

            if (null == outlookDocInfo)
            {
                throw new ArgumentNullException(nameof(outlookDocInfo), "NO Outlook-doc-info given!");
            }

            // The display name becomes the DLK file name, so it must be present.
            if (string.IsNullOrEmpty(outlookDocInfo.DisplayName))
            {
                throw new MemberAccessException("NO display-name given for DLK-file");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.CreateDlkLinkFromSubDocumentWithFileName, $"DLK-base = {documentToLink.Subject}", null, this))
            {
                // The caller's scope is passed in so that the helper's steps are traced under this
                // call.
                var destFilename = GetDlkDestinationFileName(documentToLink, outlookDocInfo, scope);

                scope.RecordInformation($"destination-file = {destFilename}");

                OiDlkFileWriter.WriteDlkLink(documentToLink, destFilename);

                scope.RecordInformation($"DLK-link {destFilename} written");

                // The attachment then points at the written DLK file instead of the document
                // content.
                outlookDocInfo.FullFileName = destFilename;

                scope.SetScopeReturnValue($"resulting export-filename = {(outlookDocInfo.FullFileName ?? "<leer>")}");
            }
        }

        // developes a valid destination-filename from the provided information
        private string GetDlkDestinationFileName(IDmsDocument documentToLink, OiOutlookDocumentLinkInfo outlookDocInfo, IRecorderScope scope)
        {
            if (null == documentToLink)
            {
                throw new ArgumentNullException(nameof(documentToLink), "NO document to link given!");
            }

            if (null == outlookDocInfo)
            {
                throw new ArgumentNullException(nameof(outlookDocInfo), "NO Outlook-doc-info given!");
            }

            // The helper traces only into the scope it is given, so the scope is required.
            if (null == scope)
            {
                throw new ArgumentNullException(nameof(scope), "NO trace-scope given!");
            }

            // For example, the display name '4711_Contract' gives '<temporary links
            // path>\4711_Contract.DLK' once characters the guard rejects have been replaced by
            // '_'.
            var destFilename = FileAndDirectoryService.GetOiTemporaryLinksPath();

            scope.RecordInformation($"destination-path = {destFilename}");

            // set destination-filename from provided display-name
            var dlkFilename = $"{FileAndDirectoryService.GuardInvalidFileNameCharacters(outlookDocInfo.DisplayName, '_')}.DLK";

            if (string.IsNullOrEmpty(dlkFilename))
            {
                dlkFilename = $"{documentToLink.XhDoc}.DLK";
            }

            scope.RecordInformation($"basic filename = {dlkFilename}");

            destFilename = Path.Combine(destFilename, dlkFilename);

            scope.RecordInformation($"destination-file = {destFilename}");

            return destFilename;
        }

        // disposes provided list of document-link-adapter-objects
        private void DisposeDocumentLinkAdapters(IReadOnlyCollection<IOfficeDocumentLinkAdapter> documentLinks)
        {
            // Called after the changes are written back, so no adapter is used once disposed.
            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.DisposeDocumentLinkAdapters, null, null, this))
            {
                // ensure correct disposal of adapters
                if (null != documentLinks
                    && documentLinks.Count > 0)
                {
                    scope.RecordInformation($"disposing {documentLinks.Count} adapters...");

                    // Null entries are skipped through the null-conditional calls rather than
                    // throwing.
                    foreach (var adapter in documentLinks)
                    {
                        scope.RecordInformation($"disposing {adapter?.DisplayName}");

                        adapter?.Dispose();
                    }
                }
            }
        }

        // takes list of Saperion-links-adapters and treats the containing links by exporting the linked
        // sub-document and storing the new filename in the link-information
        private void ExportLinkedSubDocuments(OiDocument oiDocument, IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks, IDisposable progress)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == saperionLinks)
            {
                throw new ArgumentNullException(nameof(saperionLinks), "NO legacy-links given!");
            }

            // Unlike the conversion path, the new address here is a local file path, and the
            // changed adapters are stored on the OI-document for a later write-back.
            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ExportLinkedSubDocuments, $"number of links = {saperionLinks.Count}", null, this))
            {
                // store successfully converted links here - useful if convertion fails (throws exception)
                IList<IOfficeDocumentLinkAdapter> convertedLinkInformation = null;

                // Every link has its own try. A failing link is logged and left with its legacy
                // address, while the others go on.
                foreach (var saperionLink in saperionLinks)
                {
                    try
                    {
                        // progress may be null, and AsOiProgress gives the IDisposable bar its
                        // reporting interface.
                        progress?.AsOiProgress<string>().Report($"Exportiere Verlinkung\n'{saperionLink.DisplayName}'...");

                        // retrieve the XHDOC of the leaf-document from the tool-tip-text of the link
                        var lcLeafDocXhDoc = GetLeafDocumentXhDocFromLink(saperionLink.ToolTipText);

                        scope.RecordInformation($"leaf-XHDOC = {lcLeafDocXhDoc}");

                        // A tool tip lacking the full prefix gives no XHDOC, and that link is
                        // skipped without an error.
                        if (!string.IsNullOrEmpty(lcLeafDocXhDoc))
                        {
                            // load sub-document by  the XHDOC from the link-info
                            var subDocument = LoadSubDocumentByXhDoc(oiDocument, lcLeafDocXhDoc);

                            // The info object below copies the link's address, name and tool tip,
                            // and ExportSubDocumentWithFileName fills its FullFileName.
                            scope.RecordInformation($"sub-document '{lcLeafDocXhDoc}' LOADED!");

                            try
                            {

                            // create an outlook-document-info object
                            var outlookDocInfo =
                                new OiOutlookDocumentLinkInfo
                                {
                                    Address = saperionLink.Address,
                                    DisplayName = saperionLink.DisplayName,
                                    ToolTipText = saperionLink.ToolTipText
                                };

                            // export the sub-document with the filename as in Saperion-link if provided
                            // in the sub-document there is the original filename (the filename on insert)
                            ExportSubDocumentWithFileName(subDocument, outlookDocInfo);

                            // The exported path is marked read-only next and then becomes the
                            // link's new address.
                            scope.RecordInformation($"sub-doc EXPORTED '{outlookDocInfo.FullFileName}'");

                            // set readonly-attribute so user can't change file-content accidentally
                            SetReadOnlyAttribute(outlookDocInfo.FullFileName);

                            // After this the link's address is switched to the exported file and
                            // Modified is set. The adapter then joins the converted list, and only
                            // adapters in that list are later written back.
                            scope.RecordInformation($"READ-ONLY attrib SET for {outlookDocInfo.FullFileName}");

                            // set address in Saperion-link which now contains the filename
                            // of the exported Word- or Excel-file - so it's a Word- or Excel-file-link !!!
                            saperionLink.Address = outlookDocInfo.FullFileName;

                            // show link-icon again
                            saperionLink.Modified = true;

                            (convertedLinkInformation ?? (convertedLinkInformation = new List<IOfficeDocumentLinkAdapter>())).Add(saperionLink);
                            }
                            finally
                            {
                            // so don't need further access to the root-document !!! if tool-tip-text is not to modify
                            if (null != subDocument)
                            {
                                // The sub-document is needed only for the export, so it is closed
                                // and disposed once the export step has ended.
                                DocumentHandler.CloseDocument(subDocument);

                                subDocument.Dispose();

                                scope.RecordInformation("sub-doc CLOSED and DISPOSED!");
                            }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.IsSystemException())
                        {
                            throw;
                        }

                        // Non-system errors end only this link's processing. System exceptions
                        // abort the loop and leave the converted list unsaved.
                        DmsRecorder.RecordError(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.ExportLinkedSubDocuments, null, ex);
                    }
                }

                // For example, with 4 links and 1 failure, the 3 converted adapters are stored.
                // When all fail, UseCaseData is left as it was and the 'none exported' text is
                // reported.
                if (null != convertedLinkInformation
                    && convertedLinkInformation.Count > 0)
                {
                    progress?.AsOiProgress<string>().Report($"'{convertedLinkInformation.Count}' Verlinkungen exportiert.");

                    // store link-adapter-list in doc-info-object of OI-document - so we can update the document-links
                    // in the Office-document-object with the modified link-adapters when storing all has been ok!
                    oiDocument.UseCaseData.OiDocumentLegacyLinks = convertedLinkInformation as IReadOnlyList<IOfficeDocumentLinkAdapter>;

                    // The cast works because List<T> implements IReadOnlyList<T>, so the stored
                    // value is never null here.
                    scope.RecordInformation($"link-info SET -> {oiDocument.UseCaseData.OiDocumentLegacyLinks.Count} links!");
                }
                else
                {
                    progress?.AsOiProgress<string>().Report("'Keine' Verlinkung exportiert.");

                    scope.RecordInformation("WARNING: NO link-information RETRIEVED!");
                }
            }
        }

        // loads a sub-document by the provided leaf-XHDOC and the current DDC-name - if no DDC-name is provided the
        // value from global link-constants is used!
        private IDmsDocument LoadSubDocumentByXhDoc(OiDocument oiDocument, string leafXhDoc)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (string.IsNullOrEmpty(leafXhDoc))
            {
                throw new ArgumentNullException(nameof(leafXhDoc), "NO leaf-XHDOC given!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.LoadSubDocumentByXhDoc, $"leaf-XHDOC: {leafXhDoc}", null, this))
            {
                // The archive table comes from the OI-document's fallback chain, not from the
                // XHDOC as in the conversion path.
                var ddcName = GetDdcNameFromOiDocument(oiDocument);

                scope.RecordInformation($"DDC = {ddcName}");

                // create empty document to hold the provided XHDOC
                var subDocument = OiDocumentServicesProvider.CreateNewEmptyDmsDocument(ddcName);

                scope.RecordInformation($"sub-doc CREATED = {(null != subDocument ? "Ok" : "<null>")}");

                // load sub-document information by the provided XHDOC
                if (null != subDocument)
                {
                    // XhDoc must be set before loading, because the information is fetched by it
                    // without folder data.
                    subDocument.XhDoc = leafXhDoc;

                    DocumentHandler.GetDocumentProperties(subDocument, false, true); // don't get folder-information

                    scope.RecordInformation("sub-document LOADED!");
                }

                scope.SetScopeReturnValue($"sub-document = {(null != subDocument ? "Ok" : "<null>")}");

                return subDocument;
            }
        }

        // determines the name of the DDC for the current document or else for the parent-document
        // or else the leaf-document or else the settings of the global connstants
        // any of these information will be used to ensure correct document-loading
        private string GetDdcNameFromOiDocument(OiDocument oiDocument)
        {
            // Sources are tried in order: the current DMS-document, the leaf-parent, the leaf, and
            // then UseCaseData.CurrentDdcName. The first non-empty name wins, and the result can
            // still be null or empty if all of them are.
            string ddcName = null;

            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            // current document
            if (null != oiDocument.DmsDocument)
            {
                ddcName = DocumentPropertyAccess.GetArchiveTableName(oiDocument.DmsDocument);
            }

            // just to be sure
            if (string.IsNullOrEmpty(ddcName)
                && null != oiDocument.UseCaseData.LeafParentDocument)
            {
                ddcName = DocumentPropertyAccess.GetArchiveTableName(oiDocument.UseCaseData.LeafParentDocument);
            }

            // just to be sure
            if (string.IsNullOrEmpty(ddcName)
                && null != oiDocument.UseCaseData.LeafDocument)
            {
                ddcName = DocumentPropertyAccess.GetArchiveTableName(oiDocument.UseCaseData.LeafDocument);
            }

            // just to be sure
            if (string.IsNullOrEmpty(ddcName))
            {
                ddcName = oiDocument.UseCaseData.CurrentDdcName;
            }

            return ddcName;
        }

        // sets read-only-attribute on the provided filename
        private void SetReadOnlyAttribute(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof(fullFileName), "NO full-filename given!");
            }

            // An export that produced no file fails here with FileNotFoundException. That
            // exception is handled by the per-link catch in ExportLinkedSubDocuments.
            if (!File.Exists(fullFileName))
            {
                throw new FileNotFoundException("sub-document FILE NOT FOUND!", fullFileName);
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Corporate, OpCodes.UseCaseBusiness2Module.SetReadOnlyAttribute, $"full-filename = {fullFileName}", null, this))
            {
                // Marks the exported copy read-only so the opened file cannot be saved over by
                // accident.
                FileAndDirectoryService.SetFileAttribute(fullFileName, FileAttributes.ReadOnly);

                scope.RecordInformation("read-only attribute SET!");
            }
        }

        // shows a warning-message if not all legacy-links could be converted
        private void ShowResultOfSaperionLinkConversion(IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks, IOiProgress<string> progress)
        {
            if (null == saperionLinks)
            {
                throw new ArgumentNullException(nameof(saperionLinks), "NO Saperion-links-collection given!");
            }

            // An empty collection shows nothing and leaves the bar untouched.
            if (saperionLinks.Count > 0)
            {
                // retrieve count of converted links
                var convertedLinks = saperionLinks.Count(docLink => docLink.Modified);

                // For example, 7 links with 5 flagged Modified give the '5 of 7' warning, and 7 of
                // 7 give only the success text on the bar.
                if (convertedLinks < saperionLinks.Count)
                {
                    // be sure progress-window is closed eventually
                    progress?.Report($"{convertedLinks} Verlinkungen von {saperionLinks.Count} wurden konvertiert.");

                    // The bar gets its success status even on partial success, before the warning
                    // message is shown.
                    progress?.SetSuccessStatus();

                    // Message number 76 is prefixed through MakeMessageNumber, followed by the
                    // converted and total counts.
                    MessageService.ShowWarningMessage($"{OiUiGlobals.Messages.MakeMessageNumber(76)}\n\n"
                                                      + "Leider konnten nicht alle Verlinkungen durch aktuelle ersetzt werden.\n"
                                                      + $"{convertedLinks} Verlinkungen von {saperionLinks.Count} wurden konvertiert.\n\n"
                                                      + "Weitere Informationen finden Sie im Info DB Dok.Nr. 1046333");
                }
                else
                {
                    // be sure progress-window is closed eventually
                    progress?.Report("Alle veralteten Verlinkungen wurden erfolgreich konvertiert.");

                    // Sets the final status so the bar is finished after the full-success text.
                    progress?.SetSuccessStatus();
                }
            }
        }

        #endregion
    }
}
