// Stand-in for Torderel.Irw (accounting master data): hands out business partner selections.
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface
{
    public interface IBusinessPartnerManager
    {
        BusinessPartnerSelection<T> GetBusinessPartnerSelection<T>() where T : GeschaeftspartnerKompakt;
    }
}
