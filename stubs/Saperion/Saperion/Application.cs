// Stand-in for the archive server (Saperion): the archive client's automation object
// "Saperion.Application". Session (login, globals), queries on the archive tables, INI settings,
// documents, users, groups, profiles and access lists, all kept in the DMS database. Its windows:
// the query window (UserQuery) and the selection lists of its scripts (RunScript).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Saperion
{
    [ComVisible(true)]
    [ProgId("Saperion.Application")]
    public class Application
    {
        private static int _windowState;

        // --- session ---

        public string UserName => Archive.CurrentUserName;

        public string UserFullName => Archive.CurrentUserFullName;

        public string Version => "7.5.0 (stand-in)";

        public bool Offline => false;

        public string Title => "Archive client - " + UserFullName;

        public string StatusLine { get; set; } = string.Empty;

        public string DocDefinition => string.Empty;

        public string IndexMask => string.Empty;

        public bool ErrorsEnabled { get; set; } = true;

        public int SysClient => Archive.CurrentClient;

        public void Login(string user) { Login(user, string.Empty, 0, false, string.Empty); }

        public void Login(string user, string passwd) { Login(user, passwd, 0, false, string.Empty); }

        public void Login(string user, string passwd, int userKind) { Login(user, passwd, userKind, false, string.Empty); }

        public void Login(string user, string passwd, int userKind, bool multiple) { Login(user, passwd, userKind, multiple, string.Empty); }

        public void Login(string user, string passwd, int userKind, bool multiple, string client)
        {
            var row = Archive.Query("select name, password from sap_user where upper(name) = upper(@p0)", user ?? string.Empty).FirstOrDefault();
            if (row == null || Archive.Text(row["password"]) != Archive.Hash(passwd))
                throw new COMException("Login failed for user '" + user + "'.", unchecked((int)0x80070005));
            int clientId;
            int.TryParse(client, out clientId);
            Archive.Execute("insert into sap_session (station, user_name, client) values (@p0, @p1, @p2) " +
                            "on conflict (station) do update set user_name = excluded.user_name, client = excluded.client",
                Archive.Station, Archive.Text(row["name"]), clientId);
        }

        public void Logout()
        {
            Archive.Execute("delete from sap_global where station = @p0", Archive.Station);
            Archive.Execute("delete from sap_session where station = @p0", Archive.Station);
        }

        public void ShowWindow(int show) { _windowState = show; }

        public int WindowState() { return _windowState; }

        public bool CreateGlobal(string glblName)
        {
            Archive.Execute("insert into sap_global (station, name, value) values (@p0, @p1, '') on conflict do nothing", Archive.Station, glblName);
            return true;
        }

        /// <summary>Sets a global created before; false when there is none of that name.</summary>
        public bool SetGlobal(string glblName, object val)
        {
            return Archive.Execute("update sap_global set value = @p2 where station = @p0 and name = @p1", Archive.Station, glblName, Archive.Text(val)) == 1;
        }

        public string GetGlobal(string glblName)
        {
            return Archive.Text(Archive.Scalar("select value from sap_global where station = @p0 and name = @p1", Archive.Station, glblName));
        }

        public bool DeleteGlobal(string glblName)
        {
            return Archive.Execute("delete from sap_global where station = @p0 and name = @p1", Archive.Station, glblName) == 1;
        }

        // --- configuration ---

        public string ReadString(string section, string id, string defaultValue)
        {
            object value = Archive.Scalar("select value from sap_ini where lower(section) = lower(@p0) and lower(key) = lower(@p1)", section, id);
            return value == null ? defaultValue : Archive.Text(value);
        }

        public void WriteString(string section, string id, string value, int type)
        {
            if (Archive.Execute("update sap_ini set value = @p2, kind = @p3 where lower(section) = lower(@p0) and lower(key) = lower(@p1)", section, id, value, type) == 0)
                Archive.Execute("insert into sap_ini (section, key, value, kind) values (@p0, @p1, @p2, @p3)", section, id, value, type);
        }

        public string Databases => string.Join(";", Archive.Query("select name from sap_ddc order by name").Select(r => Archive.Text(r["name"])));

        public Collection DDCFields(string database)
        {
            return Collection.Of(() => Archive.Query(
                "select column_name, data_type, character_maximum_length, is_nullable from information_schema.columns " +
                "where table_schema = current_schema() and table_name = lower(@p0) and column_name not like 'sys%' and column_name <> 'xhdoc' " +
                "order by ordinal_position", database).Select(r => new DdcField(r)));
        }

        /// <summary>Runs a script of the archive client: its selection business objects (see Selection).</summary>
        public object RunScript(string sub, object param)
        {
            return Selection.Run(sub, param);
        }

        public int GetUniqueId(string context, int initialStartValue)
        {
            return Convert.ToInt32(Archive.Scalar("insert into sap_unique_id (context, value) values (@p0, @p1) " +
                                                  "on conflict (context) do update set value = sap_unique_id.value + 1 returning value",
                context, Math.Max(1, initialStartValue)));
        }

        // --- queries ---

        public Cursor SelectQuery(string table)
        {
            return SelectQuery(table, string.Empty);
        }

        public Cursor SelectQuery(string table, string condition)
        {
            return SelectSQL(table, condition);
        }

        /// <summary>Runs a complete statement on the table it names, or lists a table given by name.</summary>
        public Cursor SelectSQL(string statement)
        {
            var from = Regex.Match(statement ?? string.Empty, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase);
            return from.Success ? SelectSQL(from.Groups[1].Value, statement) : SelectSQL((statement ?? string.Empty).Trim(), string.Empty);
        }

        /// <summary>
        /// Runs a statement ("SELECT [*] FROM ...", also with a leading '@') or a bare condition on the
        /// table; the archive's [*] becomes *.
        /// </summary>
        public Cursor SelectSQL(string table, string statement)
        {
            Archive.RequireLogin();
            CheckTableName(table);
            string sql = (statement ?? string.Empty).Trim().TrimStart('@').Replace("[*]", "*");
            if (!sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
                sql = "SELECT * FROM " + table + (sql.Length > 0 ? " WHERE " + sql : string.Empty);
            return new Cursor(table, Archive.Query(sql + (Regex.IsMatch(sql, @"\border\s+by\b", RegexOptions.IgnoreCase) ? string.Empty : " ORDER BY 1")));
        }

        /// <summary>
        /// Searches the table (all current documents when no condition is given). One hit gives
        /// "1 " and its UID, several hits are written to N_SUCHE_VM for this user, mask and table and
        /// give "2", none gives "0".
        /// </summary>
        public string SelectDoc(string table, string mask)
        {
            return SelectDoc(table, mask, string.Empty);
        }

        public string SelectDoc(string table, string mask, string condition)
        {
            string where = "SYSINDEXSTATE < 65000" + (string.IsNullOrEmpty(condition) ? string.Empty : " AND (" + condition + ")");
            var cursor = SelectSQL(table, where);
            if (cursor.Count == 0)
                return "0";
            if (cursor.Count == 1)
            {
                cursor.First();
                return "1 " + cursor.Document.UID;
            }
            Archive.Execute("delete from n_suche_vm where anmeldename = @p0 and masken_name = @p1 and kontext_tabelle = @p2", UserName, mask, table);
            for (bool more = cursor.First(); more; more = cursor.Next())
                Archive.Execute("insert into n_suche_vm (anmeldename, masken_name, kontext_tabelle, such_selektion) values (@p0, @p1, @p2, @p3)",
                    UserName, mask, table, cursor.Document.UID);
            return "2";
        }

        /// <summary>Opens a mask as query dialog (a mask not defined is opened as query mask over the table).</summary>
        public Mask OpenQuery(string dbname, string mask) { return Mask.Open(dbname, mask); }

        /// <summary>
        /// The person's query: the mask opened in the query window, searched with the criteria they enter,
        /// its cursor on the hit they pick; null when they cancel.
        /// </summary>
        public Mask UserQuery(string dbname, string mask)
        {
            var query = Mask.Open(dbname, mask);
            if (QueryWindow.Run(query))
                return query;
            query.Cancel();
            return null;
        }

        /// <summary>The open mask of that name, else the defined mask of that name opened.</summary>
        public Mask FindMaskByName(string filename) { return Mask.Find(filename) ?? Mask.Open(null, filename); }

        public Mask FindMask(string title) { return Mask.Find(title); }

        public Collection Forms() { return Mask.Forms; }

        public Document CreateDoc()
        {
            return new Document();
        }

        // --- administration ---

        public User CurrentUser => User.Find(UserName);

        /// <summary>The current user's id and the ids of the groups it belongs to, separated by ';'.</summary>
        public string EffectiveUserIDs => string.Join(";", Archive.Query(
            "select id from sap_user where upper(name) = upper(@p0) union all " +
            "select g.id from sap_group g join sap_group_member m on m.group_name = g.name and m.kind = 'U' where upper(m.member) = upper(@p0)",
            UserName).Select(r => Archive.Text(r["id"])));

        public User SearchUser(string name) { return User.Find(name); }

        public Group SearchGroup(string name) { return Group.Find(name); }

        public Profile SearchProfile(string name) { return Profile.Find(name, false); }

        public Profile SearchRole(string name) { return Profile.Find(name, true); }

        public Acl SearchACL(string name) { return Acl.Find(name); }

        public void AddUser(string userName) { User.Add(userName); }

        public void AddGroup(string groupName) { Group.Add(groupName); }

        public void AddRole(string roleName) { Profile.Add(roleName, true); }

        public void AddACL(string aclName) { Acl.Add(aclName); }

        public void DeleteUser(string userName) { User.Delete(userName); }

        public void DeleteGroup(string groupName) { Group.Delete(groupName); }

        public void DeleteRole(string roleName) { Profile.Delete(roleName, true); }

        public void DeleteAcl(string aclName) { Acl.Delete(aclName); }

        public Collection Users => Collection.Of(() => Archive.Query("select name from sap_user order by id").Select(r => User.Find(Archive.Text(r["name"]))),
            args => User.Add(Archive.Text(args[0])), item => User.Delete(((User)item).Name));

        public Collection Groups => Collection.Of(() => Archive.Query("select name from sap_group order by id").Select(r => Group.Find(Archive.Text(r["name"]))),
            args => Group.Add(Archive.Text(args[0])), item => Group.Delete(((Group)item).Name));

        public Collection Profiles => Collection.Of(() => Archive.Query("select name from sap_profile where not is_role order by name").Select(r => Profile.Find(Archive.Text(r["name"]), false)),
            args => Profile.Add(Archive.Text(args[0]), false), item => Profile.Delete(((Profile)item).Name, false));

        public Collection ACLs => Collection.Of(() => Archive.Query("select name from sap_acl order by name").Select(r => Acl.Find(Archive.Text(r["name"]))),
            args => Acl.Add(Archive.Text(args[0])), item => Acl.Delete(((Acl)item).Name));

        internal static void RequireAdministrator()
        {
            Archive.RequireLogin();
            if (!string.Equals(Archive.CurrentUserName, "ADMIN", StringComparison.OrdinalIgnoreCase)
                && Archive.Scalar("select 1 from sap_group_member where upper(group_name) = 'ADMINISTRATORS' and kind = 'U' and upper(member) = upper(@p0)", Archive.CurrentUserName) == null)
                throw new UnauthorizedAccessException("Archive administration needs an administrator.");
        }

        internal static void CheckTableName(string table)
        {
            if (string.IsNullOrEmpty(table) || !Regex.IsMatch(table, "^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid archive table name '" + table + "'.", "table");
        }
    }
}
