/*
 * Login session whose Login overloads append password, user kind, a multiple flag and a tenant
 * name. SynchronizedLogin and LoginUserByDialog return bool, and named globals are created, set,
 * read and deleted. Unlike ISaperionApplication, GetGlobal here returns object, and the session
 * exposes a tenant id and suffix.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{ 
    public interface ISaperionSession : IDisposable
    { 
        string UserName { get;  }
        string UserFullName { get; }
        int TenantId { get;  }
        string TenantSuffix { get;  }
        void Login(string userName);
        void Login(string userName, string passWord);
        void Login(string userName, string passWord, int userKind);
        void Login(string userName, string passWord, int userKind, bool multiple);
        void Login(string userName, string passWord, int userKind, bool multiple, string tenantName);
        void Logout();
        Boolean SynchronizedLogin();
        Boolean SynchronizedLogin(int loginContext, string tenantContext);
        Boolean LoginUserByDialog();
        Boolean CreateGlobal(string glblName);
        Boolean SetGlobal(string glblName, object val);
        object GetGlobal(string glblName);
        Boolean DeleteGlobal(string glblName);
    }
}
