/*
 * Lets the user choose one of several profiles from a list.
 */
namespace Torderel.PeldeRel.OI.UseCases.Presentation
{
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
    using Torderel.PeldeRel.Shared.Interfaces;

    [DmsService(typeof(IOiProfileSelectionDialog))]
    public sealed class OiProfileSelectionDialog : IOiProfileSelectionDialog
    {
        /// <summary>
        /// The first profile is preselected, so OK alone picks it, and a double-click also
        /// confirms. The list shows each profile by its ToString. With no profiles nothing is
        /// selected and the result is null.
        /// </summary>
        public OiProfileBase SelectOiProfile(OiProfileBase[] oiProfiles)
        {
            var list = new ListBox();
            list.Items.AddRange(oiProfiles);
            if (list.Items.Count > 0)
            {
                list.SelectedIndex = 0;
            }
            using (var form = new OiSelectionForm("Bitte wählen Sie ein Profil:", list))
            {
                // Cancel gives null, and so does OK with nothing selected, because the "as" cast
                // turns a null SelectedItem into null.
                return form.ShowDialog() == DialogResult.OK ? list.SelectedItem as OiProfileBase : null;
            }
        }
    }
}
