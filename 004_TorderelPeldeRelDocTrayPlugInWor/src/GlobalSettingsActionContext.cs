/*
 * Binds the save-global-settings action to the injected GlobalSettingsWorkItem. The status handler
 * always marks the action executable, and the target hands the save to that work item.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	[ActionContext("WorkItem")]
	public class GlobalSettingsActionContext
	{
		private readonly GlobalSettingsWorkItem workItem;

		[InjectionConstructor]
		public GlobalSettingsActionContext([Dependency] GlobalSettingsWorkItem workItem)
		{
			this.workItem = workItem;
		}

		[ActionStatus("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings")]
		public void SaveFormConfiguration(CommandStatusQueryResult status)
		{
			// A null status is left alone, so querying without a result object does nothing.
			if (status != null)
			{
				status.Executable = true;
			}
		}

		[ActionTarget("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings")]
		public void SaveGlobalSettings()
		{
			workItem.SaveGlobalSettings();
		}
	}
}
