// Stand-in for Torderel.Framework (WinForms presentation): how a smart part is shown as a window.
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.Windows.Forms
{
    public class WindowSmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public bool Modal { get; set; }
        public IButtonControl AcceptButton { get; set; }
        public IButtonControl CancelButton { get; set; }
        public bool MaximizeBox { get; set; } = true;
        public bool MinimizeBox { get; set; } = true;
        public bool ShowIcon { get; set; } = true;
        public bool ShowInTaskbar { get; set; } = true;
        public Size MinimumSize { get; set; }
        public Size Size { get; set; }
        public FormStartPosition StartPosition { get; set; }
    }
}
