// Stand-in for the ZUGFeRD service: a company named in an e-invoice.
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class Company : Result
    {
    }
}
