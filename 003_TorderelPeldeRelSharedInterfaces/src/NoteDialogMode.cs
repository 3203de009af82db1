/*
 * Dialog mode passed to the note dialogs' Init, with None as the default zero.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Enumeration of DMS Note dialog modes
    /// </summary>
    /// <version>1.0</version>
    public enum NoteDialogMode
    {
        None,
        ReadWrite,
        ReadOnly,
        Plain,
        none = None,
        Edit = ReadWrite
    }
}
