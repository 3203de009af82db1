namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Provides the interface to display a modeless report that is
    /// known from macros ("Pruefungsbericht").
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsReportDialogService
    {
        /// <summary>
        /// Initializes the report
        /// </summary>
        /// <param name="strMakroName">Title of the message dialog box</param>
        /// <param name="intCols">Number of columns to display</param>
        /// <returns>True in case the dialog could be initialized</returns>
        /// <version>1.0</version>
        bool Init(string strMakroName, short intCols);

        /// <summary>
        /// Adds an item the the report in the specified column
        /// </summary>
        /// <param name="intColNr">Column number (0-based)</param>
        /// <param name="strItemText">The text to add into the column</param>
        /// <returns>True when report item could be added</returns>
        /// <version>1.0</version>
        bool AddReportItem(short intColNr, string strItemText);

        /// <summary>
        /// Shows/hides this dialog.
        /// </summary>
        /// <param name="blnShow">When true, the dialog opens and waits for user confirmation; When false and dialog has already been opened, the dialog closes automatically (even when a dialog item was newly added afterwards, which is not very useful). </param>
        /// <returns>True when dialog could be shown/hidden</returns>
        /// <version>1.0</version>
        bool ShowReport(bool blnShow);

        /// <summary>
        /// Closes the report dialog.
        /// </summary>
        /// <returns>True when dialog could be closed</returns>
        /// <version>1.0</version>
        bool CloseReport();

        /// <summary>
        /// Sets the column header text
        /// </summary>
        /// <param name="intColNr">Column number (0-based)</param>
        /// <param name="strColHeaderText">The column header text to set</param>
        /// <returns>True when columns header text could be set</returns>
        /// <version>1.0</version>
        bool SetColHeaderText(short intColNr, string strColHeaderText);

        /// <summary>
        /// Sets the report remark text that is displayed at the bottom of the report.
        /// </summary>
        /// <param name="strRemark">The text to set</param>
        /// <version>1.0</version>
        bool SetRemarkText(string strRemark);

        /// <summary>
        /// Sets the title of the report
        /// </summary>
        /// <param name="strTitle">The title to set</param>
        /// <returns>True in case title could be set</returns>
        /// <version>1.0</version>
        bool SetTitle(string strTitle);

        /// <summary>
        /// Defines the value which is shown to the user for possible "resolve-errors" option (ignoring all further errors and close the form)
        /// This can only be used by macros, otherwise an exception will be thrown.
        /// </summary>
        /// <param name="resolveHint">The hint to set</param>
        /// <version>1.0</version>
        void SetResolveHint(string resolveHint);
    }
}
