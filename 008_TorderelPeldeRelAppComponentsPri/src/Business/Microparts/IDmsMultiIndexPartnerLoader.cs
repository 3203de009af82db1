/*
 * Finds the components (partners) that add fields to the multi-index dialog, and their setups.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IDmsMultiIndexPartnerLoader
    {
        IReadOnlyCollection<IPlugInCategoryInfo> GetPartnerComponents();

        IDmsMultiIndexPartnerSetup GetPartnerSetup(string plugInRef);
    }
}
