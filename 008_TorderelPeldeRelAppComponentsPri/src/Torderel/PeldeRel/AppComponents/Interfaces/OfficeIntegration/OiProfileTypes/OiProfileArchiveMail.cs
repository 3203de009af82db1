/*
 * A profile for filing a mail, with its attachments rules.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    /// <summary>
    /// Extends the archive profile, so every archive switch applies to mails too; the base
    /// attributes name OiProfileArchiveMail explicitly for Ddc and Mask.
    /// </summary>
    public class OiProfileArchiveMail : OiProfileArchive
    {
        public OiProfileArchiveMail(OiApplication application) : base(application)
        {
        }

        public bool ArchiveAndDelete { get; set; }

        public bool BulkMode { get; set; }

        public bool ArchiveOriginal { get; set; }

        public bool ArchiveAttachments { get; set; }

        public bool AttachmentSelection { get; set; }

        public AttachmentsRuleType AttachmentsRule { get; set; }

        /// <summary>
        /// Holds the names that the WhiteList or BlackList rule applies to.
        /// </summary>
        public string AttachmentsList { get; set; }
    }
}
