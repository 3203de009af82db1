/*
 * The state of one note dialog: the note as given and as edited, its time stamp, subject, document
 * number and edit mode.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IDmsNoteDialogStateHandler
    {
        string OriginalNoteText { get; set; }

        string ModifyStamp { get; set; }

        NoteDialogMode Mode { get; set; }

        string Subject { get; set; }

        string Number { get; set; }

        string ResultingNoteText { get; set; }

        void Reset();
    }
}
