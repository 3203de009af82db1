/*
 * Shows one step view per invoice control step of the extender (created again when the steps
 * change) and applies the mask configuration of the control process (program part
 * CompanyControlProcess, the extender's MaskConfigurationKey) to them.
 */
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    public partial class ControlProcessView
    {
        /// <summary>
        /// Returns at once while no control-process extender is set.
        /// </summary>
        private void UpdateFormConfiguration(string propertyName)
        {
            if (controlProcessExtender == null)
            {
                return;
            }

            // A null step list counts as empty, so all existing step views are removed.
            var steps = controlProcessExtender.InvoiceControlSteps ?? new System.Collections.Generic.List<Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation.IInvoiceControlStep>();
            // Views are rebuilt when the step list itself changed, or when the view count differs
            // from the step count. Example: three views and two steps cause a rebuild.
            if (propertyName == nameof(Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation.IControlProcessExtender.InvoiceControlSteps) || controlSteps.Count != steps.Count)
            {
                // Layout is suspended while the views are swapped, so the panel lays out once on
                // resume.
                flowLayoutControlSteps.SuspendLayout();
                foreach (var stepView in controlSteps)
                {
                    flowLayoutControlSteps.Controls.Remove(stepView);
                    // Removed step views are disposed, not kept for reuse.
                    stepView.Dispose();
                }

                controlSteps.Clear();
                foreach (var step in steps)
                {
                    // Each step view is created through the work item's Items collection.
                    var stepView = Controller.WorkItem.Items.AddNew<ControlStepView>();
                    stepView.RequestedInvoiceStepKey = step.Key;
                    stepView.SetCaption(step.Caption);
                    flowLayoutControlSteps.Controls.Add(stepView);
                    controlSteps.Add(stepView);
                }

                // The visible step count is updated before the resize request, so the new size can
                // use it.
                VisibleControlStepCount = controlSteps.Count;
                flowLayoutControlSteps.ResumeLayout(true);
                OnResizeRequested();
            }

            // The mask configuration is applied on every call, even without a rebuild. It is
            // skipped when the service or the configuration is missing.
            var maskConfigurationManager = Controller.WorkItem.Services.Get<IMaskConfigurationManager>();
            var configuration = maskConfigurationManager == null ? null : maskConfigurationManager.GetConfiguration(ProgramParts.CompanyControlProcess, controlProcessExtender.MaskConfigurationKey);
            if (configuration != null)
            {
                maskConfigurationManager.ApplyConfiguration(configuration, this, controlProcessExtender.ConfirmConfigurationValue);
            }
        }
    }
}
