// Stand-in for Torderel.Framework (service bus): the results an operation returned.
using System.Collections.Generic;

namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class OperationResult
    {
        public OperationResult()
        {
            Results = new List<Result>();
        }

        public IList<Result> Results { get; set; }
    }
}
