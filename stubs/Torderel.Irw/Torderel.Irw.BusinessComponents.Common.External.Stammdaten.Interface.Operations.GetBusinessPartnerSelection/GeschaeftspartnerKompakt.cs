// Stand-in for Torderel.Irw (accounting master data): a business partner in its compact form.
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection
{
    public class GeschaeftspartnerKompakt : IBusinessPartnerContext
    {
        public Guid CompanyId { get; set; }

        public Guid BusinessPartnerId { get; set; }

        public bool MpReady { get; set; }
    }
}
