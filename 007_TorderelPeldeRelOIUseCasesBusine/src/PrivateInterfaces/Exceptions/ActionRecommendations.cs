/*
 * What a user is advised to do after a use case failed.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions
{
    public enum ActionRecommendations
    {
        None,
        Abort,
        PleaseRetry,
        RetryScenario
    }
}
