// Stand-in for Torderel.Framework (service bus, contracts): runs an operation on the service bus.
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.Framework.ServiceBus.Contracts
{
    public interface ICrosscutService
    {
        OperationResult Execute(Operation operation);
    }
}
