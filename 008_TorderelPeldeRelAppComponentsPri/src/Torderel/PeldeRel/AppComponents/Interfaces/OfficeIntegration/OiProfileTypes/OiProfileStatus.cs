/*
 * The result of validating a profile.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileStatus
    {
        public OiProfileUseageState UsageState { get; set; }

        public string UsageDescription { get; set; }
    }
}
