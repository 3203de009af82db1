/*
 * Service bus operation whose settable ZUGFeRDDataInfo carries the input description for e-invoice
 * data.
 */
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.Services;
using Torderel.ZUGFeRD.Interface.ServiceBus;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.ServiceBusOperations
{
    public class ZUGFeRDOperation : Operation
    {
        public ZUGFeRDOperation() { }

        public InputInfo ZUGFeRDDataInfo { get; set; }
    }
}
