/*
 * The company mask extender of the contracts section; its view binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using System.Collections.Generic;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IContractsExtender : IIndexMaskPresentationExtender
    {
        IList<IVertragStatus> ContractStates { get; }
    }
}
