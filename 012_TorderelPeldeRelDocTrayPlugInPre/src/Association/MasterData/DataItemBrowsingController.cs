/*
 * Holds the selection state of the master-data browsing dialog and passes OK and Cancel on to the
 * work item. DataType and SelectedIIdentifier are bound to framework state keys. Setting
 * SelectedIIdentifier also writes the value to the work item's SelectedItem. OnStateChanged takes
 * incoming state changes, updates the field without writing back, and raises PropertyChanged with
 * the full state key as the property name. The view matches on that same key string, so the two
 * must stay identical.
 */
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ObjectBuilder;
using System;
using System.ComponentModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.EventModel;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.MasterData
{

	/// <summary>
	/// Controller class for the DataItemsBrowsingView.
	/// </summary>
	public sealed class DataItemBrowsingController : Controller, INotifyPropertyChanged, IDisposable
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DataItemBrowsingController"/> class.
		/// </summary>
		[InjectionConstructor]
		public DataItemBrowsingController()
		{
		}

		#endregion

		#region Internal properties

		/// <summary>
		/// Null when WorkItem does not implement IDataItemsBrowsingWorkItem; the
		/// SelectedIIdentifier setter checks for this, while ExecuteOk and ExecuteCancel call it
		/// directly.
		/// </summary>
		internal IDataItemsBrowsingWorkItem DataItemsBrowsingWorkItem
		{
			get { return WorkItem as IDataItemsBrowsingWorkItem; }
		}

		#endregion

		#region State properties

		/// <summary>
		/// Specifies the current data type to browse.
		/// </summary>
		[State("Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.DataType")]
		public Type DataType
		{
			// The view reads this only during its one-time OnLoad, to choose the title, the data
			// source and the search columns.
			get { return _dataType; }

			set { _dataType = value; }
		}

		/// <summary>
		/// Gets or sets SelectedIIdentifier.
		/// </summary>
		[State("Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.SelectedItem")]
		public IIdentifier SelectedIIdentifier
		{
			get
			{
				return _selectedIIdentifier;
			}
			set
			{
				// Reference comparison, so assigning the same item again does not write to the
				// work item a second time.
				if (_selectedIIdentifier != value)
				{
					_selectedIIdentifier = value;

					if (DataItemsBrowsingWorkItem != null)
					{
						DataItemsBrowsingWorkItem.SelectedItem = _selectedIIdentifier;
					}
				}
			}
		}

		#endregion

		#region State methods

		/// <summary>
		/// Runs on the UI thread because of ThreadOption.UserInterface, so handlers of
		/// PropertyChanged may touch controls.
		/// </summary>
		[StateChanged("Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.SelectedItem", ThreadOption.UserInterface)]
		public void OnStateChanged(object sender, StateChangedEventArgs e)
		{
			Guard.ArgumentNotNull(e, "e");

			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { sender, e }))
			{
				string key = e.Key;

				switch (key)
				{
					case "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData.BrowseDataItem.StateKeys.SelectedItem":
						// Writes the field directly rather than the property, so a value coming
						// from state is not pushed back to the work item.
						_selectedIIdentifier = e.NewValue as IIdentifier;
						break;
				}

				// The handler is copied to a local before the null check. The event is raised for
				// whatever key arrives, not only the one handled in the switch.
				var handler = this.PropertyChanged;
				if (handler == null)
					return;

				handler(this, new PropertyChangedEventArgs(e.Key));
			}
		}

		#endregion

		#region Public methods

		public void ExecuteOk()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				DataItemsBrowsingWorkItem.ExecuteOk();
			}
		}

		public void ExecuteCancel()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				DataItemsBrowsingWorkItem.ExecuteCancel();
			}
		}

		#endregion

		#region Implementation of IDisposable

		public void Dispose()
		{
			// Drops all subscribers and the selection but leaves the work item untouched; the view
			// calls this when it replaces or releases its controller.
			PropertyChanged = null;
			_selectedIIdentifier = null;
		}

		#endregion

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Private fields.

		private IIdentifier _selectedIIdentifier = null;
		private Type _dataType;

		#endregion
	}
}
