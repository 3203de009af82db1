/*
 * The work item of the note dialog: takes the note and its details, shows the dialog and hands
 * back the edited note.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog
{
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IDmsNoteDialogWorkItem : IMicropartWorkItem
    {
        void Init(string bemerkung, string dateTimeStamp, NoteDialogMode mode);

        void SetTitle(string title);

        void SetSubject(string subject);

        void SetNumber(string documentNumber);

        void SetNoteText(string noteText);

        string GetNoteText();

        NoteDialogResult ShowNoteDialog(bool showModal);
    }
}
