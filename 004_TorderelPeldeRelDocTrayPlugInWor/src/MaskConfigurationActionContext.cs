/*
 * Binds the reset and save form-configuration actions to the injected MaskConfigurationWorkItem.
 * Reset is executable only while the work item's CanResetFormConfiguration returns true, and that
 * is asked again on each status query. Save is always executable. Both targets forward directly to
 * the work item.
 */
using Torderel.Framework;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	/// <summary>
	/// An action context that provides the <see cref="ActionTargetAttribute"/>s and <see cref="ActionStatusAttribute"/>s that operate on the <see cref="MaskConfigurationWorkItem"/>.
	/// </summary>
	[ActionContext("WorkItem")]
	public class MaskConfigurationActionContext
	{
		private readonly MaskConfigurationWorkItem workItem;

		[InjectionConstructor]
		public MaskConfigurationActionContext([Dependency] MaskConfigurationWorkItem workItem)
		{
			this.workItem = workItem;
		}

		[ActionStatus("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.ResetFormConfiguration")]
		public void ResetFormConfiguration(CommandStatusQueryResult status)
		{
			// A null status is skipped, so CanResetFormConfiguration is not called in that case.
			if (status != null)
			{
				status.Executable = workItem.CanResetFormConfiguration();
			}
		}

		[ActionTarget("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.ResetFormConfiguration")]
		public void ResetFormConfiguration()
		{
			workItem.ResetFormConfiguration();
		}

		[ActionStatus("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveFormConfiguration")]
		public void SaveFormConfiguration(CommandStatusQueryResult status)
		{
			// A null status is skipped, and otherwise save is always offered.
			if (status != null)
			{
				status.Executable = true;
			}
		}

		[ActionTarget("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveFormConfiguration")]
		public void SaveFormConfiguration()
		{
			workItem.SaveFormConfiguration();
		}
	}
}
