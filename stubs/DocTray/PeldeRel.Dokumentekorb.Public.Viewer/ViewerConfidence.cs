// Stand-in for the document-tray host (viewer): how sure the recognition is of a highlighted value.
namespace PeldeRel.Dokumentekorb.Public.Viewer
{
    public enum ViewerConfidence
    {
        Unknown,
        None,
        Low,
        Medium,
        High,
        Ok,
        Match
    }
}
