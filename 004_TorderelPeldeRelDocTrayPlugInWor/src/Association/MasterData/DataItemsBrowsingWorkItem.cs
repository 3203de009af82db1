/*
 * Runs a browsing dialog over one list of master data items and returns OK or Cancel. A caller
 * loads one typed list through a Set…DataItems method, which also records the element type, and
 * may set SelectedItem before calling RunDialog. RunDialog matches the selection against the list,
 * resets the result to Cancel and runs the work item, whose OnRunStarted builds a workspace and
 * view and shows them. The view then calls ExecuteOk, ExecuteCancel or CloseDialog, and an OK
 * choice holds only when no OnExecuteSelectIIdentifier listener sets Canceled. The selection,
 * data, element type and result are all kept in the work item's State under the private keys.
 */
using Torderel.Framework;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;
using System;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ActionModel;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ObjectBuilder;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData
{
	#region DataItemsBrowsingWorkItem

	[WorkItem(typeof(IDataItemsBrowsingWorkItem))]
	public sealed class DataItemsBrowsingWorkItem: UIWorkItem, IDataItemsBrowsingWorkItem
	{
		#region Public - Events

		/// <summary>
		/// Raised by ExecuteOk with the current SelectedItem; a handler that sets Canceled keeps
		/// the dialog open and leaves the result unchanged.
		/// </summary>
		public event EventHandler<ExecuteSelectIIdentifierEventArgs> OnExecuteSelectIIdentifier = null;

		#endregion

		#region Fields

		/// <summary>
		/// Keys under which the selection, element type, data list and result are kept in State.
		/// </summary>
		private const string SelectedItemStateKey = "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.SelectedItem";
		private const string DataTypeStateKey = "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.DataType";
		/// <summary>
		/// Shared by all four kinds of list, so each Set…DataItems call overwrites whatever list
		/// was stored before.
		/// </summary>
		private const string DataItemsStateKey = "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.DataItems";
		private const string DialogResultStateKey = "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.DialogResult";

		private IWorkspaceManager _workspaceManager = null;
		private ISmartPartManager _smartPartManager = null;
		private IWorkspace _workspace = null;
		private ISmartPart _smartPart = null;
		private ISettingsManager _settingsManager = null;
		private IActionSourceHost _actionSourceHost = null;

		#endregion

		/// <summary>
		/// A workspace set here before running is used as is: OnRunStarted then creates no
		/// workspace and registers no dependency, but still removes this workspace once Show
		/// returns.
		/// </summary>
		public IWorkspace Workspace
		{
			get { return _workspace; }
			set
			{
				using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, value))
				{
					//setter
					_workspace = value;
				}
			}
		}

		#region Public - Overridden - Methods

		protected override void OnRunStarted()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, (object)this))
			{
				base.OnRunStarted();

				ActionSourceHostCreate();

				Activate();

				// Add as a dependency so views can get to their presenter by going up the chain
				DependencyResolutionLocatorKey dependencyResolutionLocatorKey = null;
				try
				{
					// Only a freshly created workspace is registered as IShellWorkspace, and its
					// key is kept so the finally block can unregister it.
					if (_workspace == null)
					{
						this._workspace = this.WorkspaceManager.AddNewWorkspace("Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.ReferenceNumberBrowsingWorkspace",
							"Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
						dependencyResolutionLocatorKey = base.Workspaces.RegisterDependency(typeof(IShellWorkspace), null, _workspace);
					}

					if (_smartPart == null)
					{
						_smartPart = SmartPartManager.AddNewSmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.MasterData.DataItemsBrowsingView",
							"Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.MasterData.DataItemsBrowsingView", this);

					}
					// Unsubscribing first means the handler is attached only once, even when the
					// same workspace is shown again.
					_workspace.SmartPartClosed -= WorkspaceClosed;
					_workspace.SmartPartClosed += WorkspaceClosed;

					_workspace.Show(_smartPart);
				}
				finally
				{
					// Once Show returns or throws, the view and workspace are removed and the
					// dependency is dropped, so every run builds its own pair.
					ClearWorkspace();
					if (dependencyResolutionLocatorKey != null)
					{
						base.Workspaces.UnregisterDependency(dependencyResolutionLocatorKey);
					}
				}
			}
		}

		protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, (object)this))
			{
				// Assigning null through the private setter afterwards removes the host created in
				// OnRunStarted from the action manager.
				base.OnTerminating(args);
				// Remove the action source host
				ActionSourceHost = null;
			}
		}

		protected override void OnTerminated()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, (object)this))
			{
				// Removes any view or workspace still alive, this time removing the workspace
				// against Parent. It also drops the cached managers, so a later access resolves
				// them again from services.
				base.OnTerminated();
				// removing the view
				if (_smartPart != null)
				{
					SmartPartManager.RemoveSmartPart(_smartPart, this);
					_smartPart = null;
				}

				// removing the workspace
				if (_workspace != null)
				{
					// Remove the workspace if it exists
					WorkspaceManager.RemoveWorkspace(_workspace, Parent);

					_workspace.SmartPartClosed -= WorkspaceClosed;
					_workspace = null;
				}

				// Remove miscellaneous references
				_smartPartManager = null;
				_workspaceManager = null;
			}
		}
		#endregion

		#region - Private - Properties

		/// <summary>
		/// Setter only: replacing a different non-null host first removes the old one from the
		/// action manager, and assigning the same host does nothing.
		/// </summary>
		private IActionSourceHost ActionSourceHost
		{
			set
			{
				using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, (object)this))
				{
					if (_actionSourceHost != value)
					{
						if (_actionSourceHost != null)
						{
							ActionSourceHostRemove();
						}
						_actionSourceHost = value;
					}
				}
			}
		}

		/// <summary>
		/// Creates and activates the host once; later calls while it exists do nothing.
		/// </summary>
		private void ActionSourceHostCreate()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, (object)this))
			{
				if (_actionSourceHost == null)
				{
					_actionSourceHost = ActionManager.AddNewActionSourceHost("Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.ReferenceNumber.Action.ActionSourecHostKey", this);
					_actionSourceHost.IsActive = true;
				}
			}
		}

		private void ActionSourceHostRemove()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, (object)this))
			{
				if (_actionSourceHost != null)
				{
					ActionManager.RemoveActionSourceHost(_actionSourceHost, this);
					_actionSourceHost = null;
				}
			}
		}
		#endregion

		#region Public - Properties

		private IActionManager ActionManager
		{
			get { return base.Services.Get<IActionManager>(true); }
		}

		/// <summary>
		/// Resolved lazily on first use and cached until OnTerminated clears it.
		/// </summary>
		public IWorkspaceManager WorkspaceManager
		{
			get { return _workspaceManager ?? (_workspaceManager = base.Services.Get<IWorkspaceManager>()); }
		}

		/// <summary>
		/// Starts with the injected instance; after OnTerminated nulls it, the next access resolves
		/// it from services.
		/// </summary>
		private ISmartPartManager SmartPartManager
		{
			get
			{
				if (_smartPartManager == null)
				{
					_smartPartManager = base.Services.Get<ISmartPartManager>();
				}
				return _smartPartManager;
			}
		}

		private ISettingsManager SettingsManager { get { return _settingsManager ?? (_settingsManager = base.Services.Get<ISettingsManager>()); } }

		/// <summary>
		/// The setter skips the write when the new value equals the current one by Object.Equals.
		/// RunDialog replaces the value with the matching list instance, or with null.
		/// </summary>
		public IIdentifier SelectedItem
		{
			get { return State[SelectedItemStateKey] as IIdentifier; }
			set
			{
				if (!Object.Equals(value, this.SelectedItem))
				{
					State[SelectedItemStateKey] = value;
				}
			}
		}

		/// <summary>
		/// Element type of the current list, set only by the Set…DataItems methods; GetIdDataList
		/// branches on it.
		/// </summary>
		public Type DataType
		{
			get { return State[DataTypeStateKey] as Type; }
			private set
			{
				if (DataType != value)
				{
					State[DataTypeStateKey] = value;
				}
			}
		}

		/// <summary>
		/// Writes the list only if it differs from the stored one, but always sets DataType, so
		/// passing the same list again still switches the type. Example: after SetPersonDataItems,
		/// GetReferenceNumberDataItems returns null, because the stored IList&lt;IPerson&gt; fails
		/// the as cast.
		/// </summary>
		public void SetReferenceNumberDataItems(IList<IAktenzeichen> value)
		{
			if (!Object.Equals(value, GetReferenceNumberDataItems()))
			{
				State[DataItemsStateKey] = value;
			}
			DataType = typeof(IAktenzeichen);
		}

		public IList<IAktenzeichen> GetReferenceNumberDataItems()
		{
			return State[DataItemsStateKey] as IList<IAktenzeichen>;
		}

		public void SetPersonDataItems(IList<IPerson> value)
		{
			if (!Object.Equals(value, GetPersonDataItems()))
			{
				State[DataItemsStateKey] = value;
			}
			DataType = typeof(IPerson);
		}

		public IList<IPerson> GetPersonDataItems()
		{
			return State[DataItemsStateKey] as IList<IPerson>;
		}

		public void SetCourseOfLectureDataItems(IList<ILehrgang> value)
		{
			if (!Object.Equals(value, GetCourseOfLectureDataItems()))
			{
				State[DataItemsStateKey] = value;
			}
			DataType = typeof(ILehrgang);
		}

		public IList<ILehrgang> GetCourseOfLectureDataItems()
		{
			return State[DataItemsStateKey] as IList<ILehrgang>;
		}

		public void SetOccassionDataItems(IList<IEreignis> value)
		{
			if (!Object.Equals(value, GetOccassionDataItems()))
			{
				State[DataItemsStateKey] = value;
			}
			DataType = typeof(IEreignis);
		}

		public IList<IEreignis> GetOccassionDataItems()
		{

			return State[DataItemsStateKey] as IList<IEreignis>;
		}


		/// <summary>
		/// Falls back to Cancel when nothing is stored or the stored value's text doesn't parse. A
		/// stored DialogResult.OK gives "OK", which parses back to OK.
		/// </summary>
		public DialogResult DialogResult
		{
			get
			{
				DialogResult result = DialogResult.Cancel;
				var state = State[DialogResultStateKey];
				if (state != null)
				{
					if (!Enum.TryParse<DialogResult>(state.ToString(), out result))
					{
						result = DialogResult.Cancel;
					}
				}
				return result;
			}
			set
			{
				State[DialogResultStateKey] = value;
			}
		}
		#endregion

		#region public - Contructors
		/// <summary>
		/// Built by the object builder, which supplies the smart part manager as a service
		/// dependency.
		/// </summary>
		[InjectionConstructor]
		public DataItemsBrowsingWorkItem([ServiceDependency] ISmartPartManager smartPartManager)
		{
			_smartPartManager = smartPartManager;
		}
		#endregion

		#region - Events

		/// <summary>
		/// Runs when the workspace reports a closed smart part. ClearWorkspace skips fields that
		/// are already null, so a later cleanup in the finally block or in OnTerminated does
		/// nothing more.
		/// </summary>
		private void WorkspaceClosed(object sender, WorkspaceEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, sender, e))
			{
				ClearWorkspace();
			}
		}

		#endregion

		#region - Private - Methods

		/// <summary>
		/// Removes the view, then the workspace, nulling each field so repeat calls are harmless.
		/// </summary>
		private void ClearWorkspace()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this))
			{
				if (_smartPart != null)
				{
					SmartPartManager.RemoveSmartPart(_smartPart, this);
					_smartPart = null;
				}
				if (_workspace != null)
				{
					// Remove the workspace if it exists
					WorkspaceManager.RemoveWorkspace(_workspace, this);
					_workspace = null;
				}
			}
		}

		/// <summary>
		/// Copies the typed list chosen by DataType into a new List&lt;IIdentifier&gt;, so the
		/// result never aliases stored state. An unsupported or null DataType logs a warning, and a
		/// missing list yields an empty list rather than null.
		/// </summary>
		private IList<IIdentifier> GetIdDataList()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this))
			{
				IList<IIdentifier> result = null;
				Type type = DataType;
				if (type == typeof(IAktenzeichen))
				{
					IList<IAktenzeichen> aktenzeichenList = GetReferenceNumberDataItems();
					if (aktenzeichenList != null)
					{
						result = new List<IIdentifier>(aktenzeichenList);
					}
				}
				else if (type == typeof(IPerson))
				{
					IList<IPerson> personList = GetPersonDataItems();
					if (personList != null)
					{
						result = new List<IIdentifier>(personList);
					}
				}
				else if (type == typeof(IEreignis))
				{
					IList<IEreignis> ereignisList = GetOccassionDataItems();
					if (ereignisList != null)
					{
						result = new List<IIdentifier>(ereignisList);
					}
				}
				else if (type == typeof(ILehrgang))
				{
					IList<ILehrgang> lehrgangList = GetCourseOfLectureDataItems();
					if (lehrgangList != null)
					{
						result = new List<IIdentifier>(lehrgangList);
					}
				}
				else
				{
					Tracer.Warning(Namespace.TraceCategory, string.Format("type not supported! {0}", type));
				}
				if (result == null)
				{
					result = new List<IIdentifier>(0);
				}
				return result;
			}
		}

		/// <summary>
		/// Matches the preset selection by ordinal ID string comparison against the current list.
		/// Example: a selected item with ID "7" becomes the list's own item with ID "7". With no
		/// match, or with no selection, SelectedItem becomes null.
		/// </summary>
		private void SetData()
		{
			var selectedItem = SelectedItem;
			var idDataList = GetIdDataList();
			IIdentifier foundItem = null;
			if (idDataList != null && selectedItem != null)
			{
				string selectedItemId = selectedItem.ID;
				foreach (var item in idDataList)
				{
					if (selectedItemId == item.ID)
					{
						foundItem = item;
						break;
					}
				}
			}
			SelectedItem = foundItem;
		}
		#endregion

		#region Public - Methods

		/// <summary>
		/// Resetting to Cancel first makes any close without a successful ExecuteOk report Cancel.
		/// SetData runs before Run, so the selection already refers to a list item when the dialog
		/// starts.
		/// </summary>
		public DialogResult RunDialog()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this))
			{
				DialogResult = DialogResult.Cancel;

				SetData();

				Run();

				return DialogResult;
			}
		}

		/// <summary>
		/// Closes the view only while both the workspace and the view exist; the result stays
		/// Cancel.
		/// </summary>
		public void ExecuteCancel()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this))
			{
				DialogResult = DialogResult.Cancel;

				//Close Workspace
				if (_workspace != null && _smartPart != null)
				{
					Workspace.Close(_smartPart);
				}
			}
		}

		/// <summary>
		/// On a veto nothing changes: the result stays as it was and the view stays open.
		/// </summary>
		public void ExecuteOk()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this))
			{
				if (ExecuteIIdentifierNumber())
				{
					DialogResult = DialogResult.OK;

					//Close Workspace
					if (_workspace != null && _smartPart != null)
					{
						Workspace.Close(_smartPart);
					}
				}
			}
		}

		/// <summary>
		/// Without subscribers the choice is accepted. All handlers share one args object, so the
		/// Canceled value left by the last handler decides. The selection is passed both to the
		/// constructor and to Identifier.
		/// </summary>
		private bool ExecuteIIdentifierNumber()
		{
			if (OnExecuteSelectIIdentifier != null)
			{
				var args = new ExecuteSelectIIdentifierEventArgs(this.SelectedItem)
				{
					Identifier = this.SelectedItem
				};
				OnExecuteSelectIIdentifier(this, args);
				return (!args.Canceled);
			}
			return true;
		}

		/// <summary>
		/// Settings are written only while a workspace exists, before the view is closed; the
		/// result is left unchanged.
		/// </summary>
		public void CloseDialog()
		{
			using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this))
			{
				// closing the workspace
				if (_workspace != null)
				{
					SettingsManager.WriteAllSettings();

					// closing the view
					if (_smartPart != null)
					{
						Workspace.Close(_smartPart);
					}
				}
			}
		}
		#endregion
	}
	#endregion
}
