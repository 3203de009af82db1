// Stand-in for the archive server (Saperion): a drive of the archive server (table sap_drive) that holds
// at most one medium; formatting it creates the medium.
using System;
using System.IO;

namespace Saperion
{
    public class Drive
    {
        internal Drive(string name)
        {
            this.name = name;
        }

        internal static Drive Add(string scsiId, string parm)
        {
            Application.RequireAdministrator();
            if (Archive.Execute("insert into sap_drive (name, path) values (@p0, @p1) on conflict do nothing", scsiId, parm) == 0)
                return null;
            return new Drive(scsiId);
        }

        public string name { get; }

        public string path
        {
            get { return Archive.Text(Archive.Scalar("select path from sap_drive where name = @p0", name)); }
            set { Archive.Execute("update sap_drive set path = @p1 where name = @p0", name, value); }
        }

        public string Address
        {
            get { return Archive.Text(Archive.Scalar("select address from sap_drive where name = @p0", name)); }
            set { Archive.Execute("update sap_drive set address = @p1 where name = @p0", name, value); }
        }

        public Medium Medium
        {
            get
            {
                object medium = Archive.Scalar("select m.name from sap_drive d join sap_medium m on m.name = d.medium where d.name = @p0", name);
                return medium == null ? null : new Medium((string)medium);
            }
        }

        public bool HasMedium => Medium != null;

        /// <summary>0 ready, 1 no medium.</summary>
        public int State => HasMedium ? 0 : 1;

        public bool Formattable => !HasMedium;

        public bool IsRemovable => false;

        public string Jukebox => string.Empty;

        public int SizeMb => HasMedium ? Medium.SizeMB : 0;

        public string Type => "HD";

        public bool Delete()
        {
            return Archive.Execute("delete from sap_drive where name = @p0", name) == 1;
        }

        public bool Format(string name) { return Format(name, 650, false); }

        public bool Format(string name, int sizeMb) { return Format(name, sizeMb, false); }

        /// <summary>Creates the medium on this empty drive.</summary>
        public bool Format(string name, int sizeMb, bool bSafeFormat)
        {
            if (HasMedium || Archive.Execute("insert into sap_medium (name, size_mb) values (@p0, @p1) on conflict do nothing", name, sizeMb) == 0)
                return false;
            Archive.Execute("update sap_drive set medium = @p1 where name = @p0", this.name, name);
            Directory.CreateDirectory(Saperion.Medium.Folder(name));
            return true;
        }

        public bool Refresh() { return true; }

        public bool Reorganize(int reorgType) { return HasMedium; }

        public bool Reorganize(int reorgType, int freeSpace) { return HasMedium && Medium.FreeMB >= freeSpace; }
    }
}
