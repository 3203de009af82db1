// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): documents filed together as
// one, with index data of their own.
namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayContainer
    {
        string Id { get; }

        string Name { get; }

        string IndexData { get; set; }

        string AnalyzerData { get; }

        ITrayDocumentCollection Documents { get; }
    }
}
