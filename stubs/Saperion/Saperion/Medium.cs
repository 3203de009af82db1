// Stand-in for the archive server (Saperion): a storage medium (table sap_medium) whose objects are the
// files in its folder under the server's media directory.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Saperion
{
    public class Medium
    {
        internal Medium(string name)
        {
            Name = name;
        }

        internal static string Folder(string name)
        {
            return Path.Combine(Core.MediaFolder, name);
        }

        public string Name { get; }

        public string Uid => Name;

        public string Type => "HD";

        public bool Buffered => false;

        public int ClusterSize => 4096;

        public int ObjectCount => Files.Length;

        public int SizeMB => Convert.ToInt32(Archive.Scalar("select size_mb from sap_medium where name = @p0", Name) ?? 0);

        public int UsedMB => (int)Math.Ceiling(Files.Sum(f => new FileInfo(f).Length) / (1024.0 * 1024.0));

        public int FreeMB => Math.Max(0, SizeMB - UsedMB);

        public bool Removable => (bool)(Archive.Scalar("select removable from sap_medium where name = @p0", Name) ?? false);

        public bool ReadOnly
        {
            get { return (bool)(Archive.Scalar("select read_only from sap_medium where name = @p0", Name) ?? false); }
            set { Archive.Execute("update sap_medium set read_only = @p1 where name = @p0", Name, value); }
        }

        public string CreationDate => Created.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);

        public string CreationTime => Created.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        public bool Delete() { return Delete(false); }

        /// <summary>Removes a writable medium, with its objects when <paramref name="bFullErase"/>.</summary>
        public bool Delete(bool bFullErase)
        {
            if (ReadOnly || (!bFullErase && ObjectCount > 0))
                return false;
            Archive.Execute("update sap_drive set medium = null where medium = @p0", Name);
            Archive.Execute("delete from sap_medium where name = @p0", Name);
            if (Directory.Exists(Folder(Name)))
                Directory.Delete(Folder(Name), true);
            return true;
        }

        public bool Scan() { return Directory.Exists(Folder(Name)); }

        public bool Reorganize(int reorgType) { return !ReadOnly; }

        private DateTime Created => (DateTime)Archive.Scalar("select created from sap_medium where name = @p0", Name);

        private string[] Files => Directory.Exists(Folder(Name)) ? Directory.GetFiles(Folder(Name), "*", SearchOption.AllDirectories) : new string[0];
    }
}
