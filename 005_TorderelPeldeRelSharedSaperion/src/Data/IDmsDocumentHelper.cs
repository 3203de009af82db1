namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    /// This serice provides helper operation working with dms documents.
    /// </summary>
    public interface IDmsDocumentHelper
    {
        /// <summary>
        /// Converts a frontend UID into a Saperion hex UID.
        /// </summary>
        /// <param name="frontendUid">The frontend UID.</param>
        /// <returns>The converted hex UID.</returns>
        string ConvertFrontendUidToHexUid(string frontendUid);
    }
}
