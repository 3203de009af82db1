/*
 * A profile for filing a document as a new DMS document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    /// <summary>
    /// Adds the archive switches to OiProfileBase; since the base marks Ddc and Mask mandatory for
    /// OiProfileArchive, an archive profile needs both, besides the Name every profile needs.
    /// </summary>
    public class OiProfileArchive : OiProfileBase
    {
        public OiProfileArchive(OiApplication application) : base(application)
        {
        }

        public bool HideMask { get; set; }

        public bool AskForFilename { get; set; }

        public bool HideRevisionMask { get; set; }

        public bool HideRevisionComment { get; set; }

        public bool AddModeOnly { get; set; }

        public bool ArchiveAndClose { get; set; }

        public string DefaultComment { get; set; }
    }
}
