// Stand-in for Torderel.Framework (service bus): an operation sent over the service bus.
namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class Operation
    {
    }
}
