/*
 * Session control for the current user: login, optionally with a numeric context and client
 * string, logout, login state, and name queries.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public interface IDmsBackendSessionManager
    {
        bool LoginCurrentUser();
        bool LoginCurrentUserWithContext(int context, string clientContext);
        bool LogoutCurrentUser();
        bool IsLoggedIn {
            get;
        }
        string CurrentUserName { get; }
        string CurrentUserFullName { get; }
    }
}
