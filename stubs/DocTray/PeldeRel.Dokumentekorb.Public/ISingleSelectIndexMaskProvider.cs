// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): an index mask for one
// selected document at a time, which files the selected documents and clears its fields.
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ISingleSelectIndexMaskProvider : IIndexMaskProvider
    {
        IList<ITrayDocument> Archive(IList<ITrayDocument> selectedDocuments);

        void ClearFields();
    }
}
