/*
 * Provides the shared base for the company-area extenders: it holds the UI work item and the mask
 * presentation passed in at construction, and resolves each service from the work item's service
 * collection on first use, caching it in a private field. Derived extenders raise change
 * notifications through FirePropertyChanged, toggle Visible to show or hide themselves, and call
 * Validate with their mask part, configuration key, confirmation delegate and ruleset name to get
 * the results for their configured mandatory fields. Every service property depends on workItem,
 * so the constructor must receive a usable work item before any of them is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	/// <summary>
	/// Basisklasse der Steuerungserweiterungen für die Dokumentensteuerung Firmenbereich.
	/// </summary>
	public class ExtenderBase
	{
		#region Fields

		/// <summary>
		/// Trace category of the extenders.
		/// </summary>
		protected static readonly string TraceCategory = Globals.TraceCategory;

		/// <summary>
		/// Repräsentiert den UI Work Item der Modulsitzung.
		/// </summary>
		protected readonly UIWorkItem workItem;

		/// <summary>
		/// Enthält indirekt die Typen der Shell
		/// </summary>
		private ITypeCatalog typeCatalog;
		/// <summary>
		/// Enthält indirekt den Dienst zur clientseitigen Gültigkeitsprüfung.
		/// </summary>
		private IValidationManager validationManager;

		/// <summary>
		/// <see cref="IMaskConfigurationManager"/> 
		/// </summary>
		private IMaskConfigurationManager maskConfigurationManager;
		/// <summary>
		/// <see cref="ICompanyConfigurationManager"/> 
		/// </summary>
		private ICompanyConfigurationManager companyConfigurationManager;
		/// <summary>
		/// <see cref="IEmployeeDataAccess"/>
		/// </summary>
		private IEmployeeDataAccess employeeDataAccess;
		/// <summary>
		/// Gibt an, ob die Erweiterung für die Benutzeroberfläche aktiviert ist.
		/// </summary>
		private bool visible;
		/// <summary>
		/// <see cref="IDmsDataAccess"/> 
		/// </summary>
		private IDmsDataAccess dmsDataAccess;
		/// <summary>
		/// <see cref="IDocTrayAutomationManager"/> 
		/// </summary>
		private IDocTrayAutomationManager docTrayAutomationManager;
		/// <summary>
		/// <see cref="IDocTrayViewerManager"/> 
		/// </summary>
		private IDocTrayViewerManager docTrayViewerManager;

		/// <summary>
		/// <see cref="PeaManager"/> 
		/// </summary>
		private IPeaManager peaManager;
		/// <summary>
		/// <see cref="CompanyLookUpTableManager"/> 
		/// </summary>
		private ICompanyLookUpTableManager companyLookUpTableManager;

		#endregion

		#region Properties

		/// <summary>
		/// Die Typen der Shell.
		/// </summary>
		protected ITypeCatalog TypeCatalog => typeCatalog ?? (typeCatalog = workItem.Services.Get<ITypeCatalog>(true));

		/// <summary>
		/// Ruft den Dienst zur clientseitigen Gültigkeitsprüfung ab.
		/// </summary>
		protected IValidationManager ValidationManager
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					// The getter reads the cached field first and queries the service collection
					// only while the field is still null, so a lookup that returns null is
					// repeated on the next access.
					return Tracer.TraceMethodReturnValue(validationManager ?? (validationManager = this.workItem.Services.Get<IValidationManager>()));
				}
			}
		}
		/// <summary>
		/// Ruft den <see cref="IDmsDataAccess"/> ab.
		/// </summary>
		protected IDmsDataAccess DmsDataAccess
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					// Uses the same lazy lookup as the other service properties; the first read
					// stores the service, and later reads return the stored instance.
					return Tracer.TraceMethodReturnValue(this.dmsDataAccess ?? (this.dmsDataAccess = this.workItem.Services.Get<IDmsDataAccess>()));
				}
			}
		}
		/// <summary>
		/// Ruft den <see cref="ICompanyLookUpTableManager"/> ab.
		/// </summary>
		protected ICompanyLookUpTableManager CompanyLookUpTableManager
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					return Tracer.TraceMethodReturnValue(this.companyLookUpTableManager ?? (this.companyLookUpTableManager = this.workItem.Services.Get<ICompanyLookUpTableManager>()));
				}
			}
		}
		/// <summary>
		/// Ruft den IEmployeeDataAccess ab.
		/// </summary>
		protected IEmployeeDataAccess EmployeeDataAccess
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					return Tracer.TraceMethodReturnValue(this.employeeDataAccess ?? (this.employeeDataAccess = this.workItem.Services.Get<IEmployeeDataAccess>()));
				}
			}
		}

		/// <summary>
		/// Ruft den <see cref="ICompanyConfigurationManager"/> ab.
		/// </summary>
		protected ICompanyConfigurationManager CompanyConfigurationManager => companyConfigurationManager ?? (companyConfigurationManager = workItem.Services.Get<ICompanyConfigurationManager>(true));

		/// <summary>
		/// Ruft den <see cref="IMaskConfigurationManager"/> ab.
		/// </summary>
		internal IMaskConfigurationManager MaskConfigurationManager
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					return Tracer.TraceMethodReturnValue(this.maskConfigurationManager ?? (this.maskConfigurationManager = this.workItem.Services.Get<IMaskConfigurationManager>()));
				}
			}
		}
		/// <summary>
		/// Ruft den <see cref="IDocTrayAutomationManager"/> ab.
		/// </summary>
		protected IDocTrayAutomationManager DocTrayAutomationManager
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					return Tracer.TraceMethodReturnValue(this.docTrayAutomationManager ?? (this.docTrayAutomationManager = this.workItem.Services.Get<IDocTrayAutomationManager>()));
				}
			}
		}
		/// <summary>
		/// Ruft den <see cref="IDocTrayViewerManager"/> ab.
		/// </summary>
		protected IDocTrayViewerManager DocTrayViewerManager => docTrayViewerManager ?? (docTrayViewerManager = workItem.Services.Get<IDocTrayViewerManager>(true));
		/// <summary>
		/// Ruft den <see cref="IPeaManager"/> ab.
		/// </summary>
		protected IPeaManager PeaManager => peaManager ?? (peaManager = workItem.Services.Get<IPeaManager>(true));

		/// <summary>
		/// Ruft den <see cref="CompanyMaskPresentation"/> ab.
		/// </summary>
		protected CompanyMaskPresentation CompanyMaskPresentation { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der Erweiterung.
		/// </summary>
		public ExtenderBase(UIWorkItem workItem, CompanyMaskPresentation companyMaskPresentation)
		{
			// The work item is stored before anything else because every lazily resolved service
			// property reads it on first access.
			this.workItem = workItem;
			CompanyMaskPresentation = companyMaskPresentation;
		}

		#endregion

		#region Events

		/// <summary>
		/// Benachrichtigt Konsumenten über Änderungen in Eigenschaften.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Methoden

		#region Events

		/// <summary>
		/// Löst das Ereignis "PropertyChanged" aus.
		/// </summary>
		/// <param name="propertyName"></param>
		protected void FirePropertyChanged(string propertyName)
		{
			// Copying the delegate into a local means a handler removed between the null check and
			// the call cannot cause a null invocation.
			var handler = this.PropertyChanged;
			handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#endregion

		#region IExtenderState

		/// <summary>
		/// Ruft den Wert ab, der angibt, ob die Erweiterung für die Benutzeroberfläche aktiviert ist.
		/// </summary>
		/// <returns>true, wenn dem Anwendender diese Erweiterung noch zur Bearbeitung angezeigt werden soll; andernfalls false.</returns>
		public virtual bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				// The event fires only when the value actually changes, so setting the same value
				// again notifies no one.
				if (value != visible)
				{
					visible = value;
					this.FirePropertyChanged("Visible");
				}
			}
		}
		#endregion

		/// <summary>
		/// Führt die Gültigkeitsprüfung aller Attribute durch
		/// </summary>
		/// <param name="maskPart">Die zur prüfende Maskenpart</param>
		/// <param name="configurationKey">Der Konfigurationsschlüssel</param>
		/// <param name="confirmConfigurationValue">Das implementierte Bestätigungsobjekt</param>
		/// <param name="validationRuleset">Die zur prüfende Validationsruleset</param>
		protected IValidationResultCollection Validate(string maskPart, string configurationKey, ConfirmConfigurationValue confirmConfigurationValue, string validationRuleset)
		{
			using (Tracer.TraceMethod())
			{
				// An empty collection is created first, so callers always get a collection back,
				// even when no mask configuration exists.
				var results = ValidationManager.CreateNewValidationResultCollection();

				// The configuration is looked up by mask part together with key; when no match is
				// found, no field is checked and the empty collection is returned.
				var view = MaskConfigurationManager.GetConfiguration(maskPart, configurationKey);

				if (view != null)
				{
					//Mandatory
					var mandatoryList = MaskConfigurationManager.GetMandatoryControls(view, confirmConfigurationValue);

					//Alle als Pflichtfelder konfiguriert Atribute bereits initialisieren, damit die
					//permanente Pflichtfeldprüfung in den Validation Rulesets amch greift
					foreach (var mandatoryItem in mandatoryList)
					{
						// The results of this first pass are discarded; the pass only runs
						// validation once for every mandatory attribute on this instance,
						// including attributes outside the ruleset used below.
						ValidationManager.Validate(this, new ValidationParameters(mandatoryItem));
					}

					//Atribute validieren, nur die im jeweiligen Ruleset verwendeten
					//Dodurch nur in UI Validierung
					results.AddRange(mandatoryList.Where(mandatoryItem => ValidationManager.ValidationInformation[validationRuleset].Rulesets.ContainsKey(mandatoryItem))
						.Select(mandatoryItem => ValidationManager.Validate(this, new ValidationParameters(mandatoryItem)))
						.SelectMany(mandatoryValidationResults => mandatoryValidationResults, (mandatoryValidationResults, result) => result).ToList());
				}

				return results;
			}
		}

		/// <summary>
		/// Accepts every rule-driven value; the company extenders set nothing by rule themselves.
		/// </summary>
		public bool SetValueByRule(string property, object value)
		{
			return true;
		}

		/// <summary>
		/// The company extenders read their configuration when their lists refresh.
		/// </summary>
		public void DetermineConfigurationAndVisibility()
		{
		}

		/// <summary>
		/// Lets every message be shown.
		/// </summary>
		public bool ConfirmMessageDisplay(IMessageObject messageObject)
		{
			return true;
		}
	}
}
