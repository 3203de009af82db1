/*
 * Client kinds; None comes first, so default(ClientType) is None.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public enum ClientType
    {
        None,
        NaturalPerson,
        IndividualFirmFreelancer,
        Company
    }
}
