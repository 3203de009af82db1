// Stand-in for Microsoft Excel (interop): the XlCorruptLoad enumeration (only the members used).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCorruptLoad
    {
        xlNormalLoad = 0,
        xlRepairFile = 1,
        xlExtractData = 2,
    }
}
