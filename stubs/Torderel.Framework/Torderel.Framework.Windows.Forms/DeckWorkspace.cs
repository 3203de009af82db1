// Stand-in for Torderel.Framework (WinForms workspaces): the deck workspace.
using System;
using System.Windows.Forms;
using Torderel.Framework.Events.PresentationModel.ShellWorkspace;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Forms
{
    /// <summary>
    /// Shows its smart parts stacked like cards: the one shown last fills the workspace and lies on
    /// top. A smart part that is an adapter shows its platform object.
    /// </summary>
    public class DeckWorkspace : Panel, IWorkspace
    {
        public event EventHandler<WorkspaceEventArgs> SmartPartClosed;

        public WorkItem WorkItem { get; set; }

        public IWorkspaceManager WorkspaceManager { get; set; }

        public Control ActiveSmartPart { get; private set; }

        object IWorkspace.ActiveSmartPart { get { return ActiveSmartPart; } }

        public void Show(object smartPart)
        {
            var control = ControlOf(smartPart);
            if (control == null)
                throw new ArgumentException("A deck workspace shows controls only.", nameof(smartPart));
            if (!Controls.Contains(control))
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
            control.Visible = true;
            control.BringToFront();
            ActiveSmartPart = control;
            OnShownAttribute.Raise(this, control);
        }

        public void Close(object smartPart)
        {
            var control = ControlOf(smartPart);
            if (control == null || !Controls.Contains(control))
                return;
            Controls.Remove(control);
            ActiveSmartPart = Controls.Count > 0 ? Controls[0] : null;
            SmartPartClosed?.Invoke(this, new WorkspaceEventArgs(smartPart));
        }

        private static Control ControlOf(object smartPart)
        {
            var part = smartPart as ISmartPart;
            return (part != null && part.IsAdapter ? part.PlatformObject : smartPart) as Control;
        }
    }
}
