// Stand-in for the document-tray host: the cached file of a tray document is the file itself.
using PeldeRel.Dokumentekorb.Public;

namespace PeldeRel.Dokumentekorb.Host
{
    internal sealed class TrayCachedFile : ITrayCachedFile
    {
        public TrayCachedFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }
}
