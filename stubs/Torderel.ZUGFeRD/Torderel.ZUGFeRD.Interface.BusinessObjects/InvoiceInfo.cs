// Stand-in for the ZUGFeRD service: the overall outcome of reading an e-invoice, with its text.
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class InvoiceInfo : Result
    {
        public string InfoText { get; set; }
    }
}
