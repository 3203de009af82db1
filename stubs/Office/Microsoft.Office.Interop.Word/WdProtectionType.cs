// Stand-in for Microsoft Word (interop): the WdProtectionType enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3,
    }
}
