/*
 * The company mask extender of the accounting section; its view binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IAccountingExtender : IIndexMaskPresentationExtender
    {
        double? InvoiceAmount { get; set; }

        string SelectedImpersonalAccount { get; set; }

        string SelectedCostCenter { get; set; }

        string SelectedCostUnit { get; set; }
    }
}
