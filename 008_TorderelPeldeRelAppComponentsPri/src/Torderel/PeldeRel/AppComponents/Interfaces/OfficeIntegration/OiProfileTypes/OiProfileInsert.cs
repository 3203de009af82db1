/*
 * A profile for inserting a DMS document (or a link to it) into the active document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileInsert : OiProfileBase
    {
        public OiProfileInsert(OiApplication application) : base(application)
        {
        }

        public bool AttachAsOriginalFile { get; set; }
    }
}
