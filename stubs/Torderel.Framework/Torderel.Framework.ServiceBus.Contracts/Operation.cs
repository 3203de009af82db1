// Stand-in for Torderel.Framework (service bus): an operation sent over the service bus.
namespace Torderel.Framework.ServiceBus.Contracts
{
    public class Operation
    {
    }
}
