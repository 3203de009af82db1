// Stand-in for Torderel.Framework (service bus): the kind of one result of an operation.
namespace Torderel.Framework.ServiceBus.Crosscut
{
    public enum ResultType
    {
        None,
        Order,
        Ok,
        // The company mask checks an invoice result for Valid where the base presentation checks Ok.
        Valid = Ok
    }
}
