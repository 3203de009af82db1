// Stand-in for Microsoft Word (interop): one shape.
namespace Microsoft.Office.Interop.Word
{
    public class Shape
    {
        public string Name { get; set; }
        public TextFrame TextFrame { get; set; }
    }
}
