// Stand-in for the document-tray host's shell: the shell work item that the host hands its
// plug-ins, whose main window is the tray's window (owner of help windows and dialogs).
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Dokumentekorb.Host
{
    internal sealed class Shell : IShellWorkItem, IShell, IWindow
    {
        private readonly Form window;

        public Shell(Form window)
        {
            this.window = window;
        }

        IShell IShellWorkItem.Shell
        {
            get { return this; }
        }

        public string Title
        {
            get { return window.Text; }
        }

        public object PlatformObject
        {
            get { return window; }
        }

        public IWindow MainWindow
        {
            get { return this; }
        }

        public bool IsAdapter
        {
            get { return true; }
        }
    }
}
