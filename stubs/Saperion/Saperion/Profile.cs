// Stand-in for the archive server (Saperion): a profile or role of the archive (table sap_profile),
// kept until Save.
using System;
using System.Linq;

namespace Saperion
{
    public class Profile
    {
        private readonly bool _isRole;
        private string _storedName;

        private Profile(System.Collections.Generic.Dictionary<string, object> row)
        {
            _storedName = Name = Archive.Text(row["name"]);
            Commands = Archive.Text(row["commands"]);
            Description = Archive.Text(row["description"]);
            IsUserSpecific = (bool)row["user_specific"];
            _isRole = (bool)row["is_role"];
        }

        internal static Profile Find(string name, bool isRole)
        {
            var row = Archive.Query("select * from sap_profile where upper(name) = upper(@p0) and is_role = @p1", name ?? string.Empty, isRole).FirstOrDefault();
            return row == null ? null : new Profile(row);
        }

        internal static Profile Add(string name, bool isRole)
        {
            Application.RequireAdministrator();
            if (string.IsNullOrWhiteSpace(name) || Archive.Scalar("select 1 from sap_profile where upper(name) = upper(@p0)", name) != null)
                throw new InvalidOperationException("Profile '" + name + "' exists already or has no name.");
            Archive.Execute("insert into sap_profile (name, is_role) values (@p0, @p1)", name, isRole);
            return Find(name, isRole);
        }

        internal static void Delete(string name, bool isRole)
        {
            Application.RequireAdministrator();
            if (Archive.Execute("delete from sap_profile where upper(name) = upper(@p0) and is_role = @p1", name, isRole) == 0)
                throw new InvalidOperationException("No profile '" + name + "'.");
        }

        public string Name { get; set; }

        public string Commands { get; set; }

        public string Description { get; set; }

        public bool IsUserSpecific { get; set; }

        public void Save()
        {
            Archive.Execute("update sap_profile set name = @p1, commands = @p2, description = @p3, user_specific = @p4 where name = @p0 and is_role = @p5",
                _storedName, Name, Commands, Description, IsUserSpecific, _isRole);
            _storedName = Name;
        }
    }
}
