// Stand-in for the archive server (Saperion): a user group of the archive (tables sap_group and
// sap_group_member). Names and texts are kept until Save; members change at once.
using System;
using System.Linq;

namespace Saperion
{
    public class Group
    {
        private readonly int _id;

        private Group(System.Collections.Generic.Dictionary<string, object> row)
        {
            _id = Convert.ToInt32(row["id"]);
            Name = Archive.Text(row["name"]);
            FullName = Archive.Text(row["full_name"]);
            Description = Archive.Text(row["description"]);
            Role = Archive.Text(row["role"]);
        }

        internal static Group Find(string name)
        {
            var row = Archive.Query("select * from sap_group where upper(name) = upper(@p0)", name ?? string.Empty).FirstOrDefault();
            return row == null ? null : new Group(row);
        }

        internal static Group Add(string name)
        {
            Application.RequireAdministrator();
            if (string.IsNullOrWhiteSpace(name) || Find(name) != null)
                throw new InvalidOperationException("Group '" + name + "' exists already or has no name.");
            Archive.Execute("insert into sap_group (name, full_name) values (@p0, @p0)", name);
            return Find(name);
        }

        internal static void Delete(string name)
        {
            Application.RequireAdministrator();
            if (Archive.Execute("delete from sap_group where upper(name) = upper(@p0)", name) == 0)
                throw new InvalidOperationException("No group '" + name + "'.");
            Archive.Execute("delete from sap_group_member where upper(group_name) = upper(@p0) or (kind = 'G' and upper(member) = upper(@p0))", name);
        }

        public string Role { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Description { get; set; }

        public string Users => Members("U");

        public string Groups => Members("G");

        public void AddUser(string userName)
        {
            if (User.Find(userName) == null)
                throw new InvalidOperationException("No user '" + userName + "'.");
            AddMember(userName, "U");
        }

        public void AddGroup(string groupName)
        {
            if (Find(groupName) == null || string.Equals(groupName, Name, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Group '" + groupName + "' cannot be added to '" + Name + "'.");
            AddMember(groupName, "G");
        }

        public void RemoveUser(string userName) { RemoveMember(userName, "U"); }

        public void RemoveGroup(string groupName) { RemoveMember(groupName, "G"); }

        public void Save()
        {
            string oldName = Archive.Text(Archive.Scalar("select name from sap_group where id = @p0", _id));
            Archive.Execute("update sap_group set name = @p1, full_name = @p2, description = @p3, role = @p4 where id = @p0", _id, Name, FullName, Description, Role);
            Archive.Execute("update sap_group_member set group_name = @p1 where group_name = @p0", oldName, Name);
        }

        private string Members(string kind)
        {
            return string.Join(";", Archive.Query("select member from sap_group_member where group_name = @p0 and kind = @p1 order by member", Name, kind)
                .Select(r => Archive.Text(r["member"])));
        }

        private void AddMember(string member, string kind)
        {
            Archive.Execute("insert into sap_group_member (group_name, member, kind) values (@p0, @p1, @p2) on conflict do nothing", Name, member, kind);
        }

        private void RemoveMember(string member, string kind)
        {
            Archive.Execute("delete from sap_group_member where group_name = @p0 and upper(member) = upper(@p1) and kind = @p2", Name, member, kind);
        }
    }
}
