// Stand-in for Microsoft Outlook (interop): the OlInspectorClose enumeration (only the members used).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2,
    }
}
