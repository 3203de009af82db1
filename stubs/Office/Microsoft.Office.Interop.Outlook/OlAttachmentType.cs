// Stand-in for Microsoft Outlook (interop): the OlAttachmentType enumeration (only the members used).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6,
    }
}
