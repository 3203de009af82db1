/*
 * Shows the office integration's messages as plain message boxes.
 */
namespace Torderel.PeldeRel.OI.UseCases.Presentation
{
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
    using Torderel.PeldeRel.Shared.Interfaces;

    [DmsService(typeof(IOiUiMessageService))]
    public sealed class OiUiMessageService : IOiUiMessageService
    {
        /// <summary>
        /// Each message uses OiUiGlobals.Title as its caption and has only an OK button. The call
        /// blocks until the box is closed.
        /// </summary>
        public void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, OiUiGlobals.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowWarningMessage(string message)
        {
            MessageBox.Show(message, OiUiGlobals.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowInformationMessage(string message)
        {
            MessageBox.Show(message, OiUiGlobals.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only Yes gives OiMessageResult.Yes, and every other result of the box gives No.
        /// </summary>
        public OiMessageResult ShowYesNoQuestionMessage(string message)
        {
            return MessageBox.Show(message, OiUiGlobals.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                ? OiMessageResult.Yes
                : OiMessageResult.No;
        }
    }
}
