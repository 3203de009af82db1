/*
 * The office-integration use cases that the adapters start: query and open, archive, add to a
 * document, insert a link, bulk archiving, and the document events that guard them.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System;
    using System.Collections.Generic;

    public interface IOiUseCasesEntryPoint : IDisposable
    {
        void QueryDocument(IOfficeApplicationAdapter applicationAdapter, string fileType);

        void ArchiveActiveDocument(IOfficeDocumentAdapter documentAdapter, IReadOnlyDictionary<string, string> additionalInfos);

        void ArchiveNewDocument(IOfficeDocumentAdapter documentAdapter);

        void AddToDocument(IOfficeDocumentAdapter documentAdapter);

        void InsertLink(IOfficeDocumentAdapter documentAdapter);

        void ArchiveSelectedDocuments(IOfficeApplicationAdapter applicationAdapter, IReadOnlyList<IOfficeDocumentAdapter> documentAdapters, IReadOnlyDictionary<string, string> additionalInfos);

        string GetInitialStartupString(string name, IOfficeApplicationAdapter applicationAdapter);

        void DocumentOpen(IOfficeDocumentAdapter documentAdapter);

        bool DocumentBeforeClose(IOfficeDocumentAdapter documentAdapter, bool forceCancelPrerequisitesCheck);

        void DocumentBeforeSave(IOfficeDocumentAdapter documentAdapter, bool isInNativeSaveAs, bool saveAsUi, ref bool cancel);

        void Disconnect();
    }
}
