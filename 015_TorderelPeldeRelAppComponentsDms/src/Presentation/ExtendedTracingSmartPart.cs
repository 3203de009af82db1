/*
 * Shows one configuration row per tracing component taken from the controller's work item and
 * keeps the rows in a dictionary keyed by component number, so that event handlers and reset can
 * find them. Each row raises its events with its component number as sender. The handlers use that
 * number to find the component, write the new value into it and mark the controller dirty. If
 * advanced mode is off at load, a timer polls every 2.5 seconds until it turns on, then enables
 * the advanced part of rows whose component supports first-chance exceptions. Reset lets the
 * controller restore its settings and then pushes the defaults back into every row.
 */
namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Torderel.Framework.EventModel;
	using Torderel.Framework.Windows.Controls;
	using ExtendedTracingComponentItem = Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business.ExtendedTracingComponentItem;
	using Process = System.Diagnostics.Process;
	using Button = System.Windows.Forms.Button;
	using EventArgs = System.EventArgs;
	using Timer = System.Windows.Forms.Timer;

	/// <summary>
	/// This class represents the User interface for the enhance logging.
	/// </summary>
	public partial class ExtendedTracingSmartPart
	{
		#region Private Properties

		/// <summary>
		/// A list of components used by this configuration.
		/// </summary>
		private IList<ExtendedTracingComponentItem> TracingComponents
		{
			get
			{
				// Read once from the controller and cached, so Controller must be set before the
				// first access and later reads return the same list.
				if (_tracingComponents == null)
				{
					_tracingComponents = Controller.ExtendedTracingWorkItem.TracingComponents;
				}
				return _tracingComponents;
			}
		}

		/// <summary>
		/// Dictionary Property
		/// </summary>
		private IDictionary<string, ExtendedTracingConfigurationItem> TracingConfigurationItems
		{
			get
			{
				if (_tracingConfigurationItems == null)
				{
					_tracingConfigurationItems = new Dictionary<string, ExtendedTracingConfigurationItem>();
				}
				return _tracingConfigurationItems;
			}
		}

		#endregion Private Properties

		/// <summary>
		/// Ergebnisliste, in die die durch <see cref="Controller"/> Controller per Dependency Injection eingeschleuste Liste mit den TracingComponents landet.
		/// </summary>
		private IList<ExtendedTracingComponentItem> _tracingComponents;

		/// <summary>
		/// Timer for AdvancedMode Intialization
		/// </summary>
		private Timer _advancedModeTimer;

		/// <summary>
		/// Timer that triggers the check for AdvancedMode
		/// </summary>
		private Timer AdvancedModeTimer
		{
			get
			{
				if (_advancedModeTimer == null)
				{
					// Creating the timer only once means the Tick handler is attached only once.
					_advancedModeTimer = new Timer();
					_advancedModeTimer.Tick += AdvancedModeTimer_Tick;
					_advancedModeTimer.Interval = 2500;
				}
				return _advancedModeTimer;
			}
		}

		/// <summary>
		/// Creates a new instance of the smartpart.
		/// </summary>
		public ExtendedTracingSmartPart()
		{
			InitializeComponent();
		}

		/// <inheritdoc />
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The rows must exist first, because HandleAdvancedMode looks them up by component
			// number in the dictionary.
			CreateDynamicGrid();
			HandleAdvancedMode();
			// When advanced mode is already on, the timer is never started; otherwise polling
			// begins.
			if (Controller.ExtendedTracingWorkItem.IsAdvancedModeActive)
			{
				HandleAdvancedMode();
				return;
			}
			AdvancedModeTimer.Start();
		}

		/// <summary>
		/// Creates one row for each tracing component.
		/// </summary>
		private void CreateDynamicGrid()
		{
			for (int index = 0; index < TracingComponents.Count; index++)
			{
				ExtendedTracingConfigurationItem item = new ExtendedTracingConfigurationItem(TracingComponents[index]);
				item.OnTracingActivityChanged += Item_OnTracingActivityChanged;
				item.OnLogPathLinkClicked += Item_OnLogPathLinkClicked;
				item.OnTracingLevelChanged += Item_OnTracingLevelChanged;
				item.OnExceptionTracingActivityChanged += Item_OnExceptionTracingActivityChanged;
				FlowMain.Controls.Add(item);
				// With duplicate component numbers, both rows are shown but only the later one
				// stays reachable through the dictionary.
				if (TracingConfigurationItems.ContainsKey(TracingComponents[index].ComponentNumber))
				{
					TracingConfigurationItems[TracingComponents[index].ComponentNumber] = item;
				}
				else
				{
					TracingConfigurationItems.Add(TracingComponents[index].ComponentNumber, item);
				}
			}
		}

		/// <summary>
		/// Enables the advanced settings once the advanced mode is active.
		/// </summary>
		private void HandleAdvancedMode()
		{
			if (Controller.ExtendedTracingWorkItem.IsAdvancedModeActive)
			{
				// Polling ends as soon as the mode is seen active, and Stop also does no harm when
				// the timer never ran.
				AdvancedModeTimer.Stop();
				foreach (ExtendedTracingComponentItem component in TracingComponents)
				{
					if (component.IsFirstChanceExpAvaiable)
					{
						// Every component has a row, because the grid was built from the same
						// list.
						TracingConfigurationItems[component.ComponentNumber].RunAdvanced();
					}
				}
			}
		}

		private void AdvancedModeTimer_Tick(object sender, EventArgs e)
		{
			HandleAdvancedMode();
		}

		private void Item_OnExceptionTracingActivityChanged(object sender, DataEventArgs<bool> e)
		{
			// The sender must be a string component number; an unknown number leaves the
			// components unchanged, but the controller is still marked dirty.
			ExtendedTracingComponentItem component = TracingComponents.FirstOrDefault(t => t.ComponentNumber == (string)sender);
			if (component != null)
			{
				component.IsFirstChanceExpActive = e.Data;
			}
			Controller.SetDirty();
		}

		private void Item_OnTracingLevelChanged(object sender, DataEventArgs<string> e)
		{
			ExtendedTracingComponentItem component = TracingComponents.FirstOrDefault(t => t.ComponentNumber == (string)sender);
			ExtendedTracingConfigurationItem item = TracingConfigurationItems.FirstOrDefault(t => t.Key == (string)sender).Value;
			if (component != null)
			{
				component.TraceLevel = e.Data;
				if (component.IsFirstChanceExpAvaiable)
				{
					// The chosen level drives the exception flag: "Verbose" passes true and
					// "Warning" passes false, while any level not listed leaves the flag as it is.
					switch (e.Data)
					{
						case "Information":
						case "Verbose":
							item.ResetFirstChanceExpEnabledFlag(true);
							break;
						case "None":
						case "Critical":
						case "Error":
						case "Warning":
							item.ResetFirstChanceExpEnabledFlag(false);
							break;
					}
				}
			}
			Controller.SetDirty();
		}

		private void Item_OnLogPathLinkClicked(object sender, EventArgs e)
		{
			ExtendedTracingComponentItem component = TracingComponents.FirstOrDefault(t => t.ComponentNumber == (string)sender);
			if (component != null)
			{
				// The quotes keep a log path that contains spaces together as one argument to
				// Explorer.
				Process.Start("Explorer", "\"" + component.LogPath + "\"");
			}
		}

		private void Item_OnTracingActivityChanged(object sender, DataEventArgs<bool> e)
		{
			ExtendedTracingComponentItem component = TracingComponents.FirstOrDefault(t => t.ComponentNumber == (string)sender);
			if (component != null)
			{
				component.IsTraceActive = e.Data;
				// Turning logging off also clears the row's exception flag; the null-conditional
				// call skips this when no row matches.
				if (!component.IsTraceActive)
				{
					TracingConfigurationItems.FirstOrDefault(t => t.Key == (string)sender).Value?.ResetFirstChanceExpEnabledFlag(false);
				}
				// Unlike the exception handler, this one marks the controller dirty only when the
				// component was found.
				Controller.SetDirty();
			}
		}

		private void ButtonReset_Click(object sender, EventArgs e)
		{
			// The controller resets first, then each row gets the default enabled flag and level,
			// and the exception flag only where the component supports it.
			Controller.ResetTracings();
			foreach (ExtendedTracingComponentItem component in TracingComponents)
			{
				ExtendedTracingConfigurationItem item = TracingConfigurationItems[component.ComponentNumber];
				item.ResetEnabledFlag(Controller.DefaultTraceEnabled);
				item.ResetTraceLevel(Controller.DefaultTraceLevel);
				if (component.IsFirstChanceExpAvaiable)
				{
					item.ResetFirstChanceExpEnabledFlag(Controller.DefaultExceptionTraceEnabled);
				}
			}
		}
	}
}
