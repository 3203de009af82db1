/*
 * Mutable holder for the account, name, impersonal account, cost center and cost unit that
 * ReadAccountForTaxInformation reads from the first matching SteuerZuKonto record.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class OcrAccountingInfo : IOcrAccountingInfo
    {
        public string Account { get; set; }
        public string Name { get; set; }
        public string ImpersonalAccount { get; set; }
        public string CostCenter { get; set; }
        public string CostUnit { get; set; }
    }
}
