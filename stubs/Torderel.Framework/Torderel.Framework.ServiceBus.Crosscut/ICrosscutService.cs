// Stand-in for Torderel.Framework (service bus, crosscut): runs an operation on the service bus.
using Torderel.Framework.ServiceBus.Contracts;

namespace Torderel.Framework.ServiceBus.Crosscut
{
    public interface ICrosscutService
    {
        OperationResult Execute(Operation operation);
    }
}
