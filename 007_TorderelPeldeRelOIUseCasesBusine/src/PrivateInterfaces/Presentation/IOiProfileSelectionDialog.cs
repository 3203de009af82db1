/*
 * Lets the user choose one of several profiles.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

    public interface IOiProfileSelectionDialog
    {
        OiProfileBase SelectOiProfile(OiProfileBase[] oiProfiles);
    }
}
