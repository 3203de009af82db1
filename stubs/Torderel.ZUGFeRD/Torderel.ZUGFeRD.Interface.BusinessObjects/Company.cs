// Stand-in for the ZUGFeRD service: the company (client) an e-invoice was matched to.
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class Company : Result
    {
        public ulong Number { get; set; }
    }
}
