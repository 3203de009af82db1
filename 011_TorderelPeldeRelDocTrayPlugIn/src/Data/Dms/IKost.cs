/*
 * Marks the DMS master-data entry for a cost unit or cost centre (Kost1, Kost2), as the generated data class implements it;
 * its id, number, description and client number come from IDmsBaseField.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IKost : Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
    }
}
