/*
 * Forwards the configuration page's dirty marking and reset requests to the work item, which must
 * implement IOiConfigurationWorkItem.
 */
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    public class OiConfigurationController : Framework.PresentationModel.Controller
    {
        /// <summary>
        /// The as-cast yields null for any other work item, and SetDirty or ResetConfiguration then
        /// throw NullReferenceException.
        /// </summary>
        internal IOiConfigurationWorkItem OiConfigurationWorkItem
        {
            get
            {
                return this.WorkItem as IOiConfigurationWorkItem;
            }
        }

        internal void SetDirty()
        {
            this.OiConfigurationWorkItem.SetDirty();
        }

        internal void ResetConfiguration()
        {
            this.OiConfigurationWorkItem.ResetConfiguration();
        }
    }
}
