/*
 * Reads the accounting details of a business partner named by company and partner: its account
 * number is the number the data service holds for the partner's Guid.
 */
using System;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Admin;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection;
using Torderel.PeldeRel.AppComponents.Interfaces.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.AppComponents.Services
{
    /// <summary>
    /// SddDataAccess is set by property injection through [ServiceDependency] and must be in place
    /// before GetBusinessPartner is called.
    /// </summary>
    [Service(typeof(IBusinessPartnerService))]
    public class BusinessPartnerService : IBusinessPartnerService
    {
        [ServiceDependency]
        public ISddDataAccess SddDataAccess { get; set; }

        /// <summary>
        /// The context carries only the company and partner Guids; GetBusinessPartner later reads
        /// the partner Guid back from it.
        /// </summary>
        public IBusinessPartnerContext CreateBusinessPartnerContext(Guid companyId, int accountNumber, Guid businessPartnerId, string accountVariant)
        {
            return new GeschaeftspartnerKompakt { CompanyId = companyId, BusinessPartnerId = businessPartnerId };
        }

        public Geschaeftspartner GetBusinessPartner(IBusinessPartnerContext businessPartnerContext)
        {
            // Only the partner Guid is passed, with BusinessPartnerTypes.Unknown as the type.
            var number = SddDataAccess.ReadSddBusinesspartnerNumberById(businessPartnerContext.BusinessPartnerId, BusinessPartnerTypes.Unknown);
            // A null number means no partner, so null is returned. Otherwise the stored string is
            // parsed as the long account number, e.g. "10000" becomes 10000; long.Parse throws
            // FormatException for non-digits and OverflowException beyond the range of long.
            return number == null ? null : new Geschaeftspartner { Id = businessPartnerContext.BusinessPartnerId, KontonummerFachlich = long.Parse(number) };
        }
    }
}
