/*
 * Runs the global settings screen. On run start it creates the action context and activates
 * itself. On each activation it publishes that context, adds the settings view once, and stores a
 * fresh presentation in the work-item state for the view. SaveGlobalSettings, called from the
 * action context, writes through the current presentation. The workspace, content and dirty/saved
 * members have empty bodies, so this item raises no change notifications of its own.
 */
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using System;
using Torderel.Framework.SettingsModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	[WorkItem("Torderel.PeldeRel.DocTrayPlugIn.Workflow.GlobalSettingsWorkItem")]
	public class GlobalSettingsWorkItem : UIWorkItem, IGlobalSettingsWorkItem
	{
		private readonly ISmartPartManager _smartPartManager;
		private ISmartPart _runningSmartPart;
		private GlobalSettingsActionContext _actionContext;
		private IGlobalSettingsPresentation _globalSettingsPresentation;

		public GlobalSettingsWorkItem([ServiceDependency] ISmartPartManager smartPartManager)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, smartPartManager))
			{
				_smartPartManager = smartPartManager;
			}
		}

		protected override void OnActivated()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				base.OnActivated();
				var handler = ActivateActionContext;
				if (handler != null)
				{
					handler(this, new ActionContextEventArgs(_actionContext, true, true));
				}
				// The view is created only on the first activation, and later activations keep the
				// same smart part.
				if (_runningSmartPart == null)
				{
					_runningSmartPart = _smartPartManager.AddNewSmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.GlobalSettingsView",
						"Torderel.PeldeRel.DocTrayPlugIn.Presentation.GlobalSettingsView", this);
				}

				// Each activation replaces the presentation in state, and the new one reads the
				// settings again on its first access.
				_globalSettingsPresentation = new GlobalSettingsPresentation(Services.Get<ISettingsManager>());
				State["Torderel.PeldeRel.Workflow.GlobalSettingsState"] = _globalSettingsPresentation;
			}
		}

		protected override void OnRunStarted()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				base.OnRunStarted();
				// Created before Activate because OnActivated publishes this context in its event
				// arguments.
				_actionContext = Items.AddNew<GlobalSettingsActionContext>();
				Activate();
			}
		}

		[EventPublication("topic://IActionManager/ActivateActionContext")]
		public event EventHandler<Torderel.Framework.ActionModel.ActionContextEventArgs> ActivateActionContext;

		public void SetWorkspace(string workspaceKey)
		{
		}

		public void SaveContent()
		{
		}

		public void RefreshContent()
		{
		}

		public event EventHandler BecameDirty
		{
			add { }
			remove { }
		}

		public event EventHandler Saved
		{
			add { }
			remove { }
		}

		public void SaveGlobalSettings()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				// Until the first activation there is no presentation, and the save does nothing.
				if (_globalSettingsPresentation != null)
				{
					_globalSettingsPresentation.Save();
				}
			}
		}
	}
}
