/*
 * Lets the user choose a folder in the system's folder dialog, starting at the given folder; null
 * when the user cancels.
 */
namespace Torderel.PeldeRel.AppComponents.Presentation.ReportDialog
{
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;

    public class FolderBrowserService : IDmsFolderBrowserService
    {
        public string GetDestinationPath(string description, string startPath)
        {
            using (var dialog = new FolderBrowserDialog { Description = description, SelectedPath = startPath ?? string.Empty })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
