/*
 * The multi-index setup of a partner: the partner and its field handlers.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System.Collections.Generic;

    public interface IDmsMultiIndexPartnerSetupData
    {
        IPartner Partner { get; }

        IReadOnlyCollection<IFieldHandler> FieldHandlerList { get; }
    }
}
