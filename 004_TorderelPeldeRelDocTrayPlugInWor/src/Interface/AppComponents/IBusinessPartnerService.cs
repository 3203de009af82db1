/*
 * Reads the accounting details of a business partner named by company and partner.
 */
using System;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Admin;

namespace Torderel.PeldeRel.AppComponents.Interfaces.Services
{
    public interface IBusinessPartnerService
    {
        IBusinessPartnerContext CreateBusinessPartnerContext(Guid companyId, int accountNumber, Guid businessPartnerId, string accountVariant);

        Geschaeftspartner GetBusinessPartner(IBusinessPartnerContext businessPartnerContext);
    }
}
