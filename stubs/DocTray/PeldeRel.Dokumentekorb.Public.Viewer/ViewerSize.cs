// Stand-in for the document-tray host (viewer): the size of a highlighted area.
namespace PeldeRel.Dokumentekorb.Public.Viewer
{
    public class ViewerSize
    {
        public ViewerSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
