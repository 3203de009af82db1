// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): a plug-in's live-OCR targets
// (fields the viewer can OCR a marked area into) and the receiver of the result.
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTrayViewerExtension
    {
        IDictionary<string, string> GetLiveOcrTargets();

        void ProcessLiveOcrResult(string targetId, string content);
    }
}
