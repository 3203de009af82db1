/*
 * Gives the tracing settings page read access to the default trace flag, trace level and
 * exception-trace flag held by the work item. It also forwards dirty marking and a reset of all
 * tracings to that work item.
 */
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces;
namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    public class ExtendedTracingController : Framework.PresentationModel.Controller
    {
        /// <summary>
        /// Null when the work item does not implement IExtendedTracingWorkItem, and every member
        /// below then throws NullReferenceException.
        /// </summary>
        internal IExtendedTracingWorkItem ExtendedTracingWorkItem
        {
            get
            {
                return this.WorkItem as IExtendedTracingWorkItem;
            }
        }

        /// <summary>
        /// Not cached: each read goes to the work item.
        /// </summary>
        internal bool DefaultTraceEnabled
        {
            get
            {
                return this.ExtendedTracingWorkItem.DefaultTraceEnabled;
            }
        }

        internal string DefaultTraceLevel
        {
            get
            {
                return this.ExtendedTracingWorkItem.DefaultTraceLevel;
            }
        }

        internal bool DefaultExceptionTraceEnabled
        {
            get
            {
                return this.ExtendedTracingWorkItem.DefaultExceptionTraceEnabled;
            }
        }

        internal void SetDirty()
        {
            this.ExtendedTracingWorkItem.SetDirty();
        }

        internal void ResetTracings()
        {
            this.ExtendedTracingWorkItem.ResetTracings();
        }
    }
}
