// Stand-in for Microsoft Word (interop): the WdStoryType enumeration (only the members used).
namespace Microsoft.Office.Interop.Word
{
    public enum WdStoryType
    {
        wdMainTextStory = 1,
        wdEvenPagesHeaderStory = 6,
        wdPrimaryHeaderStory = 7,
        wdEvenPagesFooterStory = 8,
        wdPrimaryFooterStory = 9,
        wdFirstPageHeaderStory = 10,
        wdFirstPageFooterStory = 11,
    }
}
