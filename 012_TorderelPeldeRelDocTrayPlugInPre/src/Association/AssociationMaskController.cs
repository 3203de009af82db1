/*
 * Holds the association tab's part of the shared mask state. The mask presentation and the
 * validation results arrive through state-changed handlers, are stored in fields and are
 * re-announced through PropertyChanged so that bindings on the controller refresh. Global settings
 * and the toolbar host are fetched lazily from the work item's services on first read and cached
 * for the controller's lifetime.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
	#pragma warning restore 1591

	/// <summary>
	/// Controller der Register Verbund.
	/// </summary>
	/// <remarks/>
	public sealed class AssociationMaskController : Controller, INotifyPropertyChanged
	{
		#region Membervariables

		/// <summary>
		/// Written by the AssociationMaskPresentation setter, which raises PropertyChanged every
		/// time, even when the value is unchanged.
		/// </summary>
		private IAssociationMaskPresentation associationMaskPresentation;

		private IValidationResultCollection validationResults;

		private ICommandBarHost commandBarHost;

		/// <summary>
		/// Cache behind GlobalSettings. The enterprise settings are read only on first access; if
		/// that read returns null, the field stays null and the next access reads again.
		/// </summary>
		private GlobalSettings globalSettings;

		#endregion

		#region Öffentliche Eigenschaften

		/// <summary>
		/// Gets or sets the AssociationMaskPresentation
		/// </summary>
		/// <remarks/>
		[State("PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation")]
		public IAssociationMaskPresentation AssociationMaskPresentation
		{
			get
			{
				return associationMaskPresentation;
			}
			set
			{
				associationMaskPresentation = value;
				FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation");
			}
		}

		/// <summary>
		/// Gets the <see cref="GlobalSettings"/>.
		/// </summary>
		/// <remarks/>
		public GlobalSettings GlobalSettings
			=> this.globalSettings
			?? (this.globalSettings = this.WorkItem.Services.Get<ISettingsManager>().ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings"));

		/// <summary>
		/// Gets the ValidationResults
		/// </summary>
		/// <remarks/>
		[State("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults")]
		public IValidationResultCollection ValidationResults
		{
			get
			{
				return validationResults;
			}
			set
			{
				validationResults = value;
				// The state key string also serves as the property name in the notification, so
				// listeners must compare against that key rather than against "ValidationResults".
				FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults");
			}
		}

		/// <summary>
		/// Gets der Kommandobalkengastgeber.
		/// </summary>
		/// <remarks/>
		public ICommandBarHost CommandbarHost
		{
			get
			{
				// Resolved once per controller. Later reads return the cached host even if the
				// work item's services change.
				if (this.commandBarHost == null)
				{

					ICommandBarManager commandBarManager =
						this.WorkItem.Services.Get<ICommandBarManager>(true);

					this.commandBarHost = commandBarManager.GetHost(
						"PeldeRel.Dokumentekorb.CommandbarHost.Shell", this.WorkItem);
				}

				return this.commandBarHost;
			}
		}

		#endregion

		#region Eventhandler

		/// <summary>
		/// Eventhandler bei geänderter AssociationMaskPresentation.
		/// </summary>
		/// <remarks/>
		[StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation", ThreadOption.UserInterface)]
		public void OnIndexMaskPresentationChanged(object sender, StateChangedEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, sender, e))
			{
				// A null event argument is ignored, and the previous presentation stays in place.
				if (e != null)
				{
					// The as cast turns a value of any other type into null. That clears the
					// presentation and still raises PropertyChanged through the setter.
					this.AssociationMaskPresentation = e.NewValue as IAssociationMaskPresentation;
				}
			}
		}

		/// <summary>
		/// Eventhandler bei geänderten Validierungsergebnissen.
		/// </summary>
		/// <remarks/>
		[StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults", ThreadOption.UserInterface)]
		public void OnValidationResultsChanged(object sender, StateChangedEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, sender, e))
			{
				if (e != null)
				{
					// Same pattern as above: a new value that is not a validation result
					// collection clears the stored results.
					this.ValidationResults = e.NewValue as IValidationResultCollection;
				}
			}
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <inheritdoc/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Setzt das PropertyChanged Events ab.
		/// </summary>
		/// <param name="propertyName">
		/// Name der Eigenschaft.
		/// </param>
		/// <remarks/>
		private void FirePropertyChanged(string propertyName)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, propertyName))
			{
				// Copying the delegate to a local first means a handler that unsubscribes between
				// the null check and the call cannot cause a NullReferenceException.
				PropertyChangedEventHandler eh = this.PropertyChanged;

				if (eh != null)
				{
					eh(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}

		#endregion
	}
}
#pragma warning restore 1591
