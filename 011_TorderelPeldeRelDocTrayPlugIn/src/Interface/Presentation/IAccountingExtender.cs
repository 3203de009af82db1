/*
 * The company mask extender of the accounting section; its view binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IAccountingExtender : IIndexMaskPresentationExtender
    {
    }
}
