/*
 * The company mask extender of the human resources section; its view binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IHumanResourcesExtender : IIndexMaskPresentationExtender
    {
        BindingList<IDmsBaseField> Personnel { get; }
    }
}
