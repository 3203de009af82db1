// Stand-in for the archive server (Saperion): a global pool (table sap_global_pool): a server pool chosen
// for the documents that meet its condition.
using System;

namespace Saperion
{
    public class GlobalPool
    {
        private string _name;

        internal GlobalPool(string name)
        {
            _name = name;
        }

        internal static GlobalPool Add(string name, string serverPool, string condition)
        {
            Application.RequireAdministrator();
            if (Archive.Scalar("select 1 from sap_server_pool where name = @p0", serverPool) == null
                || Archive.Execute("insert into sap_global_pool (name, pool, condition) values (@p0, @p1, @p2) on conflict do nothing", name, serverPool, condition) == 0)
                return null;
            return new GlobalPool(name);
        }

        public string Name
        {
            get { return _name; }
            set
            {
                Archive.Execute("update sap_global_pool set name = @p1 where name = @p0", _name, value);
                _name = value;
            }
        }

        public string Condition
        {
            get { return Archive.Text(Archive.Scalar("select condition from sap_global_pool where name = @p0", _name)); }
            set { Archive.Execute("update sap_global_pool set condition = @p1 where name = @p0", _name, value); }
        }

        public bool Default
        {
            get { return (bool)(Archive.Scalar("select is_default from sap_global_pool where name = @p0", _name) ?? false); }
            set
            {
                if (value)
                    Archive.Execute("update sap_global_pool set is_default = false");
                Archive.Execute("update sap_global_pool set is_default = @p1 where name = @p0", _name, value);
            }
        }

        public ServerPool Pool
        {
            get
            {
                object pool = Archive.Scalar("select pool from sap_global_pool where name = @p0", _name);
                return pool == null ? null : new ServerPool((string)pool);
            }
            set { Archive.Execute("update sap_global_pool set pool = @p1 where name = @p0", _name, value?.Name); }
        }

        public string Server => new Core().DefaultServer;

        public bool Refresh() { return Archive.Scalar("select 1 from sap_global_pool where name = @p0", _name) != null; }

        public bool Delete() { return Archive.Execute("delete from sap_global_pool where name = @p0", _name) == 1; }
    }
}
