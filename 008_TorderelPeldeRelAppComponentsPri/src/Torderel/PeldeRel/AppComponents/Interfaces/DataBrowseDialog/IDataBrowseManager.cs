/*
 * Starts the data browse dialog for a kind of data; the chosen data object comes back in the
 * context info.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog
{
    public interface IDataBrowseManager
    {
        void StartBrowsing(ref BrowseDialogContextInfo browseDialogContextInfo);
    }
}
