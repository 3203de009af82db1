// Stand-in for Torderel.Irw (accounting master data): a supplier in its compact form.
namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection
{
    public class LieferantKompakt : GeschaeftspartnerKompakt
    {
    }
}
