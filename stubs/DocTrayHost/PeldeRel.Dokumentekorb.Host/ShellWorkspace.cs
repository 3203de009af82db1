// Stand-in for the document-tray host: the tray's window as the shell workspace of the root work
// item; its active smart part is the window with all it shows, where the plug-in finds the field
// that a data-quality message concerns.
using System;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;

namespace PeldeRel.Dokumentekorb.Host
{
    internal sealed class ShellWorkspace : IShellWorkspace
    {
        private readonly Shell shell;

        public ShellWorkspace(Shell shell)
        {
            this.shell = shell;
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartClosed;

        public IShell MainWindow
        {
            get { return shell; }
        }

        public object ActiveSmartPart
        {
            get { return shell.PlatformObject; }
        }

        public void Show(object smartPart)
        {
            var control = (Control)smartPart;
            control.Dock = DockStyle.Fill;
            ((Form)shell.PlatformObject).Controls.Add(control);
        }

        public void Close(object smartPart)
        {
            ((Form)shell.PlatformObject).Controls.Remove((Control)smartPart);
            var handler = SmartPartClosed;
            if (handler != null)
                handler(this, new WorkspaceEventArgs(smartPart));
        }
    }
}
