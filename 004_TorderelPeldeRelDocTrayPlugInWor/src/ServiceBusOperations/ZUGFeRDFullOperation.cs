/*
 * Subtype of ZUGFeRDOperation with no added members; only its type distinguishes it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.ServiceBusOperations
{
    public class ZUGFeRDFullOperation : ZUGFeRDOperation
    {
        public ZUGFeRDFullOperation() { }
    }
}
