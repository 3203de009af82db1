// Stand-in for the document-tray host: the document viewer as the plug-in drives it (tab header,
// panels, status bar, highlighted areas).
using System.Collections.Generic;
using PeldeRel.Dokumentekorb.Public.Viewer;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTrayViewerManager
    {
        void SetTabHeader(string header);

        void HideStatusBar();

        void HidePanels();

        void HighlightAreas(IList<ViewerGeometry> areas);

        void ResetHighlighting();
    }
}
