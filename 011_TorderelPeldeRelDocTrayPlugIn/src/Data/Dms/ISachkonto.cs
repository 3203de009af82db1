/*
 * Marks the DMS master-data entry for a ledger account, as the generated data class implements it;
 * its id, number, description and client number come from IDmsBaseField.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface ISachkonto : Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
    }
}
