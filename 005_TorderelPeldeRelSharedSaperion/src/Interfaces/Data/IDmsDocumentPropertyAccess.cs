using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Saperion.Data;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    /// <summary>
    /// This interface provides access to dms document models and its properties.
    /// It tries implicitly to load required data from saperion, if not already done.
    /// </summary>
    public interface IDmsDocumentPropertyAccess
    {
        /// <summary>
        /// Resolves the document type of document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The document type of the document.</returns>
        DocumentType GetDocumentType(IDmsDocument document);

        /// <summary>
        /// Gets the index form of a dms document, when loaded via saperion.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>Name of the index mask associated with the document.</returns>
        string GetIndexForm(IDmsDocument document);

        /// <summary>
        /// Gets the  name of the archive.
        /// </summary>
        /// <param name="xhDoc">The xh document.</param>
        /// <returns>The name of the archive.</returns>
        string GetArchiveTableName(string xhDoc);

        /// <summary>
        /// Gets the  name of the archive.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The name of the archive.</returns>
        string GetArchiveTableName(IDmsDocument document);

        /// <summary>
        /// Gets the name of the document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The name of the document.</returns>
        string GetName(IDmsDocument document);

        /// <summary>
        /// Determines if a given property exists for a document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>True if the property exists, else false.</returns>
        bool ExistsDocumentProperty(IDmsDocument document, string propertyName);

        /// <summary>
        /// Gets the document property value from the document properties.
        /// </summary>
        /// <param name="document">The document where the scheme name should be determined.</param>
        /// <param name="propertyName">Name of the property of the document</param>
        /// <returns>The value of the property.</returns>
        string GetDocumentPropertyValue(IDmsDocument document, string propertyName);

        /// <summary>
        /// Sets the document property value in the masterdocument of the sub document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value.</param>
        void SetDocumentPropertyValue(IDmsDocument document, string propertyName, string propertyValue);

        /// <summary>
        /// Gets the document number.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The documents number.</returns>
        string GetDocumentNumber(IDmsDocument document);

        /// <summary>
        /// Removes a property from the document properties of the corresponding document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="propertyName">The name of the property to be removed.</param>
        void RemoveDocumentProperty(IDmsDocument document, string propertyName);
    }
}
