/*
 * Holds the company mask's share of workflow state. Three State-attributed properties hold the
 * mask presentation, the validation results and the business partner list, and their StateChanged
 * handlers copy new values into them on the user interface thread. Each setter raises
 * PropertyChanged with a state-key name that the view switches on. The command bar host and the
 * global settings are fetched lazily from WorkItem services and cached.
 * FireHighlightingRelevantMemberLeaved publishes a globally scoped topic event carrying the key of
 * the field that was left.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Validation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
	/// <summary>
	/// Controller of the BusinessClasses.
	/// </summary>
	public sealed class CompanyMaskController : Controller, INotifyPropertyChanged
	{
		private ICompanyMaskPresentation companyMaskPresentation;
		private IValidationResultCollection validationResults;
		private ICommandBarHost commandBarHost;
		/// <summary>
		/// Stays null until GlobalSettings is first read, then caches that result.
		/// </summary>
		private GlobalSettings globalSettings = null;
		private BindingList<IDmsBaseField> businessPartners;

		/// <summary>
		/// Gets the commandbar host.
		/// </summary>
		/// <value>The commandbar host.</value>
		public ICommandBarHost CommandbarHost
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					// Looked up on first access and cached, so WorkItem and its ICommandBarManager
					// service must be available by then.
					if (this.commandBarHost == null)
					{
						ICommandBarManager commandBarManager = base.WorkItem.Services.Get<ICommandBarManager>();
						this.commandBarHost = commandBarManager.GetHost("PeldeRel.Dokumentekorb.CommandbarHost.Shell", base.WorkItem);
					}
					Tracer.SetMethodReturnValue(commandBarHost);
					return commandBarHost;
				}
			}
		}

		/// <summary>
		/// Gets the global settings.
		/// </summary>
		/// <value>The global settings.</value>
		public GlobalSettings GlobalSettings
		{
			get
			{
				// The ?? assignment caches the first result, so later reads return the same object
				// without asking the settings manager again.
				return this.globalSettings ?? (this.globalSettings = base.WorkItem.Services.Get<ISettingsManager>().ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings", false, NotPresentBehavior.Create));
			}
		}

		/// <summary>
		/// Gets or sets the index mask presentation.
		/// </summary>
		/// <value>The index mask presentation.</value>
		[State("PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation")]
		public ICompanyMaskPresentation CompanyMaskPresentation
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(this.companyMaskPresentation);
					return this.companyMaskPresentation;
				}
			}
			set
			{
				using (Tracer.TraceMethod(value))
				{
					this.companyMaskPresentation = value;
					// The name raised is IndexMaskPresentation, not the CompanyMaskPresentation
					// state key above. The view matches this exact name to call SetBindings, so
					// changing it stops the view from rebinding.
					FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation");
				}
			}
		}

		/// <summary>
		/// Gets or sets the last validation results.
		/// </summary>
		/// <value>The validation results.</value>
		[State("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults")]
		public IValidationResultCollection ValidationResults
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(this.validationResults);
					return this.validationResults;
				}
			}
			set
			{
				using (Tracer.TraceMethod(value))
				{
					this.validationResults = value;
					// The view shows the new results through its error provider presentation when
					// it receives this name.
					FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults");
				}
			}
		}


		/// <summary>
		/// Called when the state <see cref="ICompanyMaskPresentation"/> changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
		[StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation", ThreadOption = ThreadOption.UserInterface)]
		public void OnIndexMaskPresentationChanged(object sender, StateChangedEventArgs e)
		{
			using (Tracer.TraceMethod(sender, e))
			{
				// The value is cast with as, so a value of another type or null clears the
				// presentation and still raises PropertyChanged.
				if (e != null)
				{
					this.CompanyMaskPresentation = e.NewValue as ICompanyMaskPresentation;
				}
			}
		}

		/// <summary>
		/// Called when the state <see cref="IValidationResultCollection"/> changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
		[StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults", ThreadOption = ThreadOption.UserInterface)]
		public void OnValidationResultsChanged(object sender, StateChangedEventArgs e)
		{
			using (Tracer.TraceMethod(sender, e))
			{
				if (e != null)
				{
					// Same pattern as above: a value that is not an IValidationResultCollection
					// sets null, which still notifies the view.
					this.ValidationResults = e.NewValue as IValidationResultCollection;
				}
			}
		}

		/// <summary>
		/// Called when the businesspartner changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Torderel.Framework.StateModel.StateChangedEventArgs"/> instance containing the event data.</param>
		[StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding", ThreadOption = ThreadOption.UserInterface)]
		public void OnBusinessPartnerBindingChanged(object sender, StateChangedEventArgs e)
		{
			using (Tracer.TraceMethod(sender, e))
			{
				if (e != null)
				{
					// A new value that is not a BindingList of IDmsBaseField stores null.
					this.BusinessPartners = e.NewValue as BindingList<IDmsBaseField>;
				}
			}
		}

		/// <summary>
		/// Gets or sets the businesspartner.
		/// </summary>
		/// <value>The numbers of the businesspartner.</value>
		[State("PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding")]
		public BindingList<IDmsBaseField> BusinessPartners
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(businessPartners);
					return businessPartners;
				}
			}
			set
			{
				using (Tracer.TraceMethod(value))
				{
					businessPartners = value;
					// The view's handler has no case for this name, so only other PropertyChanged
					// listeners react to it.
					FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding");
				}
			}
		}
		#region INotifyPropertyChanged Members
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Fires the property changed event.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		private void FirePropertyChanged(string propertyName)
		{
			using (Tracer.TraceMethod(propertyName))
			{
				// Copied to a local so that a listener removed concurrently cannot null the
				// delegate between the check and the call.
				PropertyChangedEventHandler property = this.PropertyChanged;
				if (property != null)
				{
					property(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
		#endregion

		/// <summary>
		/// Occurs when a highlighting relevant member is left.
		/// </summary>
		[EventPublication("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberLeaved", PublicationScope.Global)]
		public event EventHandler<DataEventArgs<string>> HighlightingRelevantMemberLeaved;

		/// <summary>
		/// Fires the HighlightingRelevantMemberLeaved event.
		/// </summary>
		/// <param name="sourceKey">Key of the source object.</param>
		public void FireHighlightingRelevantMemberLeaved(string sourceKey)
		{
			using (Tracer.TraceMethod(sourceKey))
			{
				// A null or empty key publishes nothing, so subscribers always receive a non-empty
				// key.
				if(!String.IsNullOrEmpty(sourceKey))
				{
					EventHandler<DataEventArgs<string>> eventHighlightingRelevantMemberLeaved = this.HighlightingRelevantMemberLeaved;
					if (eventHighlightingRelevantMemberLeaved != null)
					{
						eventHighlightingRelevantMemberLeaved(this, new DataEventArgs<string>(sourceKey));
					}
				}
			}
		}
	}
}
