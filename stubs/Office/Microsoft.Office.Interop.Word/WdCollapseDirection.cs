// Stand-in for Microsoft Word (interop): the WdCollapseDirection enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdCollapseDirection
    {
        wdCollapseEnd = 0,
        wdCollapseStart = 1,
    }
}
