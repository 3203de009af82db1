/*
 * The work item of one data browse dialog: shows the rows of its kind and hands the chosen one
 * back in the context info.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog
{
    using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;

    public interface IDataBrowseWorkitem
    {
        void ShowDataBrowseDialog(ref BrowseDialogContextInfo browseDialogContextInfo);
    }
}
