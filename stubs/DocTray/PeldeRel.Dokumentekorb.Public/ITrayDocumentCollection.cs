// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): the documents of a container, in order.
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayDocumentCollection : IList<ITrayDocument>
    {
    }
}
