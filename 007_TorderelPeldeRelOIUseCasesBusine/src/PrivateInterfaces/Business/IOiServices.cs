/*
 * The use-case services of the office integration, each a [DmsService] of the use-case business
 * services: guards, documents, profiles, file names, field mapping, properties, revisions,
 * attachments and links.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Caching;
    using AppComponents.Interfaces.OfficeIntegration;
    using AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Shared.Interfaces.DomainModel;

    /// <summary>
    /// Exposes one System.Runtime.Caching.MemoryCache whose entries are keyed by string. Each
    /// entry's lifetime is set by whoever adds it.
    /// </summary>
    public interface IOiObjectCacheService
    {
        MemoryCache Cache { get; }
    }

    /// <summary>
    /// A guard reports whether the requested application and use case may run and which ones are
    /// running now. Being IDisposable, it can wrap the use case in a using block.
    /// </summary>
    public interface IOiUseCaseGuard : IDisposable
    {
        bool UseCaseAllowedToRun { get; }

        OiApplication RequestedApplication { get; }

        OiUseCase RequestedUseCase { get; }

        OiApplication CurrentRunningApplication { get; }

        OiUseCase CurrentRunningUseCase { get; }

        /// <summary>
        /// TechnicalFailure is a flag kept separate from UseCaseAllowedToRun.
        /// </summary>
        bool TechnicalFailure { get; }
    }

    public interface IOiUseCaseGuardian : IDisposable
    {
        /// <summary>
        /// UnguardOiUseCase takes back the guard this method returned. The guardian itself is
        /// disposable as well.
        /// </summary>
        IOiUseCaseGuard GuardOiUseCase(OiApplication application, OiUseCase useCase, bool withUiFeedback);

        void UnguardOiUseCase(IOiUseCaseGuard currentUseCase);
    }

    /// <summary>
    /// The guard's only member is Dispose, so its effect lasts from the GuardLockState call until
    /// it is disposed.
    /// </summary>
    public interface IOiLockGuard : IDisposable
    {
    }

    public interface IOiLockGuardian
    {
        IOiLockGuard GuardLockState(OiLockState requestedState, IDmsDocument document);
    }

    /// <summary>
    /// Like the lock guard, this guard has only Dispose and lasts from GuardNoEventsBlock until it
    /// is disposed.
    /// </summary>
    public interface IOiNoEventsGuard : IDisposable
    {
    }

    public interface IOiNoEventsGuardian
    {
        IOiNoEventsGuard GuardNoEventsBlock(IOfficeDocumentAdapter documentAdapter);
    }

    public interface IOiProfileSelection
    {
        /// <summary>
        /// The wanted profile kind is passed as a System.Type, and the result comes back as the
        /// base OiProfileBase.
        /// </summary>
        OiProfileBase SelectProfile(OiApplication application, Type oiProfileType);

        OiProfileBase SelectProfileByName(string profileName, OiApplication application, Type oiProfileType);
    }

    /// <summary>
    /// OiDocuments are stored under string keys. AddOrUpdateOiDocumentWithKey lets the caller
    /// choose the key, and CloneOiDocument and GetOiDocument look documents up by that key.
    /// </summary>
    public interface IOiDocumentsManager
    {
        void AddOiDocument(OiDocument oiDocument);

        void AddOrUpdateOiDocument(OiDocument oiDocument);

        void AddOrUpdateOiDocumentWithKey(string documentKey, OiDocument oiDocument);

        /// <summary>
        /// fallbackKey defaults to null and withDispose defaults to true.
        /// </summary>
        void RemoveOiDocument(OiDocument oiDocument, string fallbackKey = null, bool withDispose = true);

        OiDocument GetOiDocument(string documentKey);

        OiDocument CloneOiDocument(string documentKey);
    }

    public interface IOiFileAndDirectoryService
    {
        string GetOiTemporaryPath();

        string GetOiTemporaryLinksPath();

        /// <summary>
        /// The caller supplies the replacement char used in the returned name.
        /// </summary>
        string GuardInvalidFileNameCharacters(string inputName, char replacement);

        void DeleteTemporaryFiles(IReadOnlyList<string> filesToDelete);

        void DeleteFileAsync(string fileName);

        /// <summary>
        /// FileAttributes is the System.IO flags enum, so values combine with "|".
        /// </summary>
        void SetFileAttribute(string fileName, FileAttributes attributes);

        FileAttributes GetFileAttributes(string fileName);
    }

    public interface IOiDocumentService
    {
        string GetFileNameForDocument(OiDocument oiDocument);

        bool HasDocumentChanged(OiDocument oiDocument);

        void SetDocumentNativeSaved(OiDocument oiDocument, bool nativeSaved);

        /// <summary>
        /// xhDoc is optional and defaults to null.
        /// </summary>
        string GetArchiveTableName(OiDocument oiDocument, string xhDoc = null);

        IReadOnlyList<string> GetAllFileNamesToArchive(OiDocument oiDocument);
    }

    public interface IOiDocumentServicesProvider
    {
        IDmsDocument CreateNewEmptyDmsDocument(string ddcName);
    }

    public interface IOiRevisionInfoService
    {
        bool AddRevisionInfo(OiDocument oiDocument, IDmsDocument rootDocument);
    }

    public interface IOiFieldMappingService
    {
        void ProcessFieldMappings(OiDocument oiDocument);
    }

    public interface IOiDocumentPropertiesProvider
    {
        /// <summary>
        /// forceRefresh defaults to false.
        /// </summary>
        void UpdateCaptions(OiDocument oiDocument, IDmsDocument rootDocument, bool forceRefresh = false);

        void UpdateFields(OiDocument oiDocument, IDmsDocument rootDocument);

        void PassLawyerDocumentPropertiesToOffice(OiDocument oiDocument, IReadOnlyDictionary<string, OiDocumentProperty> documentProperties);

        void GetValueForDocumentProperties(IReadOnlyDictionary<string, OiDocumentProperty> officeProperties, IDmsDocument rootDocument);
    }

    public interface IOiDocumentLawyerPropertiesProvider
    {
        void CreateLawyerDocumentProperties(OiDocument oiDocument, IDmsDocument rootDocument);

        void PerformCancellationHandling(IOfficeDocumentAdapter documentAdapter);

        void PerformInitialFilingFinalization(OiDocument oiDocument);

        /// <summary>
        /// xmlFileName is passed by ref, so the method can hand back a file name besides its bool
        /// result.
        /// </summary>
        bool ExistsLawyerContext(IOfficeDocumentAdapter documentAdapter, ref string xmlFileName);

        bool IsLawyerContextDocument(IOfficeDocumentAdapter documentAdapter);
    }

    public interface IOiAttachmentsProvider
    {
        void SelectAttachments(OiDocument oiDocument, OiProfileArchiveMail archiveMailProfile);

        void SaveAttachments(string temporaryPath, OiDocument oiDocument);

        void RemoveAttachmentsPath(string temporaryPath);

        /// <summary>
        /// Takes both a full name and a separate display name for the new attachment.
        /// </summary>
        void AddNewAttachment(IOfficeDocumentAdapter documentAdapter, string fullName, string displayName);
    }

    public interface IOiDocumentLinkService
    {
        OiDocumentLinkInfo GetDocumentLinkInfo(IDmsDocument document);

        void ConvertLegacyDocumentLinks(OiDocument oiDocument);

        OiOutlookDocumentLinkInfo GetOutlookDocumentLinkInfo(OiDocument oiDocument, IDmsDocument documentToLink);

        OiOutlookDocumentLinkInfo GetOutlookSubDocumentLinkInfoAsFile(IDmsDocument subDocument);

        /// <summary>
        /// Takes the OiDocument together with its root DMS document, like AddRevisionInfo and
        /// UpdateFields.
        /// </summary>
        void ProcessLegacyDocumentLinks(OiDocument oiDocument, IDmsDocument rootDocument);

        /// <summary>
        /// Returns a string built from the given DMS document.
        /// </summary>
        string CreateDlkLinkFileFromDmsDocument(IDmsDocument dmsDocument);
    }
}
