/*
 * Serves as the base for extenders attached to an association mask presentation. It holds the work
 * item and the presentation, resolves the type catalog, validation manager and mask configuration
 * manager lazily from the work item's services, and lets derived classes raise PropertyChanged.
 * Validate asks the mask configuration which controls are mandatory, runs the validation manager
 * against this instance for each of them and collects the results.
 */
using System.Windows.Forms;

using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender;
using System.ComponentModel;
using Torderel.Framework.PresentationModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.Extender
{
	public class AssociationExtenderBase
	{
		#region Fields

		/// <summary>
		/// Source of all services; set once in the constructor.
		/// </summary>
		protected readonly WorkItem WorkItem;

		#endregion
		#region Protected - Properties

		private ITypeCatalog _typeCatalog;
		protected ITypeCatalog TypeCatalog{
			get { return _typeCatalog ?? (_typeCatalog = WorkItem.Services.Get<ITypeCatalog>(true)); }
		}


		private IValidationManager _validationManager;
		protected IValidationManager ValidationManager{
			get { return _validationManager ?? (_validationManager = WorkItem.Services.Get<IValidationManager>()); }
		}


		private IMaskConfigurationManager _maskConfigurationManager;
		internal IMaskConfigurationManager MaskConfigurationManager{
			get { return _maskConfigurationManager ?? (_maskConfigurationManager = WorkItem.Services.Get<IMaskConfigurationManager>()); }
		}
		#endregion
		#region Protected - Constructors
		public AssociationExtenderBase(WorkItem workItem, AssociationMaskPresentation associationMaskPresentation)
		{
			this.WorkItem = workItem;
			this.AssociationMaskPresentation = associationMaskPresentation;
		}
		#endregion


		protected AssociationMaskPresentation AssociationMaskPresentation
		{
			get;
			set;
		}
		#region Public - Events
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		#region Protected - Methods
		/// <summary>
		/// Copies the handler to a local first, so a handler removed by another thread between the
		/// check and the call can't cause a null call.
		/// </summary>
		protected void FirePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler refPropertyChanged = this.PropertyChanged;
			refPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		/// <summary>
		/// Shown by default; derived extenders can override this.
		/// </summary>
		public virtual bool Visible
		{
			get { return true; }
		}

		/// <summary>
		/// Returns an empty collection when no configuration exists for the mask part and key.
		/// </summary>
		protected IValidationResultCollection Validate(string maskPart, string configurationKey, ConfirmConfigurationValue confirmConfigurationValue, string validationRuleset)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				IValidationResultCollection validationResults = ValidationManager.CreateNewValidationResultCollection();
				IAvailableMaskConfiguration maskConfiguration = MaskConfigurationManager.GetConfiguration(maskPart, configurationKey);

				if (maskConfiguration != null)
				{
					IList<string> controlsMandatatoryList = MaskConfigurationManager.GetMandatoryControls(maskConfiguration, confirmConfigurationValue);
					// First pass validates every mandatory control and discards the results.
					foreach (string controlName in controlsMandatatoryList)
					{
						ValidationManager.Validate(this, new ValidationParameters(controlName));
					}
					var validationResultList = new List<IValidationResult>();
					// Second pass validates again only the controls that have a ruleset under
					// validationRuleset, and only those results are returned; mandatory controls
					// without one add nothing.
					foreach (string controlName in controlsMandatatoryList)
					{
						if (ValidationManager.ValidationInformation[validationRuleset].Rulesets.ContainsKey(controlName))
						{
							foreach (IValidationResult validationResult in ValidationManager.Validate(this, new ValidationParameters(controlName)))
							{
								validationResultList.Add(validationResult);
							}
						}
					}
					validationResults.AddRange(validationResultList);
				}
				return validationResults;
			}
		}
	}
}
