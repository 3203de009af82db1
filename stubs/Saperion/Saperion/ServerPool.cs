// Stand-in for the archive server (Saperion): a server pool (table sap_server_pool): a medium with a use
// limit in MB or percent.
using System;

namespace Saperion
{
    public class ServerPool
    {
        private string _name;

        internal ServerPool(string name)
        {
            _name = name;
        }

        internal static ServerPool Add(string name, string media, int max, bool inPercent)
        {
            Application.RequireAdministrator();
            if (Archive.Scalar("select 1 from sap_medium where name = @p0", media) == null
                || Archive.Execute("insert into sap_server_pool (name, medium, max_use, in_percent) values (@p0, @p1, @p2, @p3) on conflict do nothing", name, media, max, inPercent) == 0)
                return null;
            return new ServerPool(name);
        }

        public string Name
        {
            get { return _name; }
            set
            {
                Archive.Execute("update sap_server_pool set name = @p1 where name = @p0", _name, value);
                Archive.Execute("update sap_global_pool set pool = @p1 where pool = @p0", _name, value);
                _name = value;
            }
        }

        public int MaxUse
        {
            get { return Convert.ToInt32(Archive.Scalar("select max_use from sap_server_pool where name = @p0", _name) ?? 0); }
            set { Archive.Execute("update sap_server_pool set max_use = @p1 where name = @p0", _name, value); }
        }

        public bool MaxUsePercent
        {
            get { return (bool)(Archive.Scalar("select in_percent from sap_server_pool where name = @p0", _name) ?? false); }
            set { Archive.Execute("update sap_server_pool set in_percent = @p1 where name = @p0", _name, value); }
        }

        public Medium Medium
        {
            get
            {
                object medium = Archive.Scalar("select medium from sap_server_pool where name = @p0", _name);
                return medium == null ? null : new Medium((string)medium);
            }
            set { Archive.Execute("update sap_server_pool set medium = @p1 where name = @p0", _name, value?.Name); }
        }

        public bool Refresh() { return Archive.Scalar("select 1 from sap_server_pool where name = @p0", _name) != null; }

        public bool Delete()
        {
            if (Archive.Scalar("select 1 from sap_global_pool where pool = @p0", _name) != null)
                return false;
            return Archive.Execute("delete from sap_server_pool where name = @p0", _name) == 1;
        }
    }
}
