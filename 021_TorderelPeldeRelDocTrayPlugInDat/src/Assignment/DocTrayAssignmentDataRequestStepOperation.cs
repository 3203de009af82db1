/*
 * Service-bus operation whose only payload is the data-info request naming the data type and
 * parameters to fetch.
 */
using Torderel.Framework.ServiceBus.Contracts;
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
  public class DocTrayAssignmentDataRequestStepOperation : Operation
  {
    public ZoraDataInfo ZoraDataInfo { get; set; }
  }
}
