// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): how the tray wants the index
// mask to behave: show the archive number, carry index data over to the next document.
namespace PeldeRel.Dokumentekorb.Public
{
    public class IndexMaskBehaviorData
    {
        public bool ShowDokuNr { get; set; }

        public bool TransferIndexData { get; set; }
    }
}
