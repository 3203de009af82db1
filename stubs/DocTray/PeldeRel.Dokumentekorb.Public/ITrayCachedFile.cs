// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): the local file that holds a
// tray document's content.
namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayCachedFile
    {
        string FilePath { get; }
    }
}
