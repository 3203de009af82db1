/*
 * Settable accounting values, all held as text: account, name, impersonal account, cost center and
 * cost unit.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    public interface IOcrAccountingInfo
    {
        string Account { get; set; }

        string Name { get; set; }

        string ImpersonalAccount { get; set; }

        string CostCenter { get; set; }

        string CostUnit { get; set; }
    }
}
