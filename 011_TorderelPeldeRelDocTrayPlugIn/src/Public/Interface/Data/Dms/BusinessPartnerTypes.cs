/*
 * Unknown comes first and so is the zero default of the enum.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    /// <summary>
    /// Type of the business partner. 
    /// </summary>
    public enum BusinessPartnerTypes
    {
        Unknown,

        Customer,

        Supplier,
        Kunde = Customer,
        Lieferant = Supplier
    }
}
