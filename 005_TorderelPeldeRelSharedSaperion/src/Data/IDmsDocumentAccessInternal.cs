using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    /// This interface provides internal (not exported) functions of a dms document access.
    /// </summary>
    public interface IDmsDocumentAccessInternal
    {
        /// <summary>
        /// Gets the saperion document by its HEXUID.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <returns>The saperion document.</returns>
        IDocument GetSaperionDocumentByHexUid(string documentId);

        /// <summary>
        /// Loads the saperion document into a dms document.
        /// </summary>
        /// <param name="dmsDocument">The corresponding dms document.</param>
        void LoadDmsDocument(IDmsDocument dmsDocument);

        /// <summary>
        /// Determines if a DmsDocument is lock from the current user or not.
        /// </summary>
        /// <param name="dmsDocument">The document.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="lockedUser">The locked user.</param>
        /// <returns> TRUE if the document is clocked from the ui user, otherwise FALSE.</returns>
        bool IsDmsDocumentLockedByMe(IDmsDocument dmsDocument, string userName, ref string lockedUser);
    }
}
