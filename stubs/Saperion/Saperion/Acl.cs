// Stand-in for the archive server (Saperion): an access control list of the archive (tables sap_acl and
// sap_acl_member): users and groups with their rights letters, checked by Document.CheckAccess.
using System;
using System.Globalization;
using System.Linq;

namespace Saperion
{
    public class Acl
    {
        private string _storedName;

        private Acl(System.Collections.Generic.Dictionary<string, object> row)
        {
            _storedName = Name = Archive.Text(row["name"]);
            Description = Archive.Text(row["description"]);
        }

        internal static Acl Find(string name)
        {
            var row = Archive.Query("select * from sap_acl where upper(name) = upper(@p0)", name ?? string.Empty).FirstOrDefault();
            return row == null ? null : new Acl(row);
        }

        internal static Acl Add(string name)
        {
            Application.RequireAdministrator();
            if (string.IsNullOrWhiteSpace(name) || Find(name) != null)
                throw new InvalidOperationException("ACL '" + name + "' exists already or has no name.");
            Archive.Execute("insert into sap_acl (name) values (@p0)", name);
            return Find(name);
        }

        internal static void Delete(string name)
        {
            Application.RequireAdministrator();
            if (Archive.Execute("delete from sap_acl where upper(name) = upper(@p0)", name) == 0)
                throw new InvalidOperationException("No ACL '" + name + "'.");
            Archive.Execute("delete from sap_acl_member where upper(acl) = upper(@p0)", name);
        }

        /// <summary>
        /// Whether the current user holds every right letter asked for through this list: its own
        /// entry and those of its groups count, expired entries do not. The administrator holds all.
        /// </summary>
        internal static bool Grants(string aclName, string rights)
        {
            if (string.IsNullOrEmpty(aclName) || string.Equals(Archive.CurrentUserName, "ADMIN", StringComparison.OrdinalIgnoreCase))
                return true;
            string today = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string held = string.Concat(Archive.Query(
                "select rights from sap_acl_member a where upper(a.acl) = upper(@p0) and (coalesce(a.expiry, '') = '' or a.expiry >= @p2) and " +
                "((a.kind = 'U' and upper(a.member) = upper(@p1)) or (a.kind = 'G' and exists (select 1 from sap_group_member m " +
                "where upper(m.group_name) = upper(a.member) and m.kind = 'U' and upper(m.member) = upper(@p1))))",
                aclName, Archive.CurrentUserName, today).Select(r => Archive.Text(r["rights"]))).ToUpperInvariant();
            return (rights ?? string.Empty).ToUpperInvariant().All(held.Contains);
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public AclMember AddUser(string userName) { return AddUser(userName, "R"); }

        public AclMember AddUser(string userName, string rights)
        {
            if (User.Find(userName) == null)
                throw new InvalidOperationException("No user '" + userName + "'.");
            return AclMember.Add(_storedName, userName, "U", rights);
        }

        public AclMember AddGroup(string groupName) { return AddGroup(groupName, "R"); }

        public AclMember AddGroup(string groupName, string rights)
        {
            if (Group.Find(groupName) == null)
                throw new InvalidOperationException("No group '" + groupName + "'.");
            return AclMember.Add(_storedName, groupName, "G", rights);
        }

        public void DeleteUser(string userName) { AclMember.Delete(_storedName, userName, "U"); }

        public void DeleteGroup(string groupName) { AclMember.Delete(_storedName, groupName, "G"); }

        public Collection Users => Collection.Of(() => Archive.Query("select member from sap_acl_member where acl = @p0 and kind = 'U' order by member", _storedName)
            .Select(r => User.Find(Archive.Text(r["member"]))).Where(u => u != null));

        public Collection Groups => Collection.Of(() => Archive.Query("select member from sap_acl_member where acl = @p0 and kind = 'G' order by member", _storedName)
            .Select(r => Group.Find(Archive.Text(r["member"]))).Where(g => g != null));

        public void Save()
        {
            Archive.Execute("update sap_acl set name = @p1, description = @p2 where name = @p0", _storedName, Name, Description);
            Archive.Execute("update sap_acl_member set acl = @p1 where acl = @p0", _storedName, Name);
            _storedName = Name;
        }
    }
}
