/*
 * Lets the user choose which attachments of a mail are filed; all are checked at first.
 */
namespace Torderel.PeldeRel.OI.UseCases.Presentation
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
    using Torderel.PeldeRel.Shared.Interfaces;

    [DmsService(typeof(IOiAttachmentSelectionDialog))]
    public sealed class OiAttachmentSelectionDialog : IOiAttachmentSelectionDialog
    {
        /// <summary>
        /// Returns the checked attachments in list order, an empty list if all are unchecked, or
        /// null on cancel. Item i of the checked list must stay attachments[i], because the final
        /// lookup maps checked indices back to the input list.
        /// </summary>
        public IReadOnlyList<IOfficeAttachmentAdapter> SelectAttachments(IOfficeDocumentAdapter documentAdapter, IReadOnlyList<IOfficeAttachmentAdapter> attachments)
        {
            var list = new CheckedListBox { CheckOnClick = true };
            foreach (IOfficeAttachmentAdapter attachment in attachments)
            {
                list.Items.Add(attachment.DisplayName, true);
            }
            // documentAdapter may be null, and the caption then shows an empty name between the
            // quotes.
            using (var form = new OiSelectionForm($"Anhänge von '{documentAdapter?.Name}', die abgelegt werden:", list))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return list.CheckedIndices.Cast<int>().Select(index => attachments[index]).ToList();
            }
        }
    }
}
