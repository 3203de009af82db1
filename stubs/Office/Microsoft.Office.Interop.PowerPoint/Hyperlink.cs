// Stand-in for Microsoft PowerPoint (interop): one hyperlink of a presentation.
namespace Microsoft.Office.Interop.PowerPoint
{
    public class Hyperlink
    {
        public string Address { get; set; }
        public string TextToDisplay { get; set; }
        public string ScreenTip { get; set; }
    }
}
