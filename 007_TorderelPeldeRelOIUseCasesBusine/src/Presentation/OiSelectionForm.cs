/*
 * The plain dialog the selection dialogs share: a caption, a list and OK / Cancel.
 */
namespace Torderel.PeldeRel.OI.UseCases.Presentation
{
    using System.Windows.Forms;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;

    internal class OiSelectionForm : Form
    {
        /// <summary>
        /// The caller keeps the list and reads its selection after ShowDialog, so the form only
        /// hosts it.
        /// </summary>
        internal OiSelectionForm(string caption, ListBox list)
        {
            Text = OiUiGlobals.Title;
            Width = 420;
            Height = 320;
            StartPosition = FormStartPosition.CenterScreen;
            var label = new Label { Text = caption, Dock = DockStyle.Top, Height = 28 };
            list.Dock = DockStyle.Fill;
            // With RightToLeft flow, the first control added sits at the right edge. That puts
            // Cancel on the right and OK to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(label);
            Controls.Add(buttons);
            // Enter confirms and Escape cancels. Both buttons close the modal form through their
            // DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
            // A double-click in the list confirms like OK, because setting DialogResult on a modal
            // form closes it.
            list.DoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
        }
    }
}
