/*
 * Bit flags for an object's change state. Each value is a distinct power of two, so states
 * combine; for example, Modified|Valid is 0x03.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    [Flags]
    public enum AlterStates
    {
        None            = 0x00,
        Modified        = 0x01,
        Valid           = 0x02,
        Deleted         = 0x04,
        Saved           = 0x08,
        New             = 0x10,
        Partial         = 0x20,
        Uninitialized   = 0x40,
        NormalState     = None,
        Created         = 0x80,
        Synchronized    = 0x100,
        Updated         = 0x200,
        Unchanged       = 0x400
    }
}
