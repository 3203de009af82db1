// Stand-in for the document-tray host: listens for the OCR notes the plug-in publishes after a
// live-OCR result, as the host's note pane does.
using Torderel.Framework.EventModel;

namespace PeldeRel.Dokumentekorb.Host
{
    public sealed class OcrNoteListener
    {
        public string LastNote { get; private set; }

        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.NewOcrNoteAvailable")]
        public void OnNewOcrNoteAvailable(object sender, DataEventArgs<string> e)
        {
            LastNote = e.Data;
        }
    }
}
