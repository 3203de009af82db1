/*
 * The work item of the multi-index dialog: shows the dialog for the documents of a request and
 * tells whether the documents were re-indexed.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog
{
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IDmsMultiIndexDialogWorkItem : IMicropartWorkItem
    {
        bool ShowMultiIndexMask(MultiIndexRequestData requestData);
    }
}
