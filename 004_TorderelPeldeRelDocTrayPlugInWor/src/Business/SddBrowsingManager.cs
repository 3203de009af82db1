/*
 * Builds the master-data browsing request for the business partners of a company: the company
 * number of the mask is looked up in the data service, and its Guid goes into the request as the
 * company whose partners are browsed. An unknown company gives no request.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(ISddBrowsingManager))]
    public class SddBrowsingManager : ISddBrowsingManager
    {
        [ServiceDependency]
        public ISddDataAccess SddDataAccess { get; set; }

        public BrowsingInfo GetBusinessPartnerBrowsingInfo(string companyNumber, BusinessPartnerTypes businessPartnerType)
        {
            ulong number;
            var company = ulong.TryParse(companyNumber, out number) ? SddDataAccess.ReadSingleClient(number) : null;
            if (company == null)
                return null;

            var browsingInfo = new BrowsingInfo { BrowsingType = "BrowsingType://Torderel.Sdd.Ui.Browsing/Geschaeftspartner" };
            browsingInfo.CustomParameters["Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.GeschaeftspartnerBrowsing.Firma"] = company.ID;
            return browsingInfo;
        }
    }
}
