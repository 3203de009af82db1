/*
 * Login state of the archive session, kept by the archive client: the current user, a login with
 * the credentials the login dialog service asks for, and logout. A cancelled login dialog refuses
 * the login with an exception, as the archive refuses a failed one.
 */
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Extensions;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsBackendSessionManager))]
    public class DmsBackendSessionManager : IDmsBackendSessionManager
    {
        public bool LoginCurrentUser()
        {
            return Login(null, null);
        }

        public bool LoginCurrentUserWithContext(int context, string clientContext)
        {
            return Login(context, clientContext);
        }

        public bool LogoutCurrentUser()
        {
            SaperionComApi.Application.Logout();
            return !IsLoggedIn;
        }

        public bool IsLoggedIn => !string.IsNullOrEmpty(CurrentUserName);

        public string CurrentUserName => SaperionComApi.Application.UserName;

        public string CurrentUserFullName => SaperionComApi.Application.UserFullName;

        /// <summary>
        /// Set by a Cancel until the UI thread takes its next message: the guard retries a refused
        /// login on new instances at once, and those retries are refused without asking again.
        /// </summary>
        private bool _cancelled;

        private bool Login(int? context, string clientContext)
        {
            var loginDialog = DmsServiceProvider.GetService<IDmsLoginDialogService>();
            if (loginDialog == null)
            {
                return false;
            }
            if (_cancelled || !loginDialog.ShowLoginDialog())
            {
                _cancelled = true;
                (SynchronizationContext.Current ?? new SynchronizationContext()).Post(state => _cancelled = false, null);
                throw new DmsPresentationException("DMS login cancelled.");
            }
            DmsCredentials credentials = loginDialog.GetCredentials();
            string password = credentials.Password != null ? credentials.Password.ConvertToString() : string.Empty;
            if (context.HasValue)
            {
                SaperionComApi.Application.Login(credentials.UserName, password, context.Value, false, clientContext);
            }
            else
            {
                SaperionComApi.Application.Login(credentials.UserName, password);
            }
            return IsLoggedIn;
        }
    }
}
