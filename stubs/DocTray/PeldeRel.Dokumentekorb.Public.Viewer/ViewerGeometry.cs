// Stand-in for the document-tray host (viewer): one area the viewer highlights on a page, with the
// value found there.
namespace PeldeRel.Dokumentekorb.Public.Viewer
{
    public class ViewerGeometry
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public ViewerConfidence Confidence { get; set; }

        public int Page { get; set; }

        public ViewerLocation Location { get; set; }

        public ViewerSize Size { get; set; }
    }
}
