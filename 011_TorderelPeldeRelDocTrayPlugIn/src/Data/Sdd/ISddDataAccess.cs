/*
 * Reads tax clients, their companies, responsible employees and business-partner numbers,
 * returning the shapes of IBrowseClient, ICompanyInfo and ITaxClient.
 */
using System;
using System.Collections.Generic;

using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface ISddDataAccess
    {
        IList<IBrowseClient> ReadAllClients(ClientState state);

        IBrowseClient ReadSingleClient(ulong clientNumber);

        /// <summary>
        /// clientId is a string here, while IBrowseClient.ID is a Guid.
        /// </summary>
        IList<ICompanyInfo> ReadCompanyForClient(string clientId);

        /// <summary>
        /// Find and ReadSddTaxClientById both map a Guid to an ITaxClient.
        /// </summary>
        ITaxClient Find(Guid value);

        ITaxClient Browse();

        string GetEmployeeForResponsibility(Guid clientValue, string responsibility);

        ITaxClient ReadSddTaxClientById(Guid value);

        string ReadSddBusinesspartnerNumberById(Guid value, BusinessPartnerTypes businessPartnerType);
    }
}
