using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    /// <summary>
    /// Provides services to select dms documents from Saperion.
    /// </summary>
    public interface IDmsDocumentSelectionService
    {
        /// <summary>
        /// Retrieves a DMS Document from the Saperion archive.
        /// </summary>
        /// <param name="archiveName">The name of the archive.</param>
        /// <param name="maskName">The name of the mask to use while searching.</param>
        /// <param name="conditions">An array of strings to use as search conditions.</param>
        /// <returns> An IDmsDocument which matches the specified search conditions and throws a DmsException if
        ///     the specified document does not exist.</returns>
        IDmsDocument SelectDmsDocument(string archiveName, string maskName, params string[] conditions);

        /// <summary>
        /// Retrieves a DMS Document from the Saperion archive.
        /// </summary>
        /// <param name="archiveName">The name of the archive.</param>
        /// <param name="maskName">The name of the mask to use while searching.</param>
        /// <param name="validateDocument">The flag VALIDATE_DOCUMNT </param>
        /// <param name="sickDocument">The sick document.</param>
        /// <param name="conditions">An array of strings to use as search conditions.</param>
        /// <returns> An IDmsDocument which matches the specified search conditions and throws a DmsException if
        ///     the specified document does not exist or if the FLAG VALIDATE_DOUMENT has effect.</returns>
        IDmsDocument SelectDmsDocument(string archiveName, string maskName, bool validateDocument, out IDmsDocument sickDocument, params string[] conditions);
    }
}
