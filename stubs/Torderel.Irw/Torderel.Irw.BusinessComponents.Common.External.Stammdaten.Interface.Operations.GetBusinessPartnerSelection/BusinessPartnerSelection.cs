// Stand-in for Torderel.Irw (accounting master data): a query over business partners, narrowed step by step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection
{
    public class BusinessPartnerSelection<T> where T : GeschaeftspartnerKompakt
    {
        private IEnumerable<T> _partners;

        public BusinessPartnerSelection(IEnumerable<T> partners)
        {
            _partners = partners ?? Enumerable.Empty<T>();
        }

        public BusinessPartnerSelection<T> FromCompany(Guid companyId)
        {
            _partners = _partners.Where(p => p.CompanyId == companyId);
            return this;
        }

        public BusinessPartnerSelection<T> EnforceMpReady()
        {
            _partners = _partners.Where(p => p.MpReady);
            return this;
        }

        public IEnumerable<T> Execute()
        {
            return _partners.ToList();
        }
    }
}
