/*
 * A profile for adding a document to an existing DMS document: it finds the document through a
 * query profile and files through an archive profile.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    using MetaData;

    public class OiProfileAdd : OiProfileBase
    {
        public OiProfileAdd(OiApplication application) : base(application)
        {
        }

        [MandatoryField]
        public OiProfileQuery QueryProfile { get; set; }

        [MandatoryField]
        public OiProfileArchive ArchiveProfile { get; set; }

        [MandatoryField]
        public OiProfileArchiveMail ArchiveMailProfile { get; set; }

        public bool AskForFilename { get; set; }

        public bool HideMask { get; set; }

        public bool HideRevisionComment { get; set; }
    }
}
