/*
 * Shows the office integration's messages to the user.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using AppComponents.Interfaces.OfficeIntegration;

    public interface IOiUiMessageService
    {
        void ShowErrorMessage(string message);

        void ShowWarningMessage(string message);

        void ShowInformationMessage(string message);

        /// <summary>
        /// The only method that returns the user's answer; the other three show their text and
        /// return nothing.
        /// </summary>
        OiMessageResult ShowYesNoQuestionMessage(string message);
    }
}
