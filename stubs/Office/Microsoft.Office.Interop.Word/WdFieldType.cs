// Stand-in for Microsoft Word (interop): the WdFieldType enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType
    {
        wdFieldEmpty = -1,
        wdFieldMergeField = 59,
        wdFieldDocVariable = 64,
        wdFieldDocProperty = 85,
    }
}
