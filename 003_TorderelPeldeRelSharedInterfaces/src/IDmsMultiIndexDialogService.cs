namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Provides the interface to display a multi indexing dialog that is know from an archive import process.
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsMultiIndexDialogService
    {
        /// <summary>
        /// Displays a select dialog where the user may select multiple options from a list box's content.
        /// </summary>
        /// <returns>
        /// true if user confirmed and data is to be taken, otherwise false.
        /// </returns>
        /// <version>1.0</version>
        bool ShowMultiIndexMask(MultiIndexRequestData requestData);
    }
}
