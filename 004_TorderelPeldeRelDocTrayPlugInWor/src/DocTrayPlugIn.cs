/*
 * Entry point of the plug-in. Connect checks the DMS connection and then publishes the work item
 * to EnvironmentSupport, and Disconnect does nothing.
 */
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{

    public class DocTrayPlugIn : IPlugIn
    {
        private WorkItem WorkItem { get; set; }

        [InjectionConstructor]
        public DocTrayPlugIn([Dependency] WorkItem workItem)
        { 
            WorkItem = workItem;
        }

        public void Connect()
        {
            // The check's result is not used, so the work item is published even when the check
            // fails.
            WorkItem.Services.Get<CheckSaperionConnection>(true).CheckSaperionAccessSuccess(true);
            EnvironmentSupport.WorkItem = WorkItem;
        }

        public void Disconnect()
        {
        }
    }
}
