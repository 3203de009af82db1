// Stand-in for the ZUGFeRD service: the outcome of the legal check of an e-invoice.
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class LegalCheckResult : Result
    {
        public bool CheckPassed { get; set; }
    }
}
