/*
 * Shows a modal login form and keeps the entered user name and password on this service instance
 * for later retrieval. ShowLoginDialog must run and be confirmed with OK before GetCredentials is
 * called. A cancelled dialog clears any earlier credentials, so GetCredentials then throws.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
  using Torderel.PeldeRel.Shared.Saperion.Presentation.Presentation;

  /// <summary>The DMS login dialog service.</summary>
  [DmsService(typeof(IDmsLoginDialogService))]
  public sealed class DmsLoginDialogService : IDmsLoginDialogService
  {
    /// <summary>Gets or sets the credentials.</summary>
    /// <value>The credentials.</value>
    private DmsCredentials Credentials { get; set; }

    /// <summary>Shows the login dialog.</summary>
    /// <returns>TRUE if login was successful.</returns>
    public bool ShowLoginDialog()
    {
      bool result;
      DmsLoginDialogForm loginDialog = null;
      try
      {
        loginDialog = new DmsLoginDialogForm();
        // Any result other than OK, including simply closing the window, counts as a failed login.
        if (loginDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          this.Credentials = new DmsCredentials()
          {
            UserName = loginDialog.UserName,
            Password = loginDialog.Password
          };

          result = true;
        }
        else
        {
          this.Credentials = null;
          result = false;
        }
      }
      finally
      {
        if (loginDialog != null)
        {
          // The form is disposed in finally, so its resources are released even when ShowDialog
          // throws; by this point the credential values have already been copied out.
          loginDialog.Dispose();
        }
      }

      return result;
    }

    /// <summary>Gets the credentials.</summary>
    /// <returns>The credentials.</returns>
    public DmsCredentials GetCredentials()
    {
      if (this.Credentials == null)
      {
        throw new DmsPresentationException("NO credentials present!");
      }

      return this.Credentials;
    }
  }
}
