/*
 * Storage drive on the server, with its path, address, type, size, state, removability, jukebox
 * and held medium. Format, FormatMediumCopy, Reorganize, Refresh and Delete return bool. Format
 * overloads add a size in megabytes and then a safe-format flag.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface IDrive
	{
        string Path { get; set; }
        string Name { get; }
        bool HasMedium { get; }
        int State { get; }
        string Address { get; set; }
        bool Formattable { get; }
        bool IsRemovable { get; }
        string Jukebox { get; }
        IMedium Medium { get; }
        int SizeMb { get; }
        string Type { get; }
        bool Delete();
        bool Format(string name);
        bool Format(string name, int sizeMb);
        bool Format(string name, int sizeMb, bool bSafeFormat);
        bool FormatMediumCopy(bool bMirror, bool bImmediate);
        bool Refresh();
        bool Reorganize(int reorgType);
        bool Reorganize(int reorgType, int freeSpace);
    }
}
