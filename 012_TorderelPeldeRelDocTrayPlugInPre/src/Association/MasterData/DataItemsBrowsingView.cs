/*
 * Shows a modal list-browser grid of master-data items of one type and keeps the grid selection in
 * step with the controller. Injection sets Controller, which subscribes to its PropertyChanged and
 * binds it. OnLoad then runs once: title, data, list browser, grid formatting and focus, and
 * finally either clears the grid's automatic first selection on the next idle or selects the
 * controller's preselected item. A user selection flows grid → SelectionChanged →
 * Controller.SelectedIIdentifier → work item. State changes flow back through the controller's
 * PropertyChanged into the SelectedItem setter. OK, Cancel and double-click are delegated to the
 * controller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Public;
using PeldeRel.Dokumentekorb.Public;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.MasterData
{
	/// <summary>
	/// DataItem browser view.
	/// </summary>
	[SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.MasterData.DataItemsBrowsingView")]
	public class DataItemsBrowsingView : UserControl, ISmartPartInfoProvider
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DataItemsBrowsingView"/> class.
		/// </summary>
		public DataItemsBrowsingView()
		{
			InitializeComponent();
		}

		#endregion

		#region Service dependencies

		/// <summary>
		/// Filled by the framework's service injection. SetTitle, InitListBrowser and ConfigureGrid
		/// use these without null checks, so they must be set before OnLoad.
		/// </summary>
		[ServiceDependency]
		public ISmartPartManager SmartPartManager { get; set; }

		[ServiceDependency]
		public IResourceDataManager ResourceDataManager { get; set; }

		[ServiceDependency]
		public IDmsGridPresentation GridPresentation { get; set; }

		#endregion

		#region Properties

		/// <summary>
		/// Assigned only in InitListBrowser. It stays null before that, and also when the platform
		/// grid is not an ExtendedGrid; hence the null checks in SelectedItem and Dispose.
		/// </summary>
		private ExtendedGrid Grid { get; set; }

		/// <summary>
		/// Created when none is registered. The setter unsubscribes from and disposes the previous
		/// controller before subscribing to the new one, and rebinds the controller binding source
		/// on every change.
		/// </summary>
		[Dependency(NotPresentBehavior = NotPresentBehavior.CreateNew)]
		public DataItemBrowsingController Controller
		{
			get { return _controller; }
			set
			{
				if (_controller != value)
				{
					if (_controller != null)
					{
						_controller.PropertyChanged -= ControllerPropertyChanged;
						_controller.Dispose();
					}

					_controller = value;

					if (_controller != null)
					{
						_controller.PropertyChanged += ControllerPropertyChanged;
					}

					bindingSourceDataItemsController.DataSource = _controller;
				}
			}
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { e }))
			{
				// Setup runs only once per view; without this guard a repeated Load would call
				// AddNewSmartPart again and add a second list browser.
				if (_firstCreated)
					return;

				base.OnLoad(e);

				_firstCreated = true;

				// Order matters: SetData fills the binding source that InitListBrowser hands to
				// the grid, and ConfigureGrid needs the Grid and the smart part created by
				// InitListBrowser.
				SetTitle();

				SetData();

				InitListBrowser();

				ConfigureGrid();

				_listBrowserSmartPart.ChangeFocusControl(ListBrowserFocusableControls.Grid);

				if (Controller.SelectedIIdentifier == null)
				{
					// Remove a first default selection created by the grid internally after the grid is bound to a 
					// data source containing data items.
					// This selection is done with a threshold of 100 ms after the grid finished bind its data source.
					// It can't disabled in the grid itself because it is done only one time and isn't done with the SelectionChanged event, 
					// so we only have access to the SelectionChanged event after the default selection was created internally.
					Application.Idle -= OnClearFirstDefaultSelectionAfterLoaded;
					// Removing before adding keeps a single subscription even if an earlier one is
					// still pending.
					Application.Idle += OnClearFirstDefaultSelectionAfterLoaded;
				}
				else
				{
					// With a preselected item, that item is selected and scrolled into view in
					// place of the grid's default first row.
					SetInitialDataItem();
				}
			}
		}

		private void OnClearFirstDefaultSelectionAfterLoaded(object sender, EventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { e }))
			{
				// Unsubscribes at once, so the clearing happens on the first idle only.
				Application.Idle -= OnClearFirstDefaultSelectionAfterLoaded;

				// Setting null goes through the controller setter, which also writes null to the
				// work item's SelectedItem.
				try
				{
					// Clear selected item in the controller to prevent, 
					// that the first default selection is stored in the controller as selected item.
					Controller.SelectedIIdentifier = null;
				}
				catch (Exception ex)
				{
					Tracer.Error(Namespace.TraceCategory, ex, "OnClearFirstDefaultSelectionAfterLoaded()");
					// Errors are traced and swallowed, except those the helper classifies as
					// system exceptions, which are rethrown.
					if (DocTrayExceptionHelper.IsSystemException(ex))
						throw;
				}
			}
		}

		#endregion

		#region ISmartPartInfoProvider Members

		/// <summary>
		/// Gets as SmartPartInfo of this type.
		/// </summary>
		/// <param name="smartPartInfoType">Type of the SmartPartInfo.</param>
		/// <returns>A SmartPartInfo of this type.</returns>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { smartPartInfoType }))
			{
				// The provider holds windowSmartPartInfo from InitializeComponent: modal, fixed
				// sizes, and the OK and Cancel buttons as accept and cancel buttons.
				return infoProvider.GetSmartPartInfo(smartPartInfoType);
			}
		}

		/// <summary>
		/// Event is fired when the informations about the smart part has been changed
		/// </summary>
		public event EventHandler RefreshSmartPartInfo;

		private void FireRefreshSmartPartInfo()
		{
			// Raised by SetTitle after the title actually changes, so the host can read the new
			// info.
			RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Controller methods

		private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
			{
				switch (e.PropertyName)
				{
					case "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.SelectedItem":
						// Matches the state key the controller uses as property name and moves the
						// grid selection to the controller's value.
						SelectedItem = Controller.SelectedIIdentifier;
						break;
				}
			}
		}

		#endregion

		#region Event callbacks

		private void ExtendedGridSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
			{
				// Only a single-row selection with at least one row updates the controller. An
				// emptied selection leaves the old value in place, which is why clearing the
				// default selection sets null explicitly.
				if (e.Selection.SelectionMode == GridSelectionMode.SelectSingleRow && e.Selection.Rows.Count > 0)
					Controller.SelectedIIdentifier = e.Selection.Rows[0].BindedObject as IIdentifier;
			}
		}

		private void GridDoubleClickSelectedRow(object sender, DoubleClickEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
			{
				// A double-click with no current row, or with null args, does nothing.
				if (e?.CurrentRow != null)
				{
					// On double click, currently application behavior is the same with pressing ok button
					Controller.ExecuteOk();
				}
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Reads the bound object of the first selected row; null without a grid, without a
		/// selection, or in another selection mode.
		/// </summary>
		private IIdentifier SelectedItem
		{
			get
			{
				GridRow gridRow = GetSelectedGridRow();
				if (gridRow != null)
				{
					return gridRow.BindedObject as IIdentifier;
				}

				return null;
			}

			set
			{
				// Leaves the grid alone when it already shows this item.
				if (!object.Equals(SelectedItem, value))
				{
					if (value == null)
					{
						if (Grid != null && Grid.Selection.Rows.Count > 0)
							Grid.ClearSelection();
					}
					else
					{
						// The selection is cleared before searching, so an item that is not found
						// leaves the grid with no selection.
						if (Grid != null && Grid.Selection.Rows.Count > 0)
							Grid.ClearSelection();

						// Scans every band, though SingleBand set in InitListBrowser leaves one.
						// Matching uses object.Equals on the bound objects.
						if (Grid != null)
							for (int i = 0; i < Grid.BandsCount; i++)
								foreach (GridRow r in Grid.GetRows(i))
								{
									if (object.Equals(r.BindedObject, value))
									{
										r.Selected = true;
										if (Grid.SelectionMode == GridSelectionMode.SelectSingleRow)
										{
											// A filtered-out row is selected but not activated.
											if (!r.IsFilteredOut)
												r.Activate();

											// Both branches stop scanning the current band's rows
											// at the first match.
											break;
										}
										break;
									}
								}
					}
				}
			}
		}

		private void SetTitle()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				string title;

				// The four supported types map to resource keys. Any other type, including a null
				// DataType, logs a warning and gets a fixed German title.
				Type dataType = Controller.DataType;

				if (dataType == typeof(IAktenzeichen))
				{
					title = ResourceDataManager.Get<string>("IndexMask.ReferenceNumberBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
				}
				else if (dataType == typeof(IPerson))
				{
					title = ResourceDataManager.Get<string>("IndexMask.PersonBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
				}
				else if (dataType == typeof(IEreignis))
				{
					title = ResourceDataManager.Get<string>("IndexMask.OccasionBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
				}
				else if (dataType == typeof(ILehrgang))
				{
					title = ResourceDataManager.Get<string>("IndexMask.CourseOfLectureBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
				}
				else
				{
					Tracer.Warning(Namespace.TraceCategory, String.Format("type not supported! {0}", dataType));
					title = "Daten auswählen";
				}

				// Compared case-insensitively; only a real change sets the title and raises
				// RefreshSmartPartInfo.
				if (String.Compare(windowSmartPartInfo.Title, title, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					windowSmartPartInfo.Title = title;
					FireRefreshSmartPartInfo();
				}
			}
		}

		private void SetData()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				Type dataType = Controller.DataType;

				// Each type has its own work item getter. An unsupported type sets the data source
				// to null, so the grid gets no rows.
				if (dataType == typeof(IAktenzeichen))
				{
					bindingSourceDataItemsCollection.DataSource = Controller.DataItemsBrowsingWorkItem.GetReferenceNumberDataItems();
				}
				else if (dataType == typeof(IPerson))
				{
					bindingSourceDataItemsCollection.DataSource = Controller.DataItemsBrowsingWorkItem.GetPersonDataItems();
				}
				else if (dataType == typeof(IEreignis))
				{
					bindingSourceDataItemsCollection.DataSource = Controller.DataItemsBrowsingWorkItem.GetOccassionDataItems();
				}
				else if (dataType == typeof(ILehrgang))
				{
					bindingSourceDataItemsCollection.DataSource = Controller.DataItemsBrowsingWorkItem.GetCourseOfLectureDataItems();
				}
				else
				{
					Tracer.Warning(Namespace.TraceCategory, String.Format("type not supported! {0}", dataType));
					bindingSourceDataItemsCollection.DataSource = null;
				}
			}
		}

		private void InitListBrowser()
		{
			// The smart part is created in the controller's WorkItem. It is shown even when its
			// PlatformGrid is not an ExtendedGrid, but then no grid setup happens.
			_listBrowserSmartPart = SmartPartManager.AddNewSmartPart<IListBrowserSmartPart>(null, Controller.WorkItem);
			if (_listBrowserSmartPart != null)
			{
				Grid = _listBrowserSmartPart.PlatformGrid as ExtendedGrid;
				if (Grid != null)
				{
					Grid.OwnerWorkItem = Controller.WorkItem;
					Grid.DataSource = bindingSourceDataItemsCollection;

					// Removing before adding keeps exactly one subscription to each event.
					Grid.SelectionChanged -= ExtendedGridSelectionChanged;
					Grid.SelectionChanged += ExtendedGridSelectionChanged;

					Grid.DoubleClickSelectedRow -= GridDoubleClickSelectedRow;
					Grid.DoubleClickSelectedRow += GridDoubleClickSelectedRow;

					// Fixing tab functionality for Grid
					this.TabIndex = Grid.TabIndex = 0;

					// Makes the grid select the first row on binding; OnLoad's idle handler undoes
					// this when the controller has no preselection.
					Grid.DataSourceChangedOption = DataSourceChangedOptions.SelectFirstRow;

					Grid.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
					Grid.NoDataPrompt = "Keine Daten vorhanden";
					Grid.SingleBand = true;
				}

				deckWorkspaceListBrowser.Show(_listBrowserSmartPart);
			}
		}

		private void ConfigureGrid()
		{
			// The grid is formatted first, then the search columns are set.
			GridPresentation.FormatGrid(Grid);

			SetSearchColumns();
		}

		private void SetSearchColumns()
		{
			if (_listBrowserSmartPart == null)
				return;

			Type dataType = Controller.DataType;

			List<ColumnInfo> columns = new List<ColumnInfo>();
			// All columns are in band 0. An unsupported type leaves the list empty, and the empty
			// arrays are still passed to both search setters.
			if (dataType == typeof(IAktenzeichen))
			{
				columns.Add(new ColumnInfo(0, nameof(IAktenzeichen.ReferenceNumber)));
				columns.Add(new ColumnInfo(0, nameof(IAktenzeichen.Description)));
			}
			else if (dataType == typeof(IPerson))
			{
				columns.Add(new ColumnInfo(0, nameof(IPerson.ShortID)));
				columns.Add(new ColumnInfo(0, nameof(IPerson.Description)));
			}
			else if (dataType == typeof(IEreignis))
			{
				columns.Add(new ColumnInfo(0, nameof(IEreignis.Longname)));
				columns.Add(new ColumnInfo(0, nameof(IEreignis.Shortname)));
			}
			else if (dataType == typeof(ILehrgang))
			{
				columns.Add(new ColumnInfo(0, "ShortID"));
				columns.Add(new ColumnInfo(0, "Description"));
			}
			else
			{
				Tracer.Warning(Namespace.TraceCategory, String.Format("type not supported! {0}", dataType));
			}

			// Simple search and goto search get the same columns, each as its own array.
			_listBrowserSmartPart.SetSimpleSearchColumns(columns.ToArray());
			_listBrowserSmartPart.SetGotoSearchColumns(columns.ToArray());
		}

		private void SetInitialDataItem()
		{
			if (Controller == null)
				return;

			// Goes through the view's SelectedItem setter, which selects the matching row in the
			// grid.
			SelectedItem = Controller.SelectedIIdentifier;

			GridRow selectedGridRow = GetSelectedGridRow();
			if (selectedGridRow != null)
				Grid.ScrollGridRowIntoView(selectedGridRow);
		}

		private GridRow GetSelectedGridRow()
		{
			if (Grid == null || Grid.Selection == null)
			{
				return null;
			}

			// In multi-row modes this returns null, so SelectedItem reads as nothing selected.
			if (Grid.Selection.SelectionMode != GridSelectionMode.SelectSingleRow)
			{
				return null;
			}

			if (Grid.Selection.Rows.Count == 0)
				return null;

			return Grid.Selection.Rows[0];
		}

		private void ButtonOkClick(object sender, EventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { e }))
			{
				// Confirms whatever the controller holds, which is null if the user selected
				// nothing after the default was cleared.
				Controller.ExecuteOk();
			}
		}

		private void ButtonCancelClick(object sender, EventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { e }))
			{
				Controller.ExecuteCancel();
			}
		}

		#endregion

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// First detach (remove) event handler from event
				Application.Idle -= OnClearFirstDefaultSelectionAfterLoaded;

				if (Grid != null)
				{
					Grid.CommandBarHost = null;
					Grid.BodyContextMenuKey = null;

					// Handlers are detached before the data source is cleared, so events raised
					// while the grid unbinds no longer reach the controller.
					Grid.DoubleClickSelectedRow -= GridDoubleClickSelectedRow;
					Grid.SelectionChanged -= ExtendedGridSelectionChanged;
					Grid.DataSource = null;
				}

				// Goes through the Controller setter, which unsubscribes from and disposes the
				// controller.
				Controller = null;

				if (bindingSourceDataItemsController != null)
				{
					bindingSourceDataItemsController.Dispose();
					bindingSourceDataItemsController = null;
				}

				if (bindingSourceDataItemsCollection != null)
				{
					bindingSourceDataItemsCollection.Dispose();
					bindingSourceDataItemsCollection = null;
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private variables

		/// <summary>
		/// Set once in OnLoad and never reset.
		/// </summary>
		private bool _firstCreated;
		private DataItemBrowsingController _controller;
		private IListBrowserSmartPart _listBrowserSmartPart;

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Typed to IAktenzeichen at design time; SetData replaces this with the real item list.
		/// </summary>
		private BindingSource bindingSourceDataItemsCollection;
		private WindowSmartPartInfo windowSmartPartInfo;
		private TableLayoutPanel tableLayoutPanel1;
		private DeckWorkspace deckWorkspaceListBrowser;
		private global::Torderel.Framework.Windows.Controls.HelpButton helpButton1;
		private Button buttonOK;
		private Button buttonCancel;
		/// <summary>
		/// Its DataSource is the controller, set in the Controller setter.
		/// </summary>
		private BindingSource bindingSourceDataItemsController;
		private SmartPartInfoProvider infoProvider;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DataItemsBrowsingView));
			infoProvider = new SmartPartInfoProvider();
			windowSmartPartInfo = new WindowSmartPartInfo();
			tableLayoutPanel1 = new TableLayoutPanel();
			buttonCancel = new Button();
			buttonOK = new Button();
			helpButton1 = new global::Torderel.Framework.Windows.Controls.HelpButton();
			deckWorkspaceListBrowser = new global::Torderel.Framework.Windows.Forms.DeckWorkspace();
			bindingSourceDataItemsCollection = new BindingSource(this.components);
			bindingSourceDataItemsController = new BindingSource(this.components);
			tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(bindingSourceDataItemsCollection)).BeginInit();
			((ISupportInitialize)(bindingSourceDataItemsController)).BeginInit();
			SuspendLayout();
			// 
			// windowSmartPartInfo
			// 
			windowSmartPartInfo.AcceptButton = buttonOK;
			windowSmartPartInfo.CancelButton = buttonCancel;
			windowSmartPartInfo.Description = "";
			windowSmartPartInfo.MaximizeBox = false;
			windowSmartPartInfo.MinimizeBox = false;
			windowSmartPartInfo.MinimumSize = new System.Drawing.Size(400, 250);
			windowSmartPartInfo.Modal = true;
			windowSmartPartInfo.ShowIcon = false;
			windowSmartPartInfo.ShowInTaskbar = false;
			windowSmartPartInfo.Size = new System.Drawing.Size(640, 300);
			windowSmartPartInfo.StartPosition = FormStartPosition.CenterScreen;
			infoProvider.Items.Add(windowSmartPartInfo);
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 7;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanel1.Controls.Add(buttonCancel, 5, 3);
			tableLayoutPanel1.Controls.Add(buttonOK, 3, 3);
			tableLayoutPanel1.Controls.Add(helpButton1, 1, 3);
			tableLayoutPanel1.Controls.Add(deckWorkspaceListBrowser, 1, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Margin = new Padding(0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 5;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
			tableLayoutPanel1.Size = new System.Drawing.Size(640, 300);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// buttonCancel
			// 
			buttonCancel.AutoEllipsis = true;
			buttonCancel.Location = new System.Drawing.Point(550, 262);
			buttonCancel.Margin = new Padding(0);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(80, 23);
			buttonCancel.TabIndex = 3;
			buttonCancel.Text = "Abbrechen";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += ButtonCancelClick;
			// 
			// buttonOK
			// 
			buttonOK.AutoEllipsis = true;
			buttonOK.Location = new System.Drawing.Point(460, 262);
			buttonOK.Margin = new Padding(0);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(80, 23);
			buttonOK.TabIndex = 2;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += ButtonOkClick;
			// 
			// helpButton1
			// 
			helpButton1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			helpButton1.HelpManager = null;
			helpButton1.Image = (System.Drawing.Image)(resources.GetObject("helpButton1.Image"));
			helpButton1.Location = new System.Drawing.Point(10, 262);
			helpButton1.Margin = new Padding(0);
			helpButton1.Name = "helpButton1";
			helpButton1.Size = new System.Drawing.Size(24, 23);
			helpButton1.TabIndex = 1;
			// 
			// deckWorkspaceListBrowser
			// 
			tableLayoutPanel1.SetColumnSpan(deckWorkspaceListBrowser, 5);
			deckWorkspaceListBrowser.Dock = DockStyle.Fill;
			deckWorkspaceListBrowser.Location = new System.Drawing.Point(10, 10);
			deckWorkspaceListBrowser.Margin = new Padding(0);
			deckWorkspaceListBrowser.Name = "deckWorkspaceListBrowser";
			deckWorkspaceListBrowser.Size = new System.Drawing.Size(620, 242);
			deckWorkspaceListBrowser.TabIndex = 0;
			deckWorkspaceListBrowser.TabStop = false;
			deckWorkspaceListBrowser.Text = "deckWorkspace1";
			deckWorkspaceListBrowser.WorkItem = null;
			deckWorkspaceListBrowser.WorkspaceManager = null;
			// 
			// bindingSourceDataItemsCollection
			// 
			bindingSourceDataItemsCollection.DataSource = typeof(IAktenzeichen);
			// 
			// DataItemsBrowsingView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tableLayoutPanel1);
			Margin = new Padding(0);
			Name = "DataItemsBrowsingView";
			Size = new System.Drawing.Size(640, 300);
			tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)(bindingSourceDataItemsCollection)).EndInit();
			((ISupportInitialize)(bindingSourceDataItemsController)).EndInit();
			ResumeLayout(false);
		}

		#endregion

	}
}
