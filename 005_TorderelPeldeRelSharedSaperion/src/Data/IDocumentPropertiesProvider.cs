using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    /// Needs to be implemented by an object providing a collection of hard code document properties
    /// and able to synchronize the document properties between DTO and native saperion object.
    /// </summary>
    public interface IDocumentPropertiesProvider
    {
        /// <summary>
        /// Gets the dms document properties by context.
        /// Can return a collection of fixed preset definitions defined within the implementing class,
        /// or a valid collection of properties obtained from the SaperionLibrary.xml Configuration file.
        /// This approach provides the possibility for properties being able to overwrite document types by context.
        /// </summary>
        /// <param name="context">The context string, typically a document type string.</param>
        /// <returns>The list of document properties associated with the given context.</returns>
        IEnumerable<DmsDocumentProperty> GetDmsDocumentPropertiesByContext(string context);

        /// <summary>
        /// Synchronizes the native saperion document object from the DmsDocument object.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="saperionDocument">The saperion document.</param>
        void SynchronizeDocumentPropertiesFromDtoToNative(IDmsDocument document, IDocument saperionDocument);

        /// <summary>
        /// Synchronizes the DmsDocument object propserties from the native saperion document object.
        /// </summary>
        /// <param name="saperionDocument">The saperion document.</param>
        /// <param name="document">The resulting document.</param>
        void SynchronizeDocumentPropertiesFromNativeToDto(IDocument saperionDocument, IDmsDocument document);

        /// <summary>
        /// Synchronizes the subdocument file properties from native structure to dms document.
        /// </summary>
        /// <param name="saperionDocument">The saperion document.</param>
        /// <param name="document">The resulting document.</param>
        void SynchronizeSubDocumentFilePropertiesFromNativeToDto(IDocument saperionDocument, IDmsDocument document);

        /// <summary>
        /// Ensures the mandatory document properties.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="withRevision">if set to <c>true</c> [with revision].</param>
        /// <param name="withUserInterface">if set to <c>true</c> [with user interface].</param>
        void EnsureMandatoryDocumentProperties(IDmsDocument document, bool withRevision, bool withUserInterface = false);

        /// <summary>
        /// Adds a (not persistent!) property to the list of document properties of the corresponding document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        void AddNotPersistentProperty(IDmsDocument document, string name, string value);

        /// <summary>
        /// Adds a (possibly persistent) property to the list of document properties of the corresponding document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        void AddPersistentProperty(IDmsDocument document, string name, string value);
    }
}
