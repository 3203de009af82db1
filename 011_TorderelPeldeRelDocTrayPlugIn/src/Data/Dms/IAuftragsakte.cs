/*
 * Marks the DMS master-data entry for an order file, as the generated data class implements it;
 * its id, number, description and client number come from IDmsBaseField.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IAuftragsakte : Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField
    {
    }
}
