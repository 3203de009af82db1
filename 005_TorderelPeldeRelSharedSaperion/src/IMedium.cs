/*
 * Storage medium with total, free and used megabytes, cluster size, object count, creation date
 * and time, and read-only and removable flags. Copy, Paste, Delete, Dump, Eject, Hash, Reorganize,
 * Scan and Unmount each return bool. Delete and Scan have full-erase and full-scan variants.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMedium
    {
        bool Buffered { get; }
        int ClusterSize { get; }
        string CreationDate { get; }
        string CreationTime { get;}
        int FreeMb { get; }
        string Name { get; }
        int ObjectCount { get; }
        bool ReadOnly { get; set; }
        bool Removable { get; }
        int SizeMb { get; }
        string Type { get; }
        string Uid { get; }
        int UsedMb { get; }
        bool Copy();
        bool Delete();
        bool Delete(bool bFullErase);
        bool Dump();
        bool Eject();
        bool Hash();
        bool Paste();
        bool Reorganize(int reorgType);
        bool Reorganize(int reorgType, int maxFreeSpace);
        bool Scan();
        bool Scan(bool bFullScan);
        bool Unmount();

    }
}
