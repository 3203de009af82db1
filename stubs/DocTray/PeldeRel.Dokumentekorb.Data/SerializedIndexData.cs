// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Data): the index values the tray keeps
// on a document, written as XML text into the document's IndexData.
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Data
{
    public class SerializedIndexData
    {
        public SerializedIndexData()
        {
            IndexDataItems = new List<IndexDataItem>();
        }

        public List<IndexDataItem> IndexDataItems { get; set; }
    }
}
