using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    ///  Saperion Discussion:
    ///  New IDmsDocument native type:
    ///  IDmsDocument is supposed to represent two scenarios commonly found in the application: a
    ///  DMS document consisting of exactly one subdocument, which in this case is called leaf document (see
    ///  below), and a DMS document consisting of one root sub document and multiple leaf sub documents as well. A
    ///  root document must always exist along with the xhDoc idendifier.(see below).
    /// </summary>
    public interface IDmsDocumentAccess
    {
        #region document operations

        /// <summary>
        ///  Returns the file paths to the downloaded physical file objects associated with the document specified via its unique identifier.
        /// </summary>
        /// <param name="documentId"> The unique id of document which the existence status should be checked for.</param>
        /// <returns> Returns a list of paths to the downloaded physical files.</returns>
        IEnumerable<string> GetDocumentFileList(string documentId);

        /// <summary>
        /// Cleans the document directory.
        /// </summary>
        void CleanDocumentDirectory();

        /// <summary>
        /// Gets the title of the document
        /// </summary>
        /// <param name="documentId">The unique identifier of a saperion document</param>
        /// <returns>The title of the document</returns>
        string GetTitle(string documentId);

        /// <summary>
        /// Gets the value of the property with the corresponding propertyName of the document with the corresponding documentId.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns> The value of the property with the corresponding propertyName of the document with the corresponding documentId.</returns>
        string GetPropertyByName(string documentId, string propertyName);

        /// <summary>
        /// Gets the document properties.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="isReadonly">If set to <c>true</c> readonly propertydefinition from mask will be used.</param>
        /// <param name="isLeafDocument">If set to <c>true</c> supplemental informations from leaf document are gathered.</param>
        void GetDocumentProperties(IDmsDocument document, bool isReadonly, bool isLeafDocument = false);

        /// <summary>
        /// To be executed when the user closes the document without saving it explicitly.
        /// This function removes the document's file from the local filesystem and frees
        /// any locks the document may have been assigned.
        /// It is USER ERROR to call this function if the document does not exist locally
        /// Failure to do so will cause an exception telling that the document could not be closed.
        /// </summary>
        /// <param name="document">The document.</param>
        void CloseDocument(IDmsDocument document);

        /// <summary>
        /// Updates the meta data an the file of an existing Saperion document.
        /// </summary>
        /// <param name="document">The document.</param>
        void SaveModifiedDocument(IDmsDocument document);

        /// <summary>
        /// Stores a Dms document with its physical file into the Saperion Dms.
        /// </summary>
        /// <param name="document">The dirty read document.</param>
        /// <param name="maskName">The name of the mask for the physical file preview.</param>
        /// <param name="userEdit">If set to <c>true</c> the user edits the document.</param>
        void StoreNewDocument(IDmsDocument document, string maskName, bool userEdit);

        /// <summary>
        /// Stores a Dms document with its physical file into the Saperion Dms.
        /// </summary>
        /// <param name="document">The document.</param>
        void StoreNewDocument(IDmsDocument document);

        /// <summary>
        /// Edits the Saperion document properties via the corresponding index mask interface.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="maskName">Name of the mask.</param>
        /// <returns>TRUE if the archive form was closed by saving index properties</returns>
        bool EditDocumentProperties(IDmsDocument document, string maskName);

        /// <summary>
        /// Checks whether the document is accessible in Saperion or not and throws a DmsException if it is not accessible.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns> True if the document is accessible in Saperion otherwise false.</returns>
        bool CheckDocumentIsAccessible(IDmsDocument document);

        /// <summary>
        /// Checks out a specific Saperion document along with all subdocuments that exist.
        /// </summary>
        /// <param name="rootDocument">The root document.</param>
        /// <param name="withOptionalLock">if set to <c>true</c> [with optional lock].</param>
        /// <param name="resultingLeafDocument">The resulting leaf document.</param>
        void CheckoutDocument(IDmsDocument rootDocument, bool withOptionalLock = true, IDmsDocument resultingLeafDocument = null);

        /// <summary>
        /// Checks in a specific Saperion document along with all subdocuments that exist.
        /// </summary>
        /// <param name="document">The document to be checked in.</param>
        void CheckinDocument(IDmsDocument document);

        /// <summary>
        /// Discards changes of a specific Saperion document along with all subdocuments that exist.
        /// </summary>
        /// <param name="document">The document.</param>
        void DiscardDocument(IDmsDocument document);

        /// <summary>
        /// Determines if a child document is checked out and if so by whom.
        /// </summary>
        /// <param name="document">The sub-document that has to be checked.</param>
        /// <returns>If the document is locked, returns the username or if not available its SID. If the document is not locked, returns string.Empty.</returns>
        string GetCheckOutUser(IDmsDocument document);

        /// <summary>
        /// Gets the UID of the root sub document for an given document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The UID of the root sub document.</returns>
        string GetRootUidForSubDocument(IDmsDocument document);
        #endregion document operations

        #region multi document operations

        /// <summary>
        /// Determines the sub document information for a given root document (index mask).
        /// </summary>
        /// <param name="rootDocument">The root document.</param>
        /// <param name="leafUid">The UID of the leaf document.</param>
        /// <returns>The sub document information.</returns>
        SubDocumentInfo GetSubDocumentInfoFromRootDocument(IDmsDocument rootDocument, string leafUid);

        /// <summary>
        /// Gets the required child document from the root document based on the leaf position.
        /// </summary>
        /// <param name="rootDocument">The root document.</param>
        /// <param name="leafPosition">The leaf position.</param>
        /// <param name="leafName">Name of the document</param>
        /// <returns>The child document at the leaf position.</returns>
        IDmsDocument GetSubDocumentByLeafPosition(IDmsDocument rootDocument, int leafPosition, string leafName = null);
        #endregion multi document operations

        #region lock/unlock

        /// <summary>
        /// Locks the document for editing meta data.
        /// </summary>
        /// <param name="document">The document to lock.</param>
        /// <returns> The resulting ResultingLockTolken of the locked Dms document.</returns>
        string LockDocument(IDmsDocument document);

        /// <summary>
        /// Unlock a specific document for a user.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The result of the unlock operation.</returns>
        string UnlockDocument(IDmsDocument document);

        #endregion lock/unlock

        #region document structure

        /// <summary>
        /// Checks the Saperion Document structure if the sub documents are available and setting their mandatory properties IdRootLeaf and XhDoc
        /// </summary>
        /// <param name="subDocument">The document.</param>
        /// <returns> The root document of document structure of a dms document.</returns>
        IDmsDocument GetRootDocumentFromSubDocument(IDmsDocument subDocument);

        /// <summary>
        /// Clone a DMS document
        /// </summary>
        /// <param name="masterDocument">The source document</param>
        /// <param name="includingDocument">True if actual file should be cloned as well.</param>
        /// <returns>The cloned dms document</returns>
        IDmsDocument CloneDmsDocument(IDmsDocument masterDocument, bool includingDocument);

        #endregion document structure

        #region subdocument operations

        /// <summary>
        /// Checks out a subdocument.
        /// </summary>
        /// <param name="subDocument">The sub document.</param>
        void CheckoutSubDocument(IDmsDocument subDocument);

        /// <summary>
        /// Checks in a subdocument.
        /// </summary>
        /// <param name="subDocument">The sub document.</param>
        void CheckinSubDocument(IDmsDocument subDocument);

        /// <summary>
        /// Discards changes of a subdocument
        /// </summary>
        /// <param name="subDocument">The sub document.</param>
        void DiscardSubDocument(IDmsDocument subDocument);

        /// <summary>
        /// Exports a Saperion subdocument to a file.
        /// </summary>
        /// <param name="subDocument">The sub document.</param>
        /// <param name="destinationFile">The path to the destination file.</param>
        void ExportSubDocument(IDmsDocument subDocument, string destinationFile);
        #endregion subdocument operations
    }
}
