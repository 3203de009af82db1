// Stand-in for the ZUGFeRD service: the input description of an e-invoice request.
namespace Torderel.ZUGFeRD.Interface.ServiceBus
{
    public class InputInfo
    {
    }
}
