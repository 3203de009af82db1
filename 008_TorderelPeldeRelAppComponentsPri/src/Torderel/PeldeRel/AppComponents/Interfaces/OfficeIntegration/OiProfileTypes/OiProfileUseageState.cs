/*
 * Whether a profile can be used, or an item it names is missing.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public enum OiProfileUseageState
    {
        Usable,
        IemNotFound
    }
}
