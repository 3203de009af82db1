/*
 * Flag set whose only bit beyond None is Fulltext.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    [Flags]
    public enum SuppressedActions
    {
        None     = 0x00,
        Fulltext = 0x01
    }
}
