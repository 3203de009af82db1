/*
 * Opens a document of an archive table by its XHDOC through the archive's document access,
 * read-only or for change (with the archive table as the document's context), and saves or
 * closes it there.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Saperion.Data;

    /// <summary>
    /// Registered as the IDmsDocumentPersistenceService. Every operation either builds an
    /// IDmsDocument or takes one from the caller, and hands it to the IDmsDocumentAccess.
    /// </summary>
    [DmsService(typeof(IDmsDocumentPersistenceService))]
    public sealed class DmsDocumentPersistenceService : IDmsDocumentPersistenceService
    {
        /// <summary>
        /// The document access is looked up from the service provider on every use instead of being
        /// held in a field. Each call therefore reaches whichever implementation is registered at
        /// that moment.
        /// </summary>
        private IDmsDocumentAccess DocumentAccess
        {
            get { return DmsServiceProvider.GetService<IDmsDocumentAccess>(); }
        }

        public IDmsDocument GetReadonlyDocumentByXhDoc(string xhDoc, string archiveReference)
        {
            IDmsDocument document = CreateDocument(xhDoc, archiveReference);
            DocumentAccess.GetDocumentProperties(document, true);
            return document;
        }

        /// <summary>
        /// ReadOnly is set to false before the properties are fetched, and false is passed where
        /// the read-only path passes true, so the document comes back open for change. It is
        /// written with SaveModifiedDocument and released with CloseModifiableDocument.
        /// </summary>
        public IDmsDocument GetModifiableDocumentByXhDoc(string xhDoc, string archiveReference)
        {
            IDmsDocument document = CreateDocument(xhDoc, archiveReference);
            document.ReadOnly = false;
            DocumentAccess.GetDocumentProperties(document, false);
            return document;
        }

        public void SaveModifiedDocument(IDmsDocument document)
        {
            DocumentAccess.SaveModifiedDocument(document);
        }

        public void CloseModifiableDocument(IDmsDocument document)
        {
            DocumentAccess.CloseDocument(document);
        }

        /// <summary>
        /// Both open paths start here. The DTO is created with its "CtxtDocument" entry set to the
        /// archive reference and is then given the XHDOC. Both values must be set before the
        /// document access is asked for the properties.
        /// </summary>
        private static IDmsDocument CreateDocument(string xhDoc, string archiveReference)
        {
            IDmsDocument document = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string> { { "CtxtDocument", archiveReference } });
            document.XhDoc = xhDoc;
            return document;
        }
    }
}
