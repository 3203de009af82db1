// Stand-in for Torderel.Framework (service bus): the kind of one result of an operation.
namespace Torderel.Framework.ServiceBus.Contracts
{
    public enum ResultType
    {
        None,
        Order
    }
}
