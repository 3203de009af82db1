// Stand-in for the ProDiag diagnostics shell: its window: the main workspace where a plug-in work
// item shows its smart part, the message list, the advanced-mode switch and the buttons Save (fires the save topic to the
// plug-ins) and Close.
using System;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.ProDiag.PlugInInterfaces;

namespace Torderel.ProDiag.Shell
{
    public class ShellForm : Form
    {
        private readonly WorkItem rootWorkItem;
        private readonly ListBox messages = new ListBox { Dock = DockStyle.Fill };

        public ShellForm(WorkItem rootWorkItem, ProDiagShellManager shellManager)
        {
            this.rootWorkItem = rootWorkItem;
            Text = "ProDiag";
            Size = new Size(1100, 700);
            Workspace = new DeckWorkspace { Dock = DockStyle.Fill, WorkItem = rootWorkItem };
            rootWorkItem.Workspaces.Add(Workspace, ProDiagShellNames.MainWorkspace);

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 110 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 200, FlowDirection = FlowDirection.TopDown };
            SaveButton = new Button { Text = "Speichern", Width = 180 };
            SaveButton.Click += (s, e) => Save();
            var closeButton = new Button { Text = "Schließen", Width = 180 };
            closeButton.Click += (s, e) => Close();
            var advancedMode = new CheckBox { Text = "Expertenmodus", Width = 180 };
            advancedMode.CheckedChanged += (s, e) => shellManager.IsAdvancedMode = advancedMode.Checked;
            buttons.Controls.Add(advancedMode);
            buttons.Controls.Add(SaveButton);
            buttons.Controls.Add(closeButton);
            bottom.Controls.Add(messages);
            bottom.Controls.Add(buttons);
            Controls.Add(Workspace);
            Controls.Add(bottom);
            shellManager.Changed += (s, e) => messages.DataSource = shellManager.Messages;
        }

        public DeckWorkspace Workspace { get; private set; }

        public Button SaveButton { get; private set; }

        public void Save()
        {
            rootWorkItem.EventBroker.Fire(ProDiagShellNames.SaveTopic, this, EventArgs.Empty);
        }
    }
}
