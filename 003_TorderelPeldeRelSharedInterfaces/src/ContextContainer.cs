/*
 * Holds the application and workflow context together with a responsible employee and a process
 * id, all settable and serializable as XML.
 */
using System.Xml.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public sealed class ContextContainer : IContextContainer
    {
        public ApplicationContext Application { get; set; }
        public WorkflowContext Workflow { get; set; }
        public string ResponsibleEmployee { get; set; }
        public int ProcessId { get; set; }
    }
}
