/*
 * Lets the user choose which attachments of a mail are filed.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using System.Collections.Generic;
    using AppComponents.Interfaces.OfficeIntegration;

    public interface IOiAttachmentSelectionDialog
    {
        IReadOnlyList<IOfficeAttachmentAdapter> SelectAttachments(IOfficeDocumentAdapter documentAdapter, IReadOnlyList<IOfficeAttachmentAdapter> attachments);
    }
}
