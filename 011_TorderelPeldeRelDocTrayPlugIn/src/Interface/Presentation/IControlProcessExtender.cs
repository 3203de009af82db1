/*
 * The company mask extender of the invoice control process section; its view binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using System.Collections.Generic;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IControlProcessExtender : IIndexMaskPresentationExtender
    {
        IList<IInvoiceControlStep> InvoiceControlSteps { get; set; }

        string ActiveInvoiceProcessName { get; }

        bool MultipleInvoiceProcessesAvailable { get; }
    }
}
