/*
 * The work item of the multi-index dialog. It gives the dialog its own state, field list, field
 * handlers and processing; the view lets the user set values field by field (each handler adds the
 * fields that change with it) and starts the re-indexing of the request's documents, whose
 * outcome it lists.
 */
namespace Torderel.PeldeRel.AppComponents.Workflow.MultiIndexDialog
{
    using Torderel.Framework.Collections;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart;
    using Torderel.PeldeRel.AppComponents.Presentation.MultiIndexDialog;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
    using Torderel.PeldeRel.Shared.Interfaces;

    public class MultiIndexDialogWorkItem : WorkItem, IDmsMultiIndexDialogWorkItem
    {
        public WorkItem AsWorkItem()
        {
            return this;
        }

        protected override void OnRunStarted()
        {
            Services.AddNew<DmsMultiIndexStateHandler, IDmsMultiIndexStateHandler>();
            Services.AddNew<DmsMultiIndexFieldProvider, IDmsMultiIndexFieldProvider>();
            Services.AddNew<DmsMultiIndexFieldHandlerManager, IDmsMultiIndexFieldHandlerManager>();
            Services.AddNew<DmsMultiIndexBackendService, IDmsMultiIndexBackendService>();
            Services.AddNew<DmsMultiIndexProcessingService, IDmsMultiIndexProcessingService>();
        }

        public bool ShowMultiIndexMask(MultiIndexRequestData requestData)
        {
            var state = Services.Get<IDmsMultiIndexStateHandler>(true);
            state.RequestData = requestData;
            state.FieldsCollection = Services.Get<IDmsMultiIndexFieldProvider>(true).GetMultiIndexFields();
            using (var view = new MultiIndexDialogView(state, Services.Get<IDmsMultiIndexFieldHandlerManager>(true), Services.Get<IDmsMultiIndexProcessingService>(true), Services.Get<ITypeCatalog>(true)))
            {
                view.ShowDialog();
                return view.Indexed;
            }
        }
    }
}
