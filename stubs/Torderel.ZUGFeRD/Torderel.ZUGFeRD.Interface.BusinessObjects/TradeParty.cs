// Stand-in for the ZUGFeRD service: a party of an e-invoice (the seller) with its tax registrations.
using System.Collections.Generic;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class TradeParty
    {
        public string Name { get; set; }

        public List<TaxRegistration> TaxRegistrations { get; } = new List<TaxRegistration>();
    }
}
