/*
 * The archive session of the current process: user, tenant, login and session globals of the
 * archive client, through the application wrapper. Disposing the session leaves the client open.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion
{
    [DmsService(typeof(ISaperionSession))]
    public class SaperionSession : ISaperionSession
    {
        /// <summary>
        /// The shared application object is fetched on every access, and so is the session manager
        /// from the service provider; neither is cached here.
        /// </summary>
        private static ISaperionApplication Application => SaperionComApi.Application;

        private static IDmsBackendSessionManager SessionManager => DmsServiceProvider.GetService<IDmsBackendSessionManager>();

        public string UserName => Application.UserName;

        public string UserFullName => Application.UserFullName;

        /// <summary>
        /// The tenant id is the application's SysClient value, and the suffix is SysClientSuffix.
        /// </summary>
        public int TenantId => Application.SysClient;

        public string TenantSuffix => Application.SysClientSuffix;

        /// <summary>
        /// The Login overloads pass their arguments straight to the application and skip the
        /// session manager, unlike SynchronizedLogin.
        /// </summary>
        public void Login(string userName) { Application.Login(userName); }

        public void Login(string userName, string passWord) { Application.Login(userName, passWord); }

        public void Login(string userName, string passWord, int userKind) { Application.Login(userName, passWord, userKind); }

        public void Login(string userName, string passWord, int userKind, bool multiple) { Application.Login(userName, passWord, userKind, multiple); }

        public void Login(string userName, string passWord, int userKind, bool multiple, string tenantName) { Application.Login(userName, passWord, userKind, multiple, tenantName); }

        public void Logout() { Application.Logout(); }

        /// <summary>
        /// Short-circuits: an existing login returns true without a new attempt; otherwise the
        /// result of LoginCurrentUser is returned.
        /// </summary>
        public Boolean SynchronizedLogin() { return SessionManager.IsLoggedIn || SessionManager.LoginCurrentUser(); }

        /// <summary>
        /// Unlike the overload without arguments, this one calls the manager even when a session
        /// already exists.
        /// </summary>
        public Boolean SynchronizedLogin(int loginContext, string tenantContext) { return SessionManager.LoginCurrentUserWithContext(loginContext, tenantContext); }

        /// <summary>
        /// The same LoginCurrentUser call as SynchronizedLogin, but without the IsLoggedIn check
        /// first.
        /// </summary>
        public Boolean LoginUserByDialog() { return SessionManager.LoginCurrentUser(); }

        /// <summary>
        /// The session globals are passed straight through to the application, which returns the
        /// result of each call.
        /// </summary>
        public Boolean CreateGlobal(string glblName) { return Application.CreateGlobal(glblName); }

        public Boolean SetGlobal(string glblName, object val) { return Application.SetGlobal(glblName, val); }

        public object GetGlobal(string glblName) { return Application.GetGlobal(glblName); }

        public Boolean DeleteGlobal(string glblName) { return Application.DeleteGlobal(glblName); }

        /// <summary>
        /// Deliberately empty: disposing neither logs out nor releases the shared application.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
