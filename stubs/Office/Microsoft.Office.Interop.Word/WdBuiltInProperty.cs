// Stand-in for Microsoft Word (interop): the WdBuiltInProperty enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdBuiltInProperty
    {
        wdPropertyTitle = 1,
        wdPropertySubject = 2,
        wdPropertyAuthor = 3,
        wdPropertyKeywords = 4,
        wdPropertyComments = 5,
        wdPropertyRevision = 8,
        wdPropertyTimeCreated = 11,
        wdPropertyTimeLastSaved = 12,
        wdPropertyCategory = 18,
        wdPropertyCompany = 21,
    }
}
