/*
 * Reads one business partner of a company from the DMS database.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms
{
    public interface IBusinessPartnerManager
    {
        IBusinessPartner GetBusinessPartner(string companyNumber, string businessPartnerNumber);
    }
}
