/*
 * A failure of an office-integration use case, with the message shown to the user, its DMS
 * message number and what the user is advised to do.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions
{
    using System;

    [Serializable]
    public class OiUseCaseException : Exception
    {
        public OiUseCaseException(string message) : base(message)
        {
        }

        public OiUseCaseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public OiUseCaseException(string message, Exception innerException, ActionRecommendations recommendedActions)
            : base(message, innerException)
        {
            RecommendedActions = recommendedActions;
        }

        public string DmsErrorNumber { get; set; }

        public ActionRecommendations RecommendedActions { get; set; }
    }
}
