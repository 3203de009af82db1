// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): a document in the tray: its
// identity, content file, the index data and analyser result the plug-in keeps on it, and the
// container (multi-part document) it belongs to.
using System;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayDocument
    {
        Guid? Guid { get; set; }

        string Id { get; }

        string Name { get; }

        string Description { get; }

        int PageCount { get; }

        bool IsContentDirty { get; }

        string IndexData { get; set; }

        string AnalyzerData { get; }

        string Application { get; }

        ZugferdStatus ZugferdStatus { get; }

        string ZugferdResult { get; }

        ITrayContainer Container { get; }

        ITrayCachedFile GetCachedFile();

        bool IsSameDocumentOrContainer(ITrayDocument other);

        bool HasNewAnalyserData(ITrayDocument previous);
    }
}
