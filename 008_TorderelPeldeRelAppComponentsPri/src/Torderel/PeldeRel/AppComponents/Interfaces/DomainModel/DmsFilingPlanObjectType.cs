/*
 * The levels of the filing plan: area, folder, register.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public enum DmsFilingPlanObjectType
    {
        Unknown,
        Area,
        Folder,
        Register
    }
}
