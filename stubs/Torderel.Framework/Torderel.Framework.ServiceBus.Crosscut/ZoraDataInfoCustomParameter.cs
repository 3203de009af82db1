// Stand-in for Torderel.Framework (service bus, crosscut data): one named parameter of a data-info request.
namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class ZoraDataInfoCustomParameter
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
