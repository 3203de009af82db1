/*
 * Shows the capture form's input-field configurations in a grid, lets the user tick Mandatory,
 * Sticky and Visible on rows that permit it, and reorders fields by swapping Position values
 * between neighbours. OnLoad binds the save and reset buttons to host commands and loads the
 * button images and info text. It then runs the same path as the controller's
 * "FormConfigurationPresentation" notification: SetBindings attaches the data and grid events, and
 * SetControlConfigurationGrid applies the per-cell and AllowEdit rules. The only shared UI state
 * is currentSelectedRow, which RefreshUpDownButtons sets and the up and down handlers read.
 * ScaleControl records the factor that SetBindings later uses to size the Name column.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
	using System;
	using System.Linq;
	using System.Windows.Forms;

	using Torderel.PeldeRel.DocTrayPlugIn.Business;
	using Torderel.Framework.Collections;
	using Torderel.Framework.Diagnostics;
	using Torderel.Framework.MicroParts.SettingsDialog;
	using Torderel.Framework.ObjectBuilder;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.WorkItemModel;

	/// <summary>
	/// Interaction logic for MaskConfigurationView.
	/// </summary>
	[SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView")]
	public partial class MaskConfigurationView : UserControl, ISmartPartInfoProvider, ISettingsDialogSmartPart, ISmartPart, IWindow, IKeyedObject, IBuilderAware
	{
		#region Private Fields
		/// <summary>
		/// Private backing field.
		/// </summary>
		private MaskConfigurationController controller;
		/// <summary>
		/// Private backing field.
		/// </summary>
		private GridRow currentSelectedRow;
		/// <summary>
		/// Private backing field.
		/// </summary>
		private ISmartPartManager smartPartManager;
		/// <summary>
		/// Private backing field.
		/// </summary>
		private string key;
		/// <summary>
		/// Private backing field.
		/// </summary>
		private bool gridEventsAttached;
		#endregion
		#region Properties
		/// <summary>
		/// Sets or gets a reference to the <typeparamref name="MaskConfigurationController"/> instance.
		/// </summary>
		[CreateNew]
		public MaskConfigurationController Controller
		{
			get
			{
				return this.controller;
			}

			set
			{
				// Detaches from the previous controller so that a replaced controller can no
				// longer rebind this view.
				if (this.controller != value && this.controller != null)
				{
					// remove eventhandler added to existing presenter
					this.controller.PropertyChanged -= this.ControllerPropertyChanged;
				}

				this.controller = value;

				// Removing before adding keeps exactly one subscription, even when the same
				// controller instance is assigned twice.
				if (this.controller != null)
				{
					// remove eventhandler added to existing presenter
					this.controller.PropertyChanged -= this.ControllerPropertyChanged;

					// add eventhandler from new presenter
					this.controller.PropertyChanged += this.ControllerPropertyChanged;
				}
			}
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Handles the PropertyChanged event of the Controller control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The see <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
		private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this, sender, e))
			{
				// Only this property name triggers a rebind; every other notification is ignored.
				switch (e.PropertyName)
				{
					case "FormConfigurationPresentation":
						this.SetBindings();
						this.SetControlConfigurationGrid();
						break;
				}
			}
		}

		/// <summary>
		/// Sets up the form's databindings to the properties of the related presentation object.
		/// </summary>
		private void SetBindings()
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this))
			{
				// Skips binding until the control has been created and a presentation exists;
				// OnLoad runs this path again once both hold.
				if (this.Controller.MaskConfigurationPresentation == null || !this.Created)
				{
					return;
				}

				this.bindingSourceControlConfiguration.DataSource = this.Controller.MaskConfigurationPresentation.ControlConfiguration;
				this.grdControlConfiguration.DataSource = this.bindingSourceControlConfiguration;

				// The four helper columns are hidden. The three *Changeable flags are not shown as
				// columns; SetControlConfigurationGrid uses them to lock individual cells instead.
				foreach (var column in this.grdControlConfiguration.GetColumns(GridBands.Default))
				{
					switch (column.Key)
					{
						case "Parent":
						case "MandatoryChangeable":
						case "StickyChangeable":
						case "VisibleChangeable":
						case "AssociatedControl":
							column.Visible = false;
							break;
						case "Name":
							// Scales the base width of 300 by the width factor that ScaleControl
							// last recorded. If ScaleControl never ran, the factor is an empty
							// SizeF.
							column.Width = PresentationHelper.CalculateNewSizeUsingResizingFactor(this.ResizingFactor.Width, 300);
							break;
					}
				}

				if (!this.gridEventsAttached)
				{
					this.gridEventsAttached = true;

					this.grdControlConfiguration.SelectionChanged += (sender2, e2) =>
					{
						// Only a single-row selection updates the buttons. A multi-row or empty
						// selection leaves the last current row and the button states unchanged.
						if (e2.Selection.Rows != null && e2.Selection.Rows.Count == 1)
						{
							this.RefreshUpDownButtons(e2.Selection.Rows[0]);
						}
					};

					this.grdControlConfiguration.AfterCellActivate += (sender3, e3) => { this.RefreshUpDownButtons(e3.CurrentCell.GridRow); };
				}

				// Cell activation lives on the grid cells rather than in the data, so it is
				// reapplied whenever the bound list reports a change.
				this.bindingSourceControlConfiguration.ListChanged -= this.BindingSourceControlConfigurationListChanged;
				this.bindingSourceControlConfiguration.ListChanged += this.BindingSourceControlConfigurationListChanged;

				// No row is current yet, so both move buttons start disabled. Sorting is switched
				// off so that a grid row's Index follows list order, which the move buttons rely
				// on.
				this.RefreshUpDownButtons(null);
				this.grdControlConfiguration.AllowSort = false;
			}
		}

		/// <summary>
		/// Handles the ListChanged event of the control configuration binding source.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		private void BindingSourceControlConfigurationListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			this.SetControlConfigurationGrid();
		}

		/// <summary>
		/// Sets the allowed properties of the control configuration grid.
		/// </summary>
		private void SetControlConfigurationGrid()
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this))
			{
				// Expects MaskConfigurationPresentation to be set. With an empty list, only the
				// AllowEdit switches below are applied.
				if (this.Controller.MaskConfigurationPresentation.ControlConfiguration.Count > 0)
				{
					var column = this.grdControlConfiguration.GetColumn(GridBands.Default, "Position");
					
					if (column != null)
					{
						// Position is read-only in the grid; the up and down buttons are the only
						// way it changes here.
						column.CellActivation = Activation.NoEdit;
					}

					var rows = this.grdControlConfiguration.GetRows();

					if (rows.Count > 0)
					{
						foreach (GridRow gridRow in rows)
						{
							// Rows bound to any other type are left untouched.
							var row = gridRow.BindedObject as IMaskControlConfiguration;
							if (row != null)
							{
								foreach (var cell in gridRow.GridCells)
								{
									// Cells are only ever set to Disabled here, never re-enabled,
									// so a cell stays locked while its row exists.
									switch (cell.ColumnKey)
									{
										case "Mandatory":
											if (!row.MandatoryChangeable)
											{
												cell.Activation = Activation.Disabled;
											}

											break;
										case "Sticky":
											if (!row.StickyChangeable)
											{
												cell.Activation = Activation.Disabled;
											}
											break;
										case "Visible":
											if (!row.VisibleChangeable)
											{
												cell.Activation = Activation.Disabled;
											}
											break;
									}
								}
							}
						}
					}
				}

				// AllowEdit gates the whole grid and both move buttons. Because this runs after
				// SetBindings, it overrides the disabled state that RefreshUpDownButtons(null)
				// set. The move handlers call RefreshUpDownButtons again afterwards to restore the
				// row-based state.
				this.grdControlConfiguration.Enabled = this.Controller.MaskConfigurationPresentation.ControlConfiguration.AllowEdit;
				this.btnUp.Enabled = this.Controller.MaskConfigurationPresentation.ControlConfiguration.AllowEdit;
				this.btnDown.Enabled = this.Controller.MaskConfigurationPresentation.ControlConfiguration.AllowEdit;
			}
		}
		#endregion
		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="MaskConfigurationView"/> class.
		/// </summary>
		public MaskConfigurationView()
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this))
			{
				this.InitializeComponent();
			}
		}
		#endregion

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Load"/> event.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this, e))
			{
				base.OnLoad(e);

				// Binds the button's Enabled property to the command's Executable state and its
				// Click to the command. If the host does not supply the command, the button stays
				// unbound.
				var resetFormConfigurationCommand = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.ResetFormConfiguration");

				if (resetFormConfigurationCommand != null)
				{
					resetFormConfigurationCommand.AddNewActionStatusBinding(this.btnResetToDefault, "Enabled", "Executable");
					resetFormConfigurationCommand.AddNewActionTargetBinding(this.btnResetToDefault, "Click");
				}

				var saveFormConfigurationCommand = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveFormConfiguration");

				if (saveFormConfigurationCommand != null)
				{
					saveFormConfigurationCommand.AddNewActionStatusBinding(this.btnSave, "Enabled", "Executable");
					saveFormConfigurationCommand.AddNewActionTargetBinding(this.btnSave, "Click");
				}

				// Images and the info text are applied only when the work item provides a resource
				// data manager.
				var resourceDataManager = this.Controller.WorkItem.Services.Get<Torderel.Framework.ResourceDataModel.IResourceDataManager>();

				if (resourceDataManager != null)
				{
					this.btnUp.Image = resourceDataManager.Get<System.Drawing.Image>("CopyCut.MoveUp_Image", "Torderel.Framework.Resources.CommonResources");
					this.btnDown.Image = resourceDataManager.Get<System.Drawing.Image>("CopyCut.MoveDown_Image", "Torderel.Framework.Resources.CommonResources");
					this.lblInfo.Text = resourceDataManager.Get<string>("PeldeRel.Dokumentekorb.DiagPro.PlugIn.FormConfigurationRestrictionInfo_Text", "Torderel.Framework.Resources.CommonResources");
				}

				// The presentation may already be set before the view loads, when no change
				// notification will arrive. Raising the handler directly performs the initial
				// binding.
				if (this.Controller.MaskConfigurationPresentation != null)
				{
					this.ControllerPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FormConfigurationPresentation"));
				}
			}
		}

		/// <summary>
		/// Gets or sets resizing factor.
		/// </summary>
		/// <value>Resizing factor.</value>
		private System.Drawing.SizeF ResizingFactor { get; set; }

		/// <summary>
		/// Scales the control.
		/// </summary>
		/// <param name="factor">The factor.</param>
		/// <param name="specified">The specified.</param>
		protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
		{
			using (Tracer.TraceMethod(FlowLevels.VisibleUserInterface, Namespace.TraceCategory, this))
			{
				// Stored before the base call. Windows Forms autoscaling (AutoScaleMode.Font)
				// calls this before the grid is bound, so the Name column width is based on the
				// same factor.
				this.ResizingFactor = factor;
				base.ScaleControl(factor, specified);
			}
		}

		/// <summary>
		/// Handles up button click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void BtnUpClick(object sender, EventArgs e)
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this, sender, e))
			{
				// The first row has no predecessor, so there is nothing to move.
				if (this.currentSelectedRow == null || this.currentSelectedRow.Index <= 0)
				{
					return;
				}

				var configurationSelectedRow = this.currentSelectedRow.BindedObject as IMaskControlConfiguration;

				// Finds the neighbour whose Position is one lower. For example, a selected row at
				// 4 swaps with the entry at 3, so the selected row becomes 3 and the neighbour
				// becomes 4. If no entry has that value, nothing is swapped, but the refresh below
				// still runs.
				var configurationToMoveUp = this.Controller.MaskConfigurationPresentation.ControlConfiguration.FirstOrDefault(controlConfiguration => (configurationSelectedRow != null) && controlConfiguration.Position == configurationSelectedRow.Position - 1);

				if (configurationToMoveUp != null && configurationSelectedRow != null)
				{
					int position = configurationToMoveUp.Position;
					configurationToMoveUp.Position = configurationSelectedRow.Position;
					configurationSelectedRow.Position = position;
				}

				// The presentation is refreshed after the swap; the row is then looked up again by
				// its bound object, because its grid index may have changed.
				this.Controller.MaskConfigurationPresentation.RefreshControlConfiguration();

				// If the selected row had no IMaskControlConfiguration, the predicate matches
				// every row and the first row is selected.
				var gridRow = this.grdControlConfiguration.GetRows().Where(row => configurationSelectedRow == null || row.BindedObject == configurationSelectedRow)
					.FirstOrDefault();
				if (gridRow != null)
				{
					gridRow.Selected = true;
					gridRow.Activate();
					this.RefreshUpDownButtons(gridRow);
				}
			}
		}

		/// <summary>
		/// Handles down button click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void BtnDownClick(object sender, EventArgs e)
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this, sender, e))
			{
				// Returns when no row is current or its Index is at or beyond the list Count.
				if (this.currentSelectedRow == null || this.currentSelectedRow.Index >= this.Controller.MaskConfigurationPresentation.ControlConfiguration.Count)
				{
					return;
				}

				var configurationSelectedRow = this.currentSelectedRow.BindedObject as IMaskControlConfiguration;

				// Mirror of the up move: a selected row at 4 swaps with the entry at 5.
				var configurationToMoveDown = this.Controller.MaskConfigurationPresentation.ControlConfiguration.FirstOrDefault(controlConfiguration => (configurationSelectedRow != null) && controlConfiguration.Position == configurationSelectedRow.Position + 1);

				if (configurationToMoveDown != null && configurationSelectedRow != null)
				{
					int position = configurationToMoveDown.Position;
					configurationToMoveDown.Position = configurationSelectedRow.Position;
					configurationSelectedRow.Position = position;
				}

				this.Controller.MaskConfigurationPresentation.RefreshControlConfiguration();

				// Reselects the moved entry by its bound object so that repeated clicks keep
				// moving the same field.
				var gridRow = this.grdControlConfiguration.GetRows().Where(row => configurationSelectedRow == null || row.BindedObject == configurationSelectedRow)
					.FirstOrDefault();
				if (gridRow != null)
				{
					gridRow.Selected = true;
					gridRow.Activate();
					this.RefreshUpDownButtons(gridRow);
				}
			}
		}

		/// <summary>
		/// Refreshes the up/down buttons according to grid row selection.
		/// </summary>
		/// <param name="selectedRow">Grid row to be checked.</param>
		private void RefreshUpDownButtons(GridRow selectedRow)
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this, selectedRow))
			{
				// A null row disables both buttons but keeps the previous currentSelectedRow.
				if (selectedRow != null)
				{
					this.currentSelectedRow = selectedRow;
					this.btnUp.Enabled = selectedRow.Index > 0;
					// The grid Index is compared with the list Count, which assumes the rows match
					// the list one to one. With 5 entries, Index 4 disables Down because 4 < 4 is
					// false, and Index 0 disables Up.
					this.btnDown.Enabled = selectedRow.Index < this.Controller.MaskConfigurationPresentation.ControlConfiguration.Count - 1;
				}
				else
				{
					this.btnUp.Enabled = false;
					this.btnDown.Enabled = false;
				}
			}
		}

		#region Implements ISmartPart
		/// <summary>
		/// Called when the smart part is built-up.
		/// </summary>
		/// <param name="id">The id.</param>
		public void OnBuiltUp(string id)
		{
			// Stores the id the framework passes in; the Key property returns it.
			this.key = id;
		}

		/// <summary>
		/// Called when the smart part is torn-down.
		/// </summary>
		public void OnTearingDown()
		{
		}
		#endregion
		#region Implements ISmartPart
		/// <summary>
		/// Sets or gets a reference to the <typeparamref name="ISmartPartManager"/> instance.
		/// </summary>
		[ServiceDependency]
		public ISmartPartManager SmartPartManager
		{
			get
			{
				return this.smartPartManager;
			}

			set
			{
				this.smartPartManager = value;
			}
		}

		/// <summary>
		/// Hides the IsAdapter property.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Browsable(false)]
		public bool IsAdapter
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Hides the PlatformObject property.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Browsable(false)]
		public object PlatformObject
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Hides the Key property.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Browsable(false)]
		public string Key
		{
			get
			{
				return this.key;
			}
		}
		#endregion

		#region ISettingsDialogSmartPart Members
		/// <summary>
		/// This method is called when the properties dialog has been closed by "Cancel" closing reason.
		/// </summary>
		public void DiscardSettings()
		{
		}
		
		/// <summary>
		/// Gets a reference to the settings.
		/// </summary>
		/// <value>The options settings.</value>
		public Torderel.Framework.SettingsModel.ISettings OptionsSettings
		{
			get
			{
				// This settings-dialog part exposes no settings object.
				return null;
			}
		}

		/// <summary>
		/// This method shall reset the view's properties.
		/// </summary>
		public void ResetSettings()
		{
		}

		/// <summary>
		/// This method is called to save the view's settings.
		/// </summary>
		public void SaveSettings()
		{
		}
		#endregion

		#region ISmartPartInfoProvider Members
		/// <summary>
		/// Gets the smart part info.
		/// </summary>
		/// <param name="smartPartInfoType">Type of the smart part info.</param>
		/// <returns>An ISmartpartInfo instance.</returns>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			using (var tracer = Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this, smartPartInfoType))
			{
				// Delegates to the provider created in InitializeComponent, which holds the window
				// info with the view's title.
				var ret = this.infoProvider.GetSmartPartInfo(smartPartInfoType);
				Tracer.SetMethodReturnValue(tracer, ret);
				return ret;
			}
		}

		/// <summary>
		/// Event fired when the qualifier info needs to be refreshed. This is a nonreferenced Event.
		/// </summary>
		public event EventHandler RefreshSmartPartInfo;

		/// <summary>
		/// Fires the RefreshSmartPartInfo event.
		/// </summary>
		private void FireRefreshSmartPartInfo()
		{
			using (Tracer.TraceMethod(FlowLevels.InternalFlowControl, Namespace.TraceCategory, this))
			{
				// Raises the event only when there are subscribers; with none, nothing is sent.
				if (this.RefreshSmartPartInfo != null)
				{
					this.RefreshSmartPartInfo(this, EventArgs.Empty);
				}
			}
		}
		#endregion
	}
}
