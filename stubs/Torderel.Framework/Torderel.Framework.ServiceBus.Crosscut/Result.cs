// Stand-in for Torderel.Framework (service bus): one result of an operation.

namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class Result
    {
        public ResultType ResultType { get; set; }
    }
}
