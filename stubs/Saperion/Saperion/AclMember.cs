// Stand-in for the archive server (Saperion): one user or group entry of an access control list with
// its rights letters and expiry date (yyyy-MM-dd), kept until Save.
using System;
using System.Linq;

namespace Saperion
{
    public class AclMember
    {
        private readonly string _acl;
        private readonly string _kind;

        private AclMember(string acl, string member, string kind, string rights, string expiry)
        {
            _acl = acl;
            _kind = kind;
            Name = member;
            Rights = rights;
            ExpiryDate = expiry;
        }

        internal static AclMember Add(string acl, string member, string kind, string rights)
        {
            Archive.Execute("insert into sap_acl_member (acl, member, kind, rights) values (@p0, @p1, @p2, @p3) " +
                            "on conflict (acl, member, kind) do update set rights = excluded.rights", acl, member, kind, rights ?? string.Empty);
            return new AclMember(acl, member, kind, rights ?? string.Empty, string.Empty);
        }

        internal static void Delete(string acl, string member, string kind)
        {
            if (Archive.Execute("delete from sap_acl_member where acl = @p0 and upper(member) = upper(@p1) and kind = @p2", acl, member, kind) == 0)
                throw new InvalidOperationException("'" + member + "' is not in ACL '" + acl + "'.");
        }

        public int ID => Convert.ToInt32(Archive.Scalar(_kind == "U" ? "select id from sap_user where upper(name) = upper(@p0)" : "select id from sap_group where upper(name) = upper(@p0)", Name) ?? 0);

        public string Name { get; }

        public string FullName => Archive.Text(Archive.Scalar(_kind == "U"
            ? "select coalesce(full_name, name) from sap_user where upper(name) = upper(@p0)"
            : "select coalesce(full_name, name) from sap_group where upper(name) = upper(@p0)", Name));

        public string Rights { get; set; }

        public string ExpiryDate { get; set; }

        public void Save()
        {
            Archive.Execute("update sap_acl_member set rights = @p3, expiry = @p4 where acl = @p0 and upper(member) = upper(@p1) and kind = @p2",
                _acl, Name, _kind, Rights, ExpiryDate);
        }
    }
}
