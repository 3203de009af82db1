/*
 * None and Cancel both equal 0, so a default result reads as Cancel and only Ok (1) is distinct.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Enumeration of possible Note dialog results
    /// </summary>
    /// <version>1.0</version>
    public enum NoteDialogResult
    {
        None   = 0,
        Ok     = 1,
        Cancel = 0
    }
}
