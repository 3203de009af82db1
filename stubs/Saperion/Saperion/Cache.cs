// Stand-in for the archive server (Saperion): a cache of the archive server (table sap_cache) whose
// objects are the files in its directory.
using System;
using System.IO;
using System.Linq;

namespace Saperion
{
    public class Cache
    {
        internal Cache(string name)
        {
            Name = name;
        }

        internal static Cache Add(string name, string dir)
        {
            Application.RequireAdministrator();
            if (Archive.Execute("insert into sap_cache (name, dir) values (@p0, @p1) on conflict do nothing", name, dir) == 0)
                return null;
            Directory.CreateDirectory(dir);
            return new Cache(name);
        }

        public string Name { get; }

        public int ObjectCount => Files.Length;

        /// <summary>Space used in kilobytes.</summary>
        public int SpaceUsed => (int)Math.Ceiling(Files.Sum(f => new FileInfo(f).Length) / 1024.0);

        public bool Default
        {
            get { return (bool)(Archive.Scalar("select is_default from sap_cache where name = @p0", Name) ?? false); }
            set
            {
                if (value)
                    Archive.Execute("update sap_cache set is_default = false");
                Archive.Execute("update sap_cache set is_default = @p1 where name = @p0", Name, value);
            }
        }

        public string MediaList
        {
            get { return Archive.Text(Archive.Scalar("select media_list from sap_cache where name = @p0", Name)); }
            set { Archive.Execute("update sap_cache set media_list = @p1 where name = @p0", Name, value); }
        }

        public bool Commit() { return Archive.Scalar("select 1 from sap_cache where name = @p0", Name) != null; }

        public bool Refresh() { return Commit(); }

        public bool Delete() { return Archive.Execute("delete from sap_cache where name = @p0", Name) == 1; }

        private string Dir => Archive.Text(Archive.Scalar("select dir from sap_cache where name = @p0", Name));

        private string[] Files => Directory.Exists(Dir) ? Directory.GetFiles(Dir, "*", SearchOption.AllDirectories) : new string[0];
    }
}
