// Stand-in for Torderel.Framework (service bus, crosscut data): the kind of data a data-info request asks for.
namespace Torderel.Framework.ServiceBus.Crosscut
{
    public enum DataInfoType
    {
        None,
        DmsDokumentenkorbAuftragsdaten
    }
}
