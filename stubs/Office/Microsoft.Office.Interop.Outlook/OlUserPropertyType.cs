// Stand-in for Microsoft Outlook (interop): the OlUserPropertyType enumeration (only the members used).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlUserPropertyType
    {
        olText = 1,
        olNumber = 3,
        olDateTime = 5,
        olYesNo = 6,
    }
}
