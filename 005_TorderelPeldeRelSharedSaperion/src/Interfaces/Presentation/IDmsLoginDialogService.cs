namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation
{
    /// <summary>
    /// Interface IDmsLoginDialogService
    /// </summary>
    public interface IDmsLoginDialogService
    {
        /// <summary>
        /// Shows the login dialog.
        /// </summary>
        /// <returns>TRUE, if LogInDialog is closed with positiv feedback otherwise FALSE.</returns>
        bool ShowLoginDialog();

        /// <summary>
        /// Returns the entered DMS credentials from the the login form.
        /// </summary>
        /// <returns>The dms credentials.</returns>
        DmsCredentials GetCredentials();
    }
}
