/*
 * Main client handle to the back end. It opens queries and masks that hand back cursors or IMask,
 * reads and writes ini settings, logs users in and out, and keeps named globals. It also manages
 * users, groups, roles and access lists by name. Searches by name return typed objects, and the
 * Groups, Users, Profiles and Acls properties return typed collections.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionApplication : IDisposable
    {
        ICursor SelectQuery(string table);
        ICursor SelectQuery(string table, string condition);
        ICursor SelectFolder(string fileNameSdl);
        ICursor SelectSql(string statement);
        ICursor SelectSql(string table, string statement);
        string SelectDoc(string table, string mask, string condition);
		string SelectDoc(string table, string mask);
		/// <summary>
		/// ReadString takes a fallback value. WriteString's longer form names one of the IniType
		/// values (User, Program or Workstation).
		/// </summary>
		string ReadString(string section, string id, string defaultValue);
		void WriteString(string section, string id, string value);
		void WriteString(string section, string id, string value, IniType type);
		string Masks(string table);
		IDocument CreateDoc();

        string Databases { get; }
		/// <summary>
		/// DdcFields, TopLevelWindows and Forms return untyped ISaperionCollection lists, so
		/// callers cast each Item.
		/// </summary>
		ISaperionCollection DdcFields(string database);
		ISaperionCollection TopLevelWindows();
		ISaperionCollection Forms();
		string DocDefinition { get; }
        string IndexMask { get; }
        /// <summary>
        /// ShowWindow takes a plain int, while WindowState returns ShowTypes, whose numbers follow
        /// the Win32 show commands.
        /// </summary>
        void ShowWindow(int show);
        IMask FindMask(string title);
        IMask FindMaskByName(string filename);
        IMask OpenQuery(string dbname, string mask);
        IMask UserQuery(string dbname, string mask);
        string UserName { get; }
        string UserFullName { get; }
        string EffectiveUserIDs { get; }
        string Version { get; }
        bool Offline { get; }

        /// <summary>
        /// Each Login overload appends one argument, in order: password, user kind, a multiple flag
        /// and a client name. GetSafeProcess takes that full list plus a section.
        /// </summary>
        void Login(string user);
        void Login(string user, string passwd);
        void Login(string user, string passwd, int userKind);
        void Login(string user, string passwd, int userKind, bool multiple);
        void Login(string user, string passwd, int userKind, bool multiple, string client);
        void Logout();
        string FileText(string filename);
        string Title { get; }
        string StatusLine { get; }
        IUser CurrentUser { get; }
        IGroup SearchGroup(string name);
        IUser SearchUser(string name);
        IProfile SearchProfile(string name);
        IProfile SearchRole(string name);
        /// <summary>
        /// Globals are named values that are created, set from any object, read back as a string
        /// and deleted; every call except the read returns bool.
        /// </summary>
        bool CreateGlobal(string glblName);
        bool SetGlobal(string glblName, object val);
        string GetGlobal(string glblName);
        bool DeleteGlobal(string glblName);
        IAcl SearchAcl(string name);
        ISaperionAclCollection Acls { get; }
        /// <summary>
        /// IsIndexMask answers by mask name, whereas IndexMask and DocDefinition are read-only
        /// strings of the current state.
        /// </summary>
        bool IsIndexMask(string maskName);
        object RunScript(string sub, object param);
        int GetUniqueId(string context, int initialStartValue);
        int SysClient { get; }
        string SysClientSuffix { get; }
        void GetSafeProcess(string user, string passwd, int userKind, bool multiple, string client, string section);

        ISaperionGroupCollection Groups { get; }
        ISaperionUserCollection Users { get; }
        ISaperionProfileCollection Profiles { get; }
        void AddGroup(string groupName);
        void AddUser(string userName);
        void AddRole(string roleName);
        void AddAcl(string aclName);
        void DeleteGroup(string groupName);
        void DeleteUser(string userName);
        void DeleteRole(string roleName);
        void DeleteAcl(string aclName);
        void ShowLogin();
        bool ErrorsEnabled { get; set; }
        void UserExport(string path);
        /// <summary>
        /// WriteEventLog comes in two forms, the longer one adding an int kind.
        /// </summary>
        void WriteEventLog(string title, string note, int kind);
        void WriteEventLog(string title, string note);
        ShowTypes WindowState();
    }
}
