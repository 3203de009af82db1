/*
 * The window of the note dialog: subject, document number and time stamp above the note, which is
 * read-only in the read-only mode, and OK and Cancel.
 */
namespace Torderel.PeldeRel.AppComponents.Presentation.NoteDialog
{
    using System.Drawing;
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
    using Torderel.PeldeRel.Shared.Interfaces;

    public class NoteDialogView : Form
    {
        /// <summary>
        /// AcceptsReturn lets Enter start a new line in the note instead of pressing the OK button
        /// that is set as AcceptButton below.
        /// </summary>
        private readonly TextBox _note = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, AcceptsReturn = true };

        public NoteDialogView(string title, IDmsNoteDialogStateHandler state)
        {
            Text = string.IsNullOrEmpty(title) ? "Notiz" : title;
            ClientSize = new Size(480, 320);
            StartPosition = FormStartPosition.CenterScreen;
            // Filled from ResultingNoteText, so a dialog opened again shows the last note that was
            // accepted with OK.
            _note.Text = state.ResultingNoteText;
            _note.ReadOnly = state.Mode == NoteDialogMode.ReadOnly;
            var header = new Label
            {
                Dock = DockStyle.Top,
                Height = 48,
                Text = string.Format("Betreff: {0}\nDokument-Nr.: {1}\nStand: {2}", state.Subject, state.Number, state.ModifyStamp)
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 88 };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 88 };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // The fill-docked note is added first because WinForms docks controls from the end of
            // the collection. The buttons and the header take the bottom and top strips, and the
            // note gets the space that is left. For the same reason, cancel is added after ok and
            // so sits at the far right.
            Controls.Add(_note);
            Controls.Add(header);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The view never writes the edited text back into the state. The caller reads it here
        /// after the window closes and decides whether to keep it.
        /// </summary>
        public string NoteText
        {
            get { return _note.Text; }
        }
    }
}
