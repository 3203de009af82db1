// Stand-in for Microsoft Word (interop): the text frame of a shape.
namespace Microsoft.Office.Interop.Word
{
    public class TextFrame
    {
        public int HasText { get; set; }
        public Range TextRange { get; set; }
    }
}
