/*
 * Reads one business partner of a company from the DMS data, by the company's number and the
 * partner's account number.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IBusinessPartnerManager))]
    public class BusinessPartnerManager : IBusinessPartnerManager
    {
        [ServiceDependency]
        public IDmsDataAccess DmsDataAccess { get; set; }

        public IBusinessPartner GetBusinessPartner(string companyNumber, string businessPartnerNumber)
        {
            return DmsDataAccess.ReadSpecifiedBusinessPartner(companyNumber, businessPartnerNumber);
        }
    }
}
