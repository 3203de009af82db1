// Stand-in for Torderel.Framework (presentation model): how a smart part is shown as a window.
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.PresentationModel
{
    public class WindowSmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }

        public bool Modal { get; set; }
    }
}
