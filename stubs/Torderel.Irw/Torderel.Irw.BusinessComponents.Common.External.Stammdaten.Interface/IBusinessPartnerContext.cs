// Stand-in for Torderel.Irw (accounting master data): names one business partner of one company.
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface
{
    public interface IBusinessPartnerContext
    {
        Guid CompanyId { get; }

        Guid BusinessPartnerId { get; }
    }
}
