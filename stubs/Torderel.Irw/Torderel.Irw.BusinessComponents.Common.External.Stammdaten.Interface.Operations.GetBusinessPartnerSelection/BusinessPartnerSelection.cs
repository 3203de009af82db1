// Stand-in for Torderel.Irw (accounting master data): a query over business partners, narrowed step by
// step; Execute hands over the partners that remain, or, where the selection was made with a choice,
// the ones the person chooses among them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection
{
    public class BusinessPartnerSelection<T> where T : GeschaeftspartnerKompakt
    {
        private IEnumerable<T> _partners;
        private readonly Func<IList<T>, IEnumerable<T>> _choose;

        public BusinessPartnerSelection(IEnumerable<T> partners)
            : this(partners, null)
        {
        }

        public BusinessPartnerSelection(IEnumerable<T> partners, Func<IList<T>, IEnumerable<T>> choose)
        {
            _partners = partners ?? Enumerable.Empty<T>();
            _choose = choose;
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
            var partners = _partners.ToList();
            return _choose == null ? partners : _choose(partners).ToList();
        }
    }
}
