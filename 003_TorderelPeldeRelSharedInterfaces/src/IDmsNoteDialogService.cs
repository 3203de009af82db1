namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// The interface provides the possibility to display the DMS Note Dialog modeless
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsNoteDialogService
    {
        /// <summary>
        /// gets the displayed Note text
        /// </summary>
        string NoteText { get; }

        /// <summary>
        /// gets the dialog results after dialog is closed
        /// </summary>
        NoteDialogResult DialogResult { get; }

        /// <summary>
        /// Initializes the note dialog
        /// </summary>
        /// <param name="bemerkung">Remark all its lines/text</param>
        /// <param name="dateTimeStamp">DateTime stamp format: use DateTime.Today.ToString(...)</param>
        /// <param name="mode"> mode</param>
        /// <returns>true in case the Note could be displayed</returns>
        /// <version>1.0</version>
        bool Init(string bemerkung, string dateTimeStamp, NoteDialogMode mode);

        /// <summary>
        /// Sets the title of the note dialog
        /// </summary>
        /// <param name="title">title the title</param>
        /// <version>1.0</version>
        void SetTitle(string title);

        /// <summary>
        /// Sets the subject of the note dialog
        /// </summary>
        /// <param name="subject">the subject name</param>
        /// <version>1.0</version>
        void SetBetreff(string subject);

        /// <summary>
        /// Sets the DokNr of the note dialog
        /// </summary>
        /// <param name="documentNumber">documentNumber the document number to be set</param>
        /// <version>1.0</version>
        void SetDokNr(string documentNumber);

        /// <summary>
        /// Sets the "Note" Text of the note dialog
        /// </summary>
        /// <param name="noteText">the text to be set</param>
        /// <version>1.0</version>
        void SetNotizText(string noteText);

        /// <summary>
        /// Displays(Shows) the Note
        /// </summary>
        /// <param name="showModal">true in case the dialog is to be displayed modal.</param>
        /// <returns>The <see cref="NoteDialogResult"/> which indicates, if the user pressed ok or cancel.
        /// In case the dialog is displayed non-modal and the user pressed ok this method immediately returns <see cref="NoteDialogResult.Ok"/></returns>
        /// <version>1.0</version>
        NoteDialogResult ShowNotiz(bool showModal);

        /// <summary>
        /// Closes the Note dialog (should be called after "show" when dialog should be closed)
        /// This method doesn't do any action regarding what's written in the text
        /// </summary>        
        /// <version>1.0</version>
        void CloseNotiz();
    }
}
