// Stand-in for Microsoft Excel (interop): the XlSaveAsAccessMode enumeration (only the members used).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3,
    }
}
