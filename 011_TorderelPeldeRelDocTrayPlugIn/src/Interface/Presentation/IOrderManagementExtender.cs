/*
 * The company mask extender of the order management section; its view binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IOrderManagementExtender : IIndexMaskPresentationExtender
    {
        BindingList<IDmsBaseField> Projects { get; set; }

        BindingList<IDmsBaseField> Operations { get; set; }
    }
}
