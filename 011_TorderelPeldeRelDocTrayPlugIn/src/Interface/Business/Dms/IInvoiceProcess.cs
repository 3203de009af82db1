/*
 * Configures one invoice approval process: states before and after checking, a step count and step
 * definitions, an AmountAdditionalCheck amount, string-keyed conditions, and a settable Name and
 * IsDefault.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms
{
    public interface IInvoiceProcess
    {
        string Name { get; set; }

        string StateBeforeCheck { get; }

        string StateAfterCheck { get; }

        int InvoiceStepCount { get; }

        float AmountAdditionalCheck { get; }

        IList<IInvoiceStepDefinition> StepDefinitions { get; }

        IDictionary<string, string> Conditions { get; }

        bool IsDefault { get; set; }
    }
}
