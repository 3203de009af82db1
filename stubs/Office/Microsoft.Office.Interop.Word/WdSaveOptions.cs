// Stand-in for Microsoft Word (interop): the WdSaveOptions enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1,
        wdPromptToSaveChanges = -2,
    }
}
