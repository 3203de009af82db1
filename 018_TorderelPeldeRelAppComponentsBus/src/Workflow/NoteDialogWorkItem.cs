/*
 * The work item of the note dialog. Its state handler keeps the note as given and as edited; the
 * view shows title, subject, document number and time stamp and lets the user edit the note
 * unless the mode is read-only. OK keeps the edited note, Cancel the note as given.
 */
namespace Torderel.PeldeRel.AppComponents.Workflow.NoteDialog
{
    using System.Windows.Forms;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.Presentation.NoteDialog;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;
    using Torderel.PeldeRel.Shared.Interfaces;

    public class NoteDialogWorkItem : WorkItem, IDmsNoteDialogWorkItem
    {
        /// <summary>
        /// Kept in the work item rather than in the state handler, so Init's Reset leaves the title
        /// untouched.
        /// </summary>
        private string _title;

        /// <summary>
        /// Looked up on every access. The handler is registered by OnRunStarted, so the methods
        /// below rely on the work item having started.
        /// </summary>
        private IDmsNoteDialogStateHandler State => Services.Get<IDmsNoteDialogStateHandler>(true);

        public WorkItem AsWorkItem()
        {
            return this;
        }

        protected override void OnRunStarted()
        {
            Services.AddNew<DmsNoteDialogStateHandler, IDmsNoteDialogStateHandler>();
        }

        /// <summary>
        /// Original and resulting note start out equal. The dialog changes only the resulting one,
        /// and only on OK.
        /// </summary>
        public void Init(string bemerkung, string dateTimeStamp, NoteDialogMode mode)
        {
            State.Reset();
            State.OriginalNoteText = bemerkung;
            State.ResultingNoteText = bemerkung;
            State.ModifyStamp = dateTimeStamp;
            State.Mode = mode;
        }

        public void SetTitle(string title)
        {
            _title = title;
        }

        public void SetSubject(string subject)
        {
            State.Subject = subject;
        }

        public void SetNumber(string documentNumber)
        {
            State.Number = documentNumber;
        }

        /// <summary>
        /// Sets both texts, like Init, so a Cancel afterwards still leaves GetNoteText returning
        /// this text.
        /// </summary>
        public void SetNoteText(string noteText)
        {
            State.OriginalNoteText = noteText;
            State.ResultingNoteText = noteText;
        }

        public string GetNoteText()
        {
            return State.ResultingNoteText;
        }

        public NoteDialogResult ShowNoteDialog(bool showModal)
        {
            using (var view = new NoteDialogView(_title, State))
            {
                // Either way the call returns only after the window is gone. Any result other than
                // OK, such as closing from the title bar, counts as Cancel.
                var result = showModal ? view.ShowDialog() : ShowModeless(view);
                if (result != DialogResult.OK)
                {
                    return NoteDialogResult.Cancel;
                }

                // Read before the using block disposes the view.
                State.ResultingNoteText = view.NoteText;
                return NoteDialogResult.Ok;
            }
        }

        private static DialogResult ShowModeless(Form view)
        {
            view.Show();
            // Pumps messages with DoEvents until the window hides, pausing 20 ms per pass so the
            // wait does not keep a processor busy. Other windows stay usable in the meantime.
            while (view.Visible)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            return view.DialogResult;
        }
    }
}
