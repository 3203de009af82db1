// Stand-in for the document-tray host: the tray shell's command bars. The shell host
// ("PeldeRel.Dokumentekorb.CommandbarHost.Shell") gives a control the context menu of a key.
using System.Collections.Generic;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Dokumentekorb.Host
{
    internal sealed class CommandBars : ICommandBarManager, ICommandBarHost
    {
        private readonly Dictionary<string, ContextMenuStrip> menus = new Dictionary<string, ContextMenuStrip>();

        public ICommandBarHost GetHost(string hostKey, WorkItem workItem)
        {
            return hostKey == "PeldeRel.Dokumentekorb.CommandbarHost.Shell" ? this : null;
        }

        public void AttachContextMenu(Control control, string contextMenuKey)
        {
            ContextMenuStrip menu;
            if (!menus.TryGetValue(contextMenuKey, out menu))
                menus[contextMenuKey] = menu = new ContextMenuStrip { Name = contextMenuKey };
            control.ContextMenuStrip = menu;
        }
    }
}
