/*
 * State of the running add-in that the use cases share: whether a document is being closed on
 * purpose in the lawyer context.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    public static class OiUseCaseEnvironmentInfo
    {
        public static bool ExplicitCloseInLawyerContext { get; set; }
    }
}
