/*
 * The plug-in's installed components: the booking assistant counts as installed when the
 * configuration database holds its component "Buchungsassistent", successfully installed.
 */
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IDocTrayPlugInComponentManager))]
    public class DocTrayPlugInComponentManager : IDocTrayPlugInComponentManager
    {
        private readonly WorkItem _workItem;

        public DocTrayPlugInComponentManager([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        public bool IsBuchungsassistentInstalled
        {
            get
            {
                IComponent component = _workItem.Services.Get<IEnvironmentManager>(true).GetComponent("Buchungsassistent");
                return component != null && component.IsSuccessfullyInstalled();
            }
        }
    }
}
