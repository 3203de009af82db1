// Stand-in for the document-tray host (viewer): the top-left point of a highlighted area.
namespace PeldeRel.Dokumentekorb.Public.Viewer
{
    public class ViewerLocation
    {
        public ViewerLocation(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }

        public int Y { get; private set; }
    }
}
