/*
 * Declares the extra DMS reads used for BA: tax-related accounting data looked up by tax number,
 * tax id and client number, and business-partner lookups that each return a single string.
 */
#region

using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

#endregion

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    ///<summary>
    ///BA-Dms extension for BA access to the DMS database.
    ///</summary>
    public interface IDmsBaDataAccess
    {
        ///<summary>
        /// Reads the specific tax information from the accounting.
        ///</summary>
        IOcrAccountingInfo ReadAccountForTaxInformation(string taxNumber, string taxId, string clientNr);

        string ReadBusinessPartnerFromDmsMasterData(string companyNumber, string vatId);

        /// <summary>
        /// Unlike the master-data lookup above, this one also takes a tax id besides the company
        /// number and VAT id.
        /// </summary>
        string ReadBusinessPartnerFromOcrArchiveData(string companyNumber, string vatId, string taxId);
    }
}
