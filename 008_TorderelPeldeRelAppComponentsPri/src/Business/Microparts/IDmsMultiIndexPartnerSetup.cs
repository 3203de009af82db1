/*
 * A partner's multi-index setup as read from its configuration.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsMultiIndexPartnerSetup
    {
        IDmsMultiIndexPartnerSetupData Configuration { get; }
    }
}
