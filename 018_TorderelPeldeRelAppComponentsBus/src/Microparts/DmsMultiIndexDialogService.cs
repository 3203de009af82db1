/*
 * Shows the multi-index dialog for the documents that a request names: a work item of its own runs
 * the dialog and is ended afterwards. True when the documents were re-indexed.
 */
namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
    using Torderel.PeldeRel.Shared.Interfaces;

    [Service(typeof(IDmsMultiIndexDialogService))]
    [DmsService(typeof(IDmsMultiIndexDialogService))]
    public sealed class DmsMultiIndexDialogService : DmsBaseMicropartService, IDmsMultiIndexDialogService
    {
        public bool ShowMultiIndexMask(MultiIndexRequestData requestData)
        {
            var dialogWorkItem = WorkItemManager.GetWorkItem<IDmsMultiIndexDialogWorkItem>(WorkItem);
            dialogWorkItem.AsWorkItem().Run();
            try
            {
                return dialogWorkItem.ShowMultiIndexMask(requestData);
            }
            finally
            {
                dialogWorkItem.AsWorkItem().Terminate();
            }
        }
    }
}
