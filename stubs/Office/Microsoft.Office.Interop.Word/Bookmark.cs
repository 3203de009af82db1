// Stand-in for Microsoft Word (interop): one bookmark.
namespace Microsoft.Office.Interop.Word
{
    public class Bookmark
    {
        public string Name { get; set; }
        public Range Range { get; set; }
    }
}
