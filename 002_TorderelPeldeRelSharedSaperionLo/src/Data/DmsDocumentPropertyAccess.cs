/*
 * Reads and writes the archive-side properties of a DMS document (table, index form, name, named
 * properties) by loading the archive document its XhDoc names.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    /// <summary>
    /// Every member loads its own archive document through Read and disposes it afterwards. Nothing
    /// is cached on the DMS document or its NativeDocument, so each call is a separate load.
    /// </summary>
    [DmsService(typeof(IDmsDocumentPropertyAccess))]
    public class DmsDocumentPropertyAccess : IDmsDocumentPropertyAccess
    {
        public DocumentType GetDocumentType(IDmsDocument document)
        {
            // The archive's integer DocType is cast to DocumentType; a value without a matching
            // member stays as that number.
            return Read(document.XhDoc, d => (DocumentType)d.DocType);
        }

        public string GetIndexForm(IDmsDocument document)
        {
            return Read(document.XhDoc, d => d.IndexForm);
        }

        public string GetArchiveTableName(string xhDoc)
        {
            return Read(xhDoc, d => d.Dbname);
        }

        public string GetArchiveTableName(IDmsDocument document)
        {
            return GetArchiveTableName(document.XhDoc);
        }

        public string GetName(IDmsDocument document)
        {
            return Read(document.XhDoc, d => d.Name);
        }

        public bool ExistsDocumentProperty(IDmsDocument document, string propertyName)
        {
            // An empty value counts as absent, so both null and "" give false.
            return !string.IsNullOrEmpty(GetDocumentPropertyValue(document, propertyName));
        }

        public string GetDocumentPropertyValue(IDmsDocument document, string propertyName)
        {
            return Read(document.XhDoc, d => d.GetProperty(propertyName));
        }

        public void SetDocumentPropertyValue(IDmsDocument document, string propertyName, string propertyValue)
        {
            // Writes the value and saves in one load. The boolean from SaveChanges reaches Read
            // but is discarded here, so the caller gets no outcome.
            Read(document.XhDoc, d =>
            {
                d.SetProperty(propertyName, propertyValue);
                return d.SaveChanges(false);
            });
        }

        public string GetDocumentNumber(IDmsDocument document)
        {
            // Returns Uid, not the HexUid that XhDoc holds.
            return Read(document.XhDoc, d => d.Uid);
        }

        public void RemoveDocumentProperty(IDmsDocument document, string propertyName)
        {
            // Removal and save share one load, as in SetDocumentPropertyValue, and the save result
            // is dropped the same way.
            Read(document.XhDoc, d =>
            {
                d.RemoveProperty(propertyName);
                return d.SaveChanges(false);
            });
        }

        /// <summary>
        /// The document is disposed as soon as the delegate returns. The delegate should therefore
        /// return plain values, not the document or anything that needs it to stay alive.
        /// </summary>
        private static T Read<T>(string xhDoc, Func<IDocument, T> read)
        {
            using (var document = SaperionComApi.Application.CreateDoc())
            {
                document.Load(xhDoc);
                return read(document);
            }
        }
    }
}
