// Stand-in for Torderel.Framework (presentation model): the base controller of a view.
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    /// <summary>
    /// Base of the controllers of views; the work item that builds a controller hands itself in.
    /// </summary>
    public class Controller
    {
        [Dependency]
        public UIWorkItem WorkItem { get; set; }

        protected State State
        {
            get { return WorkItem == null ? null : WorkItem.State; }
        }
    }
}
