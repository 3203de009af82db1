/*
 * A profile for querying the DMS through a query mask.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileQuery : OiProfileBase
    {
        public OiProfileQuery(OiApplication application) : base(application)
        {
        }
    }
}
