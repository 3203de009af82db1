/*
 * Builds the master-data browsing request for the business partners of a company.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd
{
    public interface ISddBrowsingManager
    {
        BrowsingInfo GetBusinessPartnerBrowsingInfo(string companyNumber, BusinessPartnerTypes businessPartnerType);
    }
}
