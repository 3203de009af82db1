// Stand-in for Torderel.Framework (command bars): the menus and tool bars of a window.
using System.Windows.Forms;

namespace Torderel.Framework.PresentationModel.CommandBars
{
    public interface ICommandBarHost
    {
        void AttachContextMenu(Control control, string contextMenuKey);
    }
}
