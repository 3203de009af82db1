/*
 * The trace category of the company mask's extenders.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    internal static class Globals
    {
        public static readonly string TraceCategory = Namespace.TraceCategory;
    }
}
