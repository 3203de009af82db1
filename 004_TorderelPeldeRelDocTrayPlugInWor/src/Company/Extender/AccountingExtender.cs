/*
 * Holds the accounting details of an invoice for the company index mask, keeps them in step with
 * the mask's selections, and moves them between index data, archive fields and viewer
 * highlighting. Changes on CompanyMaskPresentation drive it: the filing configuration toggles
 * Visible, a company change reloads the impersonal account, cost centre and cost unit lists, and a
 * business partner change recomputes FibuAccount. The host clears the values with
 * CreateNewIndexData, persists them with StoreIndexData and reloads them with RestoreIndexData,
 * while GetArchiveData maps them onto RE_NR, KOST1_NR and similar fields plus a BEMERKUNG summary.
 * The lookup lists fill only after ConfirmConfigurationValue has enabled their panels, since its
 * flags gate every refresh, and setting the invoice number, amount or date re-highlights matching
 * areas in the viewer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.ProgramPart;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.Automation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.Interface.ExtensionPoints.WorkflowSteps;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Public.Viewer;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Interop;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	/// <summary>
	/// Extender for Accounting in SmartPart AccountingView
	/// </summary>
	[IndexMaskExtender(typeof(AccountingExtender), 2)]
	public sealed class AccountingExtender : ExtenderBase, IAccountingExtender
	{
		#region Fields

		/// <summary>
		/// Backing fields for the public properties; every setter compares against the old value,
		/// so PropertyChanged and highlighting fire only on a real change.
		/// </summary>
		private string invoiceNumber;
		private double? invoiceAmount;
		private DateTime? invoiceDate;

		/// <summary>
		/// The payment target is kept in both forms at once; storeDateOfPaymentAsDate decides which
		/// of them GetArchiveData writes to RE_ZAHLUNGSZIEL.
		/// </summary>
		private DateTime? dateOfPaymentAsDate;
		private string dateOfPaymentAsString;

		/// <summary>
		/// Meant to hold opposite values: the StoreDateOfPaymentAsDate setter writes both, but
		/// setting StoreDateOfPaymentAsString on its own changes only its own flag.
		/// </summary>
		private bool storeDateOfPaymentAsDate;
		private bool storeDateOfPaymentAsString;

		/// <summary>
		/// Each list is created lazily by its getter and filled by its Refresh method; the selected
		/// value is a plain string, so a restored selection need not appear in the list.
		/// </summary>
		private BindingList<IDmsBaseField> costCenters;
		private string selectedCostCenter;

		private string selectedCostUnit;
		private BindingList<IDmsBaseField> costUnits;

		private BindingList<IDmsBaseField> impersonalAccounts;
		private string selectedImpersonalAccount;

		/// <summary>
		/// Derived from the selected business partner's VariantNumber by RefreshFibuAccount, but a
		/// value from RestoreIndexData can overwrite it.
		/// </summary>
		private string fibuAccount;

		/// <summary>
		/// Created on first use by ImpersonalAccountDictionary and handed, together with
		/// ImpersonalAccounts, to every impersonal account refresh, so it is kept across refreshes.
		/// </summary>
		private IDictionary<string, IList<IDmsBaseField>> impersonalAccountDictionary;
		/// <summary>
		/// Backs Visible and therefore IsActive; it starts false, so the extender stays inactive
		/// until the filing configuration matches.
		/// </summary>
		private bool visible;

		#endregion

		/// <summary>
		/// Subscribes to the mask presentation so that filing configuration, company and business
		/// partner changes reach this extender.
		/// </summary>
		public AccountingExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation) : base(workItem, companyMaskPresentation)
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, workItem))
			{
				CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentationPropertyChanged;
			}
		}

		/// <summary>
		/// Never returns null; the dictionary is created once on first access and the same instance
		/// is reused afterwards.
		/// </summary>
		private IDictionary<string, IList<IDmsBaseField>> ImpersonalAccountDictionary
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					if (impersonalAccountDictionary == null)
					{
						impersonalAccountDictionary = new Dictionary<string, IList<IDmsBaseField>>();
					}

					Tracer.SetMethodReturnValue(methodTrace, impersonalAccountDictionary);
					return impersonalAccountDictionary;
				}
			}
		}

        /// <summary>
        /// Panel flags set by ConfirmConfigurationValue from the Enabled configuration; all start
        /// false, and while a flag is false its Refresh method returns without loading anything.
        /// </summary>
        private bool ImpersonalAccountVisible { get; set; }

        private bool CostCenterVisible { get; set; }

        private bool CostUnitVisible { get; set; }

		/// <summary>
		/// Routes mask selection changes: the filing configuration decides visibility, a new
		/// company reloads all lookup tables, and a new business partner only recomputes
		/// FibuAccount. Other property names are ignored.
		/// </summary>
		private void CompanyMaskPresentationPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				case "SelectedFilingConfiguration": 
					// Only the literal configuration name "Rechnungswesen" shows the accounting
					// view; any other value hides it, which also clears highlighting through the
					// Visible setter.
					Visible = CompanyMaskPresentation.SelectedFilingConfiguration == "Rechnungswesen";
                    if (Visible)
                    {
                        // Reloads whenever this event leaves the view visible, so the lists match
                        // the current company; the reload also clears the selections of enabled
                        // panels.
                        RefreshLookUpTables();
                    }

					break;
                case "SelectedCompany":
                    // Runs even while the view is hidden, so the lists are already current when it
                    // becomes visible.
                    RefreshLookUpTables();
                    break;
				case "SelectedBusinessPartner": 
					RefreshFibuAccount();
					break;
			}
		}

        /// <summary>
        /// Gets or sets value, that indicates, whether this instance is active.
        /// </summary>
        public override bool Visible
        {
            get { return visible; }
            // Acts only on a real change; hiding the view resets the viewer highlighting so that
            // marks from this mask do not stay on screen.
            set
            {
                if (value != visible)
                {
                    visible = value;
                    FirePropertyChanged("Visible");

                    if (!value)
                    {
                        DocTrayViewerManager.ResetHighlighting();
                    }
                }
            }
        }

        #region Propertys

        /// <summary>
		/// Gets or sets the invoice number(Rechnungsnummer)
		/// </summary>
		public string InvoiceNumber
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, invoiceNumber);
					return invoiceNumber;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (invoiceNumber != value)
					{
						invoiceNumber = value;
						FirePropertyChanged("InvoiceNumber");
                        // Each change re-runs HighlightMember, which takes a fresh StoreIndexData
                        // snapshot, so the viewer marks the value just entered.
                        HighlightMember();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the invoice amount(Rechnungsbetrag)
		/// </summary>
		public double? InvoiceAmount
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, invoiceAmount);
					return invoiceAmount;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (invoiceAmount != value)
					{
						invoiceAmount = value;
						FirePropertyChanged("InvoiceAmount");
                        // Same re-highlighting as InvoiceNumber; the payment target, account and
                        // cost fields do not trigger it.
                        HighlightMember();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the invoice date(Rechnungsdatum)
		/// </summary>
		public DateTime? InvoiceDate
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, invoiceDate);
					return invoiceDate;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (invoiceDate != value)
					{
						invoiceDate = value;
						FirePropertyChanged("InvoiceDate");
                        HighlightMember();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the date of payment(Zahlungsziel date)
		/// </summary>
		public DateTime? DateOfPaymentAsDate
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, dateOfPaymentAsDate);
					return dateOfPaymentAsDate;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (dateOfPaymentAsDate != value)
					{
						dateOfPaymentAsDate = value;
						FirePropertyChanged("DateOfPaymentAsDate");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the date of payment(Zahlungsziel string)
		/// </summary>
		public string DateOfPaymentAsString
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, dateOfPaymentAsString);
					return dateOfPaymentAsString;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (dateOfPaymentAsString != value)
					{
						dateOfPaymentAsString = value;
						FirePropertyChanged("DateOfPaymentAsString");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether store the date of payment(Zahlungsziel)
		/// as date
		/// </summary>
		public bool StoreDateOfPaymentAsDate
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, storeDateOfPaymentAsDate);
					return storeDateOfPaymentAsDate;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					// Writes both flags and always raises both notifications, even when the value
					// is unchanged; CreateNewIndexData uses this to republish the current choice.
					storeDateOfPaymentAsDate = value;
					StoreDateOfPaymentAsString = !value;

					FirePropertyChanged("StoreDateOfPaymentAsDate");
					FirePropertyChanged("StoreDateOfPaymentAsString");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether store the date of payment(Zahlungsziel)
		/// as string
		/// </summary>
		public bool StoreDateOfPaymentAsString
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, storeDateOfPaymentAsString);
					return storeDateOfPaymentAsString;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					// Changes only this flag and raises no notification; the complementary flag
					// and bound controls are updated only through StoreDateOfPaymentAsDate.
					if (storeDateOfPaymentAsString != value)
					{
						storeDateOfPaymentAsString = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets the impersonal accounts(Sachkonto)
		/// </summary>
		public BindingList<IDmsBaseField> ImpersonalAccounts
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					// The field is assigned before the refresh because RefreshImpersonalAccounts
					// reads ImpersonalAccounts again; with the order reversed the getter would
					// recurse endlessly. While the panel flag is false the new list stays empty.
					if (impersonalAccounts == null)
					{
						impersonalAccounts = new BindingList<IDmsBaseField>();
                        RefreshImpersonalAccounts();
					}

					Tracer.SetMethodReturnValue(methodTrace, impersonalAccounts);
					return impersonalAccounts;
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected impersonal account(Sachkonto)
		/// </summary>
		public string SelectedImpersonalAccount
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, selectedImpersonalAccount);
					return selectedImpersonalAccount;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (selectedImpersonalAccount != value)
					{
						selectedImpersonalAccount = value;
						FirePropertyChanged("SelectedImpersonalAccount");
					}
				}
			}
		}

		/// <summary>
		/// Gets the cost centers
		/// </summary>
		public BindingList<IDmsBaseField> CostCenters
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					if (costCenters == null)
					{
						// Same ordering as ImpersonalAccounts: RefreshCostCenters reads
						// CostCenters, so the field must already be set before it runs.
						costCenters = new BindingList<IDmsBaseField>();
                        RefreshCostCenters();
					}

					Tracer.SetMethodReturnValue(methodTrace, costCenters);
					return costCenters;
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected cost center
		/// </summary>
		public string SelectedCostCenter
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, selectedCostCenter);
					return selectedCostCenter;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (selectedCostCenter != value)
					{
						selectedCostCenter = value;
						FirePropertyChanged("SelectedCostCenter");
					}
				}
			}
		}

		/// <summary>
		/// Gets the cost units
		/// </summary>
		public BindingList<IDmsBaseField> CostUnits
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					if (costUnits == null)
					{
						// Same ordering again: RefreshCostUnits reads CostUnits, so the field is
						// set first.
						costUnits = new BindingList<IDmsBaseField>();
                        RefreshCostUnits();
					}

					Tracer.SetMethodReturnValue(methodTrace, costUnits);
					return costUnits;
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected cost unit
		/// </summary>
		public string SelectedCostUnit
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, selectedCostUnit);
					return selectedCostUnit;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (selectedCostUnit != value)
					{
						selectedCostUnit = value;
						FirePropertyChanged("SelectedCostUnit");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets FiBu account(FiBu-Konto)
		/// </summary>
		public string FibuAccount
		{
			get
			{
				using (IMethodTrace methodTrace = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(methodTrace, fibuAccount);
					return fibuAccount;
				}
			}

			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, value))
				{
					if (fibuAccount != value)
					{
						fibuAccount = value;
						FirePropertyChanged("FibuAccount");
					}
				}
			}
		}

		#endregion

		#region IIndexMaskExtender-Methods

		public string Key
		{
			// Identifies this program part; Validate passes the same string as its first argument.
			get { return "ProgramPart.CompanyAccounting"; }
		}

		public Type SmartPartType
		{
			// Resolved by name from TypeCatalog on every access instead of being referenced as a
			// type directly.
			get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.AccountingView"); }
		}

		/// <summary>
		/// Fixed key that Validate passes to the base validation; the empty setter discards any
		/// assigned value.
		/// </summary>
		public string MaskConfigurationKey
		{
			get { return "445F473F-26E8-4BAA-8BE4-77D72B67C7B0"; }
			set {}
		}

		/// <summary>
		/// Resets every captured value to empty, then recomputes FibuAccount from the currently
		/// selected business partner, so a new document starts with that partner's account instead
		/// of null.
		/// </summary>
		public void CreateNewIndexData()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
				InvoiceNumber = null;
				InvoiceAmount = null;
				InvoiceDate = null;

				DateOfPaymentAsString = null;
				DateOfPaymentAsDate = null;

				SelectedImpersonalAccount = null;
				SelectedCostCenter = null;
				SelectedCostUnit = null;

				FibuAccount = null;
				RefreshFibuAccount();

				// The self-assignment runs the StoreDateOfPaymentAsDate setter, which re-derives
				// StoreDateOfPaymentAsString and raises both notifications, so bound controls
				// resync while the chosen payment-target form carries over to the new document.
				StoreDateOfPaymentAsDate = StoreDateOfPaymentAsDate;
			}
		}

		/// <summary>
		/// Serialises the current values into string pairs under AccountingView.* keys;
		/// RestoreIndexData reads the same keys back, and HighlightMember passes this snapshot to
		/// the automation extenders. Null strings stay null, while a missing invoice date is stored
		/// as an empty string.
		/// </summary>
		public IDictionary<string, string> StoreIndexData()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
				// InvoiceAmount.ToString() yields an empty string when there is no amount and
				// otherwise uses the current culture, which is the same culture double.TryParse
				// uses in RestoreIndexData.
				var indexData = new Dictionary<string, string>
				                {
				                	{"AccountingView.InvoiceNumber", InvoiceNumber},
				                	{"AccountingView.InvoiceAmount", InvoiceAmount.ToString()},
				                	{"AccountingView.InvoiceDate", InvoiceDate.HasValue ? DateTimeHelper.ToDeString(InvoiceDate) : string.Empty},

				                	{"AccountingView.DateOfPaymentAsString", DateOfPaymentAsString},
				                	{"AccountingView.DateOfPaymentAsDate", DateTimeHelper.ToDeString(DateOfPaymentAsDate)},
				                	{"AccountingView.StoreDateOfPaymentAsDate", StoreDateOfPaymentAsDate.ToString()},

				                	{"AccountingView.CostCenter", SelectedCostCenter},
				                	{"AccountingView.CostUnit", SelectedCostUnit},
				                	{"AccountingView.ImpersonalAccount", SelectedImpersonalAccount},

				                	{"AccountingView.FibuAccount", FibuAccount}
				                };

				return indexData;
			}
		}

		public void PrepareRestoreIndexData()
		{}

		/// <summary>
		/// Applies only the keys present and ignores unknown ones, so a partial dictionary updates
		/// only those fields. For most keys an empty or unparsable value leaves the current value
		/// untouched, but InvoiceAmount is cleared unless it parses to a number above zero. Setting
		/// the invoice fields here also triggers highlighting.
		/// </summary>
		public void RestoreIndexData(IDictionary<string, string> indexData)
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this, indexData))
			{
				foreach (string key in indexData.Keys)
				{
					double invoiceAmountValue;
					DateTime dateDate;
					bool boolValue;

					switch (key)
					{
						case "AccountingView.InvoiceNumber":
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								InvoiceNumber = indexData[key];
							}

							break;

						case "AccountingView.InvoiceAmount":
							// Parses with the current culture; "0", "-5" or non-numeric text
							// restore as null rather than keeping the previous amount.
							if (double.TryParse(indexData[key], out invoiceAmountValue) && invoiceAmountValue > 0)
							{
								InvoiceAmount = invoiceAmountValue;
							}
							else
							{
								InvoiceAmount = null;
							}

							break;

						case "AccountingView.InvoiceDate":
							// The DateTime.MinValue check rejects a parsed default date, so such a
							// value leaves InvoiceDate as it was.
							if (DateTimeHelper.TryParse(indexData[key], out dateDate) && dateDate > DateTime.MinValue)
							{
								InvoiceDate = dateDate;
							}

							break;

						case "AccountingView.DateOfPaymentAsString":
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								DateOfPaymentAsString = indexData[key];
							}

							break;

						case "AccountingView.DateOfPaymentAsDate":
							if (DateTimeHelper.TryParse(indexData[key], out dateDate) && dateDate > DateTime.MinValue)
							{
								DateOfPaymentAsDate = dateDate;
							}

							break;

						case "AccountingView.StoreDateOfPaymentAsDate":
							// Goes through the StoreDateOfPaymentAsDate setter, so the string flag
							// is set to the opposite value as well; the "True"/"False" text
							// written by StoreIndexData parses here.
							if (bool.TryParse(indexData[key], out boolValue))
							{
								StoreDateOfPaymentAsDate = boolValue;
							}

							break;

						case "AccountingView.ImpersonalAccount":
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								SelectedImpersonalAccount = indexData[key];
							}

							break;

						case "AccountingView.CostCenter":
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								SelectedCostCenter = indexData[key];
							}

							break;

						case "AccountingView.CostUnit":
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								SelectedCostUnit = indexData[key];
							}

							break;

						case "AccountingView.FibuAccount":

							// A restored account replaces the one derived from the business
							// partner, while an empty value keeps the derived one.
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								FibuAccount = indexData[key];
							}

							break;
					}
				}
			}
		}

		public void FinishRestoreIndexData()
		{}

		/// <summary>
		/// Exports the archive data
		/// </summary>
		/// <returns>
		/// Dictionary of key-value-pairs representing the index data
		/// </returns>
		public IDictionary<string, string> GetArchiveData()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
				// Collects every field first, null values included, so GetInvoiceInfo sees all
				// keys; nulls are dropped only at the end.
				var propertyDetails = new Dictionary<string, string>();
				propertyDetails.Add("RE_NR", InvoiceNumber);
				// Always formatted with two decimals in German notation, whatever the user's
				// culture; for example 1234.5 becomes "1.234,50".
				propertyDetails.Add("RE_UMSATZ", InvoiceAmount.HasValue
				                                 	? ((double) InvoiceAmount).ToString("N2", CultureInfo.CreateSpecificCulture("de-DE"))
				                                 	: null);
				// Dates use ToShortDateString and therefore the current culture, unlike the fixed
				// German format of the amount.
				propertyDetails.Add("RE_DATUM", InvoiceDate == null ? null : Convert.ToDateTime(InvoiceDate).ToShortDateString());

				// Only one form of the payment target is exported, chosen by the flag; the other
				// form is never written.
				if (StoreDateOfPaymentAsDate)
				{
					propertyDetails.Add("RE_ZAHLUNGSZIEL", DateOfPaymentAsDate == null ? null : Convert.ToDateTime(DateOfPaymentAsDate).ToShortDateString());
				}
				else
				{
					propertyDetails.Add("RE_ZAHLUNGSZIEL", DateOfPaymentAsString);
				}

				propertyDetails.Add("SACHKONTO_NR", SelectedImpersonalAccount);
				propertyDetails.Add("KOST1_NR", SelectedCostCenter);
				propertyDetails.Add("KOST2_NR", SelectedCostUnit);
				propertyDetails.Add("DEBKRED_ABW_NR", FibuAccount);

                // Built after all account fields are added, so the summary lists the same values
                // that go to the archive.
                string invoiceInfo = GetInvoiceInfo(propertyDetails);

                if (!string.IsNullOrEmpty(invoiceInfo))
                {
                    propertyDetails.Add("BEMERKUNG", invoiceInfo);
                }
					
				// Drops entries whose value is null, so unset fields are left out of the archive
				// data; empty strings still pass.
				Dictionary<string, string> notEmptyProperties = (from x in propertyDetails where x.Value != null select x).ToDictionary(k => k.Key, k => k.Value);
				return notEmptyProperties;
			}
		}

		/// <summary>
		/// Runs the configured mask validation with ConfirmConfigurationValue as callback, then
		/// appends the results of the first active future-date extender applied to InvoiceDate and
		/// the first active invoice number extender applied to InvoiceNumber. Either extra check is
		/// skipped when no such extender is active.
		/// </summary>
		public IValidationResultCollection Validate()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
				IValidationResultCollection validationResultCollection = Validate("ProgramPart.CompanyAccounting", MaskConfigurationKey, ConfirmConfigurationValue, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.AccountingExtender");

				IFutureDateNotValidExtender futureDateNotValidExtender = CompanyMaskPresentation.GetActiveExtenders<IFutureDateNotValidExtender>().FirstOrDefault();

				if (futureDateNotValidExtender != null)
				{
					// The value to check must be assigned before ValidationManager.Validate runs,
					// since the extender itself carries it.
					futureDateNotValidExtender.ObjectToValidate = InvoiceDate;
					IValidationResultCollection futureDateNotValidResult = ValidationManager.Validate(this, new ValidationParameters("panelInvoiceDateSemantic", new Collection<IExtender>(new IExtender[] {futureDateNotValidExtender}), new ExtenderContext()));
					validationResultCollection.AddRange(futureDateNotValidResult);
				}

				IInvoiceNumberValidatorExtender invoiceNumberValidatorExtender = CompanyMaskPresentation.GetActiveExtenders<IInvoiceNumberValidatorExtender>().FirstOrDefault();

				if (invoiceNumberValidatorExtender != null)
				{
					invoiceNumberValidatorExtender.ObjectToValidate = InvoiceNumber;
					IValidationResultCollection invoiceNumberResult = ValidationManager.Validate(this, new ValidationParameters("panelInvoiceNumber", new Collection<IExtender>(new IExtender[] {invoiceNumberValidatorExtender}), new ExtenderContext()));
					validationResultCollection.AddRange(invoiceNumberResult);
				}
				
				return validationResultCollection;
			}
		}

		public bool Save(Guid documentGuid)
		{
			return true; // nothing to save here
		}

		/// <summary>
		/// Copies the Enabled configuration of the three lookup panels into the flags that gate
		/// their refreshes, and confirms every setting unchanged by returning preferredValue. Other
		/// properties and control names pass through without effect.
		/// </summary>
		public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
		{
			if (configuredProperty == ConfiguredProperty.Enabled)
			{
				switch (controlName)
				{
					case "panelImpersonalAccount":
                        ImpersonalAccountVisible = preferredValue;
						break;
					case "panelCostUnit":
                        CostUnitVisible = preferredValue;
						break;
					case "panelCostCenter":
                        CostCenterVisible = preferredValue;
						break;
				}
			}

            return preferredValue;
		}

	    public bool ConfirmMessageDisplay(Torderel.Framework.Messages.IMessageObject messageObject)
	    {
	        return true;
	    }

		/// <summary>
		/// Accepts every extendee and context without checking them.
		/// </summary>
		public bool CanExtend(object extendee, IExtenderContext extenderContext)
		{
			return true;
		}

		/// <summary>
		/// Activity follows Visible; the setter discards assigned values.
		/// </summary>
		public bool IsActive
		{
			get { return Visible; }
			set {}
		}

        #region Methods

        /// <summary>
        /// Reloads the three lookup lists, each of which clears its own selection when its panel is
        /// enabled, then recomputes FibuAccount from the selected business partner.
        /// </summary>
        private void RefreshLookUpTables()
        {
            RefreshImpersonalAccounts();
            RefreshCostCenters();
            RefreshCostUnits();
            RefreshFibuAccount();
        }

		/// <summary>
		/// Refresh impersonal account look up table
		/// </summary>
		private void RefreshImpersonalAccounts()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
                // Skipped while the panel is disabled, so neither the list nor the selection
                // changes.
                if (!ImpersonalAccountVisible)
                {
                    return;
                }

				// Fills ImpersonalAccounts for the selected company using the dictionary kept
				// across refreshes; the selection is then cleared so that a value chosen for
				// another company is not carried over.
				CompanyLookUpTableManager.RefreshLookUpTable("AccountingView.ImpersonalAccount", CompanyMaskPresentation.SelectedCompany, ImpersonalAccountDictionary, ImpersonalAccounts);
				SelectedImpersonalAccount = null;
			}
		}

		/// <summary>
		/// Refresh list of cost Centers
		/// </summary>
		private void RefreshCostCenters()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
                if (!CostCenterVisible)
                {
                    return;
                }

                // Cost centres are read as "Kost1" entries of the selected company, and
                // RefreshMultiSelectField receives the bound list together with the freshly read
                // entries; cost units follow the same path with "Kost2".
                IList<IDmsBaseField> firstCenters = DmsDataAccess.ReadKost(CompanyMaskPresentation.SelectedCompany, "Kost1");
				CompanyLookUpTableManager.RefreshMultiSelectField(CostCenters, firstCenters);
				SelectedCostCenter = null;
			}
		}

		/// <summary>
		/// Refresh list of cost units.
		/// </summary>
		private void RefreshCostUnits()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
                if (!CostUnitVisible)
                {
                    return;
                }

                IList<IDmsBaseField> secondCenters = DmsDataAccess.ReadKost(CompanyMaskPresentation.SelectedCompany, "Kost2");
				CompanyLookUpTableManager.RefreshMultiSelectField(CostUnits, secondCenters);
				SelectedCostUnit = null;
			}
		}

		/// <summary>
		/// Sets the AccountNumber of the selected company.
		/// </summary>
		private void RefreshFibuAccount()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
			{
				// Matches the presentation's BusinessPartners by ID against
				// SelectedBusinessPartner; if none matches, or the match is not an
				// IBusinessPartner, FibuAccount becomes null.
				var selectedBusinessPartner = CompanyMaskPresentation.BusinessPartners.FirstOrDefault(c => c.ID == CompanyMaskPresentation.SelectedBusinessPartner) as IBusinessPartner;

				FibuAccount = selectedBusinessPartner != null ? selectedBusinessPartner.VariantNumber : null;
			}
		}

        /// <summary>
        /// Gets an invoice information string.
        /// </summary>
        /// <param name="propertyList">List of property keys and dms magazine names</param>
        /// <returns>invoice buchungs info</returns>
        public string GetInvoiceInfo(IDictionary<string, string> propertyList)
        {
            using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Client, Namespace.TraceCategory, this))
            {
                // Builds label "value" pairs separated by spaces in a fixed order, e.g. BelegNr
                // "4711" BetragBrutto "12,50"; a label is left out when its source key is absent
                // from propertyList, and a null value appears as empty quotes.
                string returnValue = string.Empty;
                returnValue += AddInvoiceInfoField(propertyList, "BelegNr", "RE_NR");
                returnValue += AddInvoiceInfoField(propertyList, "BetragBrutto", "RE_UMSATZ");
                returnValue += AddInvoiceInfoField(propertyList, "BelegDatum", "RE_DATUM");
                returnValue += AddInvoiceInfoField(propertyList, "Belegfeld2", "RE_ZAHLUNGSZIEL");
                returnValue += AddInvoiceInfoField(propertyList, "Konto", "SACHKONTO_NR");

                returnValue += AddInvoiceInfoField(propertyList, "GegenKonto", "DEBKRED_ABW_NR");
                returnValue += AddInvoiceInfoField(propertyList, "Kost1", "KOST1_NR");
                returnValue += AddInvoiceInfoField(propertyList, "Kost2", "KOST2_NR");

                // The BuText source is configurable: the setting "BETREFF" takes
                // CompanyMaskPresentation.Topic, any other value names a key in propertyList, and
                // a key that is not present adds nothing.
                string textKey = CompanyConfigurationManager.GetAccountSetting("BuText", "BETREFF");
                if (textKey == "BETREFF")
                {
                    returnValue += string.Format("BuText \"{0}\" ", CompanyMaskPresentation.Topic);
                }
                else if (propertyList.ContainsKey(textKey))
                {
                    returnValue += string.Format("BuText \"{0}\" ", propertyList[textKey]);
                }
               
                // Trim removes the trailing space that every pair leaves; an empty result lets
                // GetArchiveData skip BEMERKUNG.
                return returnValue.Trim();
            }
        }

        /// <summary>
        /// Returns one label "value" pair followed by a space, or an empty string. The key read
        /// from propertyList is whatever CompanyConfigurationManager.GetAccountSetting returns for
        /// the label, with the built-in name dbField as its second argument.
        /// </summary>
        private string AddInvoiceInfoField(IDictionary<string, string> propertyList, string invoiceField, string dbField)
        {
            dbField = CompanyConfigurationManager.GetAccountSetting(invoiceField, dbField);

            if (propertyList.ContainsKey(dbField))
            {
                return string.Format(invoiceField + " \"{0}\" ", propertyList[dbField] ?? string.Empty);
            }

            return string.Empty;
        }

	    /// <summary>
	    /// Re-highlights when automation requests it; ThreadOption.UserInterface delivers the event
	    /// on the UI thread.
	    /// </summary>
	    [EventSubscription("PeldeRel.Dokumentekorb.EventKey.AutomationHighlightingRequested", ThreadOption.UserInterface)]
        public void OnAutomationHighlightingRequested(object sender, EventArgs e)
        {
            HighlightMember();
        }

        /// <summary>
        /// Each active automation extender maps the analyzer data and a fresh StoreIndexData
        /// snapshot to geometries, which are then rebased to the current document's pages. Nothing
        /// happens without a document, when CompanyMaskPresentation.IsZugferdInvoice is true,
        /// without analyzer data or without an active automation extender; otherwise an empty
        /// result resets the highlighting.
        /// </summary>
        private void HighlightMember()
        {
            if (CompanyMaskPresentation.Document == null)
            {
                return;
            }

            if (CompanyMaskPresentation.IsZugferdInvoice)
            {
                return;
            }

            // A document inside a container uses the container's analyzer data, and page numbers
            // are then treated as spanning all contained documents, hence the offset from
            // GetCurrentPage.
            string analyzerData = CompanyMaskPresentation.Document.Container != null ? CompanyMaskPresentation.Document.Container.AnalyzerData : CompanyMaskPresentation.Document.AnalyzerData;

            if (!string.IsNullOrEmpty(analyzerData))
            {
                Range currentPageRange = GetCurrentPage(CompanyMaskPresentation.Document);
                IEnumerable<IIndexMaskAutomationExtender> automationExtenders = CompanyMaskPresentation.GetActiveExtenders<IIndexMaskAutomationExtender>();
                
                // Reuses the sequence when it is already a list, so it is not enumerated twice.
                var automationExtendersList = automationExtenders as IList<IIndexMaskAutomationExtender> ?? automationExtenders.ToList();
                if (automationExtendersList.Count < 1)
                {
                    return;
                }

                IDictionary<string, string> indexData = StoreIndexData();
                var viewerGeometries = new List<ViewerGeometry>();

                foreach (IIndexMaskAutomationExtender automationExtender in automationExtendersList)
                {
                    IEnumerable<AutomationGeometry> automationGeometries = automationExtender.GetHighligtingGeometriesByKey(analyzerData, indexData, string.Empty);

                    foreach (AutomationGeometry geometry in automationGeometries)
                    {
                        ViewerGeometry viewerGeometry = GetViewerGeometry(geometry);
                        viewerGeometries.Add(viewerGeometry);
                    }
                }

                foreach (ViewerGeometry viewerGeometry in viewerGeometries)
                {
                    // Example: with container documents of 3, 2 and 4 pages and the second one
                    // current, the range is 3 to 4; a hit on page 4 moves to page 1, while a hit
                    // on page 7 becomes page 0 with zero location and size and gets "\n(Seite 8)"
                    // appended, naming its 1-based page.
                    if (!currentPageRange.IsInRange(viewerGeometry.Page))
                    {
                        viewerGeometry.Value = string.Format("{0}\n(Seite {1})", viewerGeometry.Value, viewerGeometry.Page + 1);
                        viewerGeometry.Page = 0;
                        viewerGeometry.Location = new ViewerLocation(0, 0);
                        viewerGeometry.Size = new ViewerSize(0, 0);
                    }
                    else
                    {
                        viewerGeometry.Page = viewerGeometry.Page - currentPageRange.Start;
                    }
                }

                // An empty geometry list clears earlier highlighting instead of leaving old marks
                // in place.
                if (viewerGeometries.Count > 0)
                {
                    DocTrayViewerManager.HighlightAreas(viewerGeometries);
                }
                else
                {
                    DocTrayViewerManager.ResetHighlighting();
                }
            }
        }

        /// <summary>
        /// A null input yields a default ViewerGeometry. Confidence is mapped by enum member name
        /// and falls back to ViewerConfidence.Unknown when no member of that name exists; location
        /// and size are copied only when present.
        /// </summary>
        private static ViewerGeometry GetViewerGeometry(AutomationGeometry geometry)
        {
            if (geometry == null)
            {
                return new ViewerGeometry();
            }

            ViewerConfidence confidence;
            if (!Enum.TryParse(geometry.Confidence.ToString(), out confidence))
            {
                confidence = ViewerConfidence.Unknown;
            }

            var viewerGeometry = new ViewerGeometry
            {
                Key = geometry.Key,
                Value = geometry.Value,
                Confidence = confidence,
                Page = geometry.Page
            };

            if (geometry.Location != null)
            {
                viewerGeometry.Location = new ViewerLocation(geometry.Location.X, geometry.Location.Y);
            }

            if (geometry.Size != null)
            {
                viewerGeometry.Size = new ViewerSize(geometry.Size.Width, geometry.Size.Height);
            }

            return viewerGeometry;
        }

        /// <summary>
        /// Returns the inclusive page range of document within its container's combined pages, e.g.
        /// 0 to PageCount - 1 for a document without a container. A container without a document
        /// list gives 0 to 0, documents with no pages still take up one page, and if document is
        /// not found the range of the last contained document is returned.
        /// </summary>
        private Range GetCurrentPage(ITrayDocument document)
        {
            int currentDocumentPage = 0;
            var currentPageRange = new Range();
            
            if (document.Container == null)
            {
                currentPageRange.End = document.PageCount - 1;
                return currentPageRange;
            }

            ITrayDocumentCollection documents = document.Container.Documents;

            if (documents == null)
            {
                return currentPageRange;
            }

            for (int i = 0; i < documents.Count; i++)
            {
                currentPageRange.Start = currentDocumentPage;

                if (documents[i].PageCount > 0)
                {
                    currentDocumentPage += documents[i].PageCount;
                }
                else
                {
                    currentDocumentPage++;
                }

                currentPageRange.End = currentDocumentPage - 1;

                if (documents[i].Id == document.Id)
                {
                    return currentPageRange;
                }
            }

            return currentPageRange;
        }

	    /// <summary>
	    /// Inclusive page interval; a default instance covers only page 0.
	    /// </summary>
	    private class Range
	    {
	        public int Start { get; set; }

	        public int End { get; set; }

            public bool IsInRange(int number)
            {
                return Start <= number && number <= End;
            }
	    }

        #endregion

		#endregion
	}
}
