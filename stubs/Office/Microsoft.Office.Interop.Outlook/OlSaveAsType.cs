// Stand-in for Microsoft Outlook (interop): the OlSaveAsType enumeration (only the members used).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType
    {
        olTXT = 0,
        olMSG = 3,
        olMSGUnicode = 9,
    }
}
