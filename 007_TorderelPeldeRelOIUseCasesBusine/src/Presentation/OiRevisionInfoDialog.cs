/*
 * Asks the user for the comment of a new revision, showing its number.
 */
namespace Torderel.PeldeRel.OI.UseCases.Presentation
{
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
    using Torderel.PeldeRel.Shared.Interfaces;

    [DmsService(typeof(IOiRevisionInfoDialog))]
    public sealed class OiRevisionInfoDialog : IOiRevisionInfoDialog
    {
        /// <summary>
        /// Holds the result of the last confirmed dialog until GetRevisionInfo reads it. Dispose
        /// sets it back to null.
        /// </summary>
        private OiRevisionInfo _revisionInfo;

        /// <summary>
        /// Cancel returns OiMessageResult.Cancel and leaves _revisionInfo unchanged, so
        /// GetRevisionInfo then gives the earlier result or null.
        /// </summary>
        public OiMessageResult ShowRevisionInfoDialog(OiRevisionInfo revisionInfo)
        {
            var comment = new TextBox { Text = revisionInfo.Comment, Dock = DockStyle.Top };
            // The hidden list only fills OiSelectionForm's list parameter. The comment box is the
            // real input, and the height is cut to 140 for it.
            var list = new ListBox { Visible = false };
            using (var form = new OiSelectionForm($"Revision {revisionInfo.Number} - Kommentar:", list))
            {
                form.Height = 140;
                form.Controls.Add(comment);
                comment.BringToFront();
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return OiMessageResult.Cancel;
                }
            }
            // The result is a new object with the entered comment, and the revisionInfo passed in
            // is not changed.
            _revisionInfo = new OiRevisionInfo { Number = revisionInfo.Number, Comment = comment.Text };
            return OiMessageResult.Ok;
        }

        public OiRevisionInfo GetRevisionInfo()
        {
            return _revisionInfo;
        }

        public void Dispose()
        {
            _revisionInfo = null;
        }
    }
}
