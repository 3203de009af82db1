// Stand-in for the archive server (Saperion): a user account of the archive (table sap_user). Property
// changes are kept until Save; group membership changes at once.
using System;
using System.Linq;

namespace Saperion
{
    public class User
    {
        private readonly int _id;

        private User(System.Collections.Generic.Dictionary<string, object> row)
        {
            _id = Convert.ToInt32(row["id"]);
            Name = Archive.Text(row["name"]);
            Fullname = Archive.Text(row["full_name"]);
            Password = Archive.Text(row["password"]);
            Description = Archive.Text(row["description"]);
            EMail = Archive.Text(row["email"]);
            OSSynchr = (bool)row["os_synchr"];
            PasswordRequired = (bool)row["password_required"];
            DFPresent = Convert.ToInt64(row["df_present"]);
        }

        internal static User Find(string name)
        {
            var row = Archive.Query("select * from sap_user where upper(name) = upper(@p0)", name ?? string.Empty).FirstOrDefault();
            return row == null ? null : new User(row);
        }

        internal static User Add(string name)
        {
            Application.RequireAdministrator();
            if (string.IsNullOrWhiteSpace(name) || Find(name) != null)
                throw new InvalidOperationException("User '" + name + "' exists already or has no name.");
            Archive.Execute("insert into sap_user (name, full_name, password) values (@p0, @p0, @p1)", name, Archive.Hash(string.Empty));
            return Find(name);
        }

        internal static void Delete(string name)
        {
            Application.RequireAdministrator();
            if (Archive.Execute("delete from sap_user where upper(name) = upper(@p0)", name) == 0)
                throw new InvalidOperationException("No user '" + name + "'.");
            Archive.Execute("delete from sap_group_member where kind = 'U' and upper(member) = upper(@p0)", name);
        }

        public int ID => _id;

        public string Name { get; set; }

        public string Fullname { get; set; }

        /// <summary>The stored (hashed) password; setting it stores the hash of the new password.</summary>
        public string Password { get; set; }

        public string Description { get; set; }

        public string EMail { get; set; }

        public bool OSSynchr { get; set; }

        public bool PasswordRequired { get; set; }

        public long DFPresent { get; set; }

        public string Groups => string.Join(";", Archive.Query(
            "select group_name from sap_group_member where kind = 'U' and upper(member) = upper(@p0) order by group_name", Name).Select(r => Archive.Text(r["group_name"])));

        public void AddGroup(string group)
        {
            if (Group.Find(group) == null)
                throw new InvalidOperationException("No group '" + group + "'.");
            Archive.Execute("insert into sap_group_member (group_name, member, kind) select name, @p1, 'U' from sap_group where upper(name) = upper(@p0) on conflict do nothing", group, Name);
        }

        public void RemoveGroup(string group)
        {
            Archive.Execute("delete from sap_group_member where upper(group_name) = upper(@p0) and kind = 'U' and upper(member) = upper(@p1)", group, Name);
        }

        public void Save()
        {
            string stored = Archive.Text(Archive.Scalar("select password from sap_user where id = @p0", _id));
            string password = Password == stored ? stored : Archive.Hash(Password);
            Archive.Execute("update sap_user set name = @p1, full_name = @p2, password = @p3, description = @p4, email = @p5, os_synchr = @p6, " +
                            "password_required = @p7, df_present = @p8 where id = @p0",
                _id, Name, Fullname, password, Description, EMail, OSSynchr, PasswordRequired, DFPresent);
            Password = password;
        }
    }
}
