/*
 * A document (a mail) that has attachments.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System.Collections.Generic;

    public interface IOfficeDocumentAttachmentProvider
    {
        IReadOnlyList<IOfficeAttachmentAdapter> ProvideAttachments();

        void AddNewAttachment(string fullName, string displayName);
    }
}
