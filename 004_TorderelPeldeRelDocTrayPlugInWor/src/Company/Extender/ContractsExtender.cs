/*
 * Keeps the contract fields of the company filing form (number, start, end and period dates,
 * status and reminder user) and moves them between the form, a string dictionary of saved index
 * data and the archive fields. Each property setter raises a change notice only when the value
 * really changes, which keeps the bound view in step without redundant events. CreateNewIndexData
 * resets the fields, StoreIndexData and RestoreIndexData round-trip them through fixed
 * "ContractsView.*" keys, and GetArchiveData turns the values that are set into archive fields.
 * The part shows only while the company mask's selected filing configuration is "Vertragswesen",
 * and IsActive follows that visibility.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Extenders;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    [IndexMaskExtender(typeof(ContractsExtender), 3)]
    public sealed class ContractsExtender : ExtenderBase, IContractsExtender
    {
        private string _contractNumber;
        private DateTime? _contractStartDate;
        private DateTime? _contractEndDate;
        /// <summary>
        /// Held as a date, not a span; stored, restored and archived the same way as the start and
        /// end dates.
        /// </summary>
        private DateTime? _contractPeriod;
        /// <summary>
        /// Null means not loaded yet; filled on the first read of ContractStates and then kept for
        /// the life of this instance.
        /// </summary>
        private IList<IVertragStatus> _contractStates;
        /// <summary>
        /// Holds a status Description as text, not a status object; CreateNewIndexData sets it to
        /// an empty string when no "aktiv" entry exists.
        /// </summary>
        private string _selectedContractState;
        /// <summary>
        /// Holds a user ID, not a display name; GetArchiveData looks the ID up in the mask's
        /// DmsUsers to get the long name.
        /// </summary>
        private string _selectedReminderUser;

        #region constructor

        /// <summary>
        /// Subscribes to the company mask's change events so that this part's visibility can follow
        /// the selected filing configuration from the start.
        /// </summary>
        public ContractsExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, workItem))
            {
                CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
            }
        }

        #endregion

        #region Public properties

        public string ContractNumber
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = _contractNumber;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    // Notifies only on a real change, so restoring or resetting a field to the
                    // value it already holds raises no event to the view.
                    if (_contractNumber != value)
                    {
                        _contractNumber = value;
                        FirePropertyChanged("ContractNumber");
                    }
                }
            }
        }

        public DateTime? ContractStartDate
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = _contractStartDate;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    // Nullable comparison: null against null counts as equal, so clearing an
                    // already empty date raises no event.
                    if (_contractStartDate != value)
                    {
                        _contractStartDate = value;
                        FirePropertyChanged("ContractStartDate");
                    }
                }
            }
        }

        public DateTime? ContractEndDate
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = _contractEndDate;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    if (_contractEndDate != value)
                    {
                        _contractEndDate = value;
                        FirePropertyChanged("ContractEndDate");
                    }
                }
            }
        }

        public DateTime? ContractPeriod
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = _contractPeriod;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    if (_contractPeriod != value)
                    {
                        _contractPeriod = value;
                        FirePropertyChanged("ContractPeriod");
                    }
                }
            }
        }

        public string SelectedReminderUser
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = _selectedReminderUser;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    if (_selectedReminderUser != value)
                    {
                        _selectedReminderUser = value;
                        FirePropertyChanged("SelectedReminderUser");
                    }
                }
            }
        }

        public IList<IVertragStatus> ContractStates
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    // Lazy load: the data access call runs only on the first read; later reads
                    // return the same cached list, which is never reloaded.
                    if (_contractStates == null)
                    {
                        _contractStates = DmsDataAccess.ReadVertragStatus();
                    }
                    Tracer.SetMethodReturnValue(methodTrace, _contractStates);
                    return _contractStates;
                }
            }
        }

        public string SelectedContractState
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = _selectedContractState;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    if (_selectedContractState != value)
                    {
                        _selectedContractState = value;
                        FirePropertyChanged("SelectedContractState");
                    }
                }
            }
        }

        #endregion
        #region Events

        /// <summary>
        /// Reacts to SelectedFilingConfiguration only; every other property change on the mask is
        /// ignored.
        /// </summary>
        private void CompanyMaskPresentation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedFilingConfiguration":
                    // Exact, case-sensitive match; any other configuration, including null, hides
                    // the part and so also makes IsActive false.
                    Visible = CompanyMaskPresentation.SelectedFilingConfiguration == "Vertragswesen";
                    break;
            }
        }

        #endregion

        #region IExtender Member

        #region Public Properties

        /// <summary>
        /// The same key string is passed to the base validation in Validate.
        /// </summary>
        public string Key
        {
            get { return "ProgramPart.CompanyContracts"; }
        }

        public Type SmartPartType
        {
            get
            {
                // The view type is resolved by its full name at run time through TypeCatalog
                // rather than referenced directly.
                return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ContractsView");
            }
        }

        #endregion

        #region IConfigurationExtender Member

        public string MaskConfigurationKey
        {
            get
            {
                return "72D22FEA-B169-464B-ACC3-7FC3CFA04D8F";
            }
            set
            {
                // hardcoded id's are not allowed to be changed
            }
        }

        #endregion

        #region IIndexMaskExtender Member
        /// <summary>
        /// Prepares the form for a new document: text and date fields become null and the status
        /// falls back to the entry described as "aktiv".
        /// </summary>
        public void CreateNewIndexData()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                ContractNumber = null;
                ContractStartDate = null;
                ContractEndDate = null;
                ContractPeriod = null;
                SelectedReminderUser = null;

                // This may be the first read of ContractStates and so trigger the load. With no
                // match the status becomes an empty string rather than null, so GetArchiveData
                // still writes a VERTRAGS_STATUS entry.
                IVertragStatus status = ContractStates.FirstOrDefault((d) => d.Description == "aktiv");
                SelectedContractState = status != null ? status.Description : string.Empty;
            }
        }

        /// <summary>
        /// Writes all six values under fixed keys, nulls included; dates are written with
        /// DateTimeHelper.ToDeString and read back in RestoreIndexData with
        /// DateTimeHelper.TryParse.
        /// </summary>
        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                var indexData = new Dictionary<string, string>
                {
                    { "ContractsView.ContractNumber", ContractNumber },
                    { "ContractsView.ContractStartDate", DateTimeHelper.ToDeString(ContractStartDate) },
                    { "ContractsView.ContractEndDate", DateTimeHelper.ToDeString(ContractEndDate) },
                    { "ContractsView.ContractPeriod", DateTimeHelper.ToDeString(ContractPeriod) },
                    { "ContractsView.ContractState", SelectedContractState },
                    { "ContractsView.ReminderUser", SelectedReminderUser }
                };
                return indexData;
            }
        }

        /// <summary>
        /// Nothing to prepare; RestoreIndexData writes straight into the current properties.
        /// </summary>
        public void PrepareRestoreIndexData()
        {

        }

        /// <summary>
        /// Applies only the keys it knows and ignores the rest. An empty or unusable value leaves
        /// the field as it was instead of clearing it, so a dictionary holding only a contract
        /// number changes ContractNumber and nothing else.
        /// </summary>
        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, indexData))
            {
                // Shared by the three date cases; each TryParse call overwrites it before it is
                // used.
                DateTime date = default(DateTime);
                foreach (var key in indexData.Keys)
                {
                    switch (key)
                    {
                        case "ContractsView.ContractNumber":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }

                            ContractNumber = indexData[key];
                            break;
                        case "ContractsView.ContractStartDate":
                            // A failed parse, or a result at DateTime.MinValue, counts as no date
                            // and keeps ContractStartDate unchanged; the end and period cases
                            // below follow the same rule.
                            if (!DateTimeHelper.TryParse(indexData[key], ref date) || date <= DateTime.MinValue)
                            {
                                break;
                            }

                            ContractStartDate = date;
                            break;
                        case "ContractsView.ContractEndDate":
                            if (!DateTimeHelper.TryParse(indexData[key], ref date) || date <= DateTime.MinValue)
                            {
                                break;
                            }

                            ContractEndDate = date;
                            break;
                        case "ContractsView.ContractPeriod":
                            if (!DateTimeHelper.TryParse(indexData[key], ref date) || date <= DateTime.MinValue)
                            {
                                break;
                            }

                            ContractPeriod = date;
                            break;
                        case "ContractsView.ContractState":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }
                            // The restored text is taken as it is and not checked against
                            // ContractStates.
                            SelectedContractState = indexData[key];
                            break;
                        case "ContractsView.ReminderUser":
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                SelectedReminderUser = indexData[key];
                            }
                            break;
                    }
                }
            }
        }

        public void FinishRestoreIndexData()
        {
        }

        /// <summary>
        /// Adds an archive field only for a value that is set: a null adds no key, while an empty
        /// string is still added. Dates go through ToShortDateString, so their format follows the
        /// current culture.
        /// </summary>
        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                if (ContractNumber != null) keyValuePairs.Add("VERTRAGS_NR", ContractNumber);
                if (ContractStartDate.HasValue) keyValuePairs.Add("VERTRAGS_BEGINN", ContractStartDate.Value.ToShortDateString());
                if (ContractEndDate.HasValue) keyValuePairs.Add("VERTRAGS_ENDE", ContractEndDate.Value.ToShortDateString());
                if (ContractPeriod.HasValue) keyValuePairs.Add("VERTRAGS_FRIST", ContractPeriod.Value.ToShortDateString());
                if (SelectedContractState != null) keyValuePairs.Add("VERTRAGS_STATUS", SelectedContractState);
                // The reminder value is a user ID; the archive receives that user's Longname, and
                // no VERTRAGS_WV_BEZ entry is added when no user in DmsUsers has that ID.
                IBenutzer benutzer = CompanyMaskPresentation.DmsUsers.FirstOrDefault((e) => e.ID == SelectedReminderUser);
                if (benutzer != null) keyValuePairs.Add("VERTRAGS_WV_BEZ", benutzer.Longname);

                return keyValuePairs;
            }
        }

        /// <summary>
        /// Runs the base mask validation for this part first, then each optional date validator in
        /// turn, and merges all results into one collection.
        /// </summary>
        public IValidationResultCollection Validate()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                IValidationResultCollection validationResult = Validate("ProgramPart.CompanyContracts", MaskConfigurationKey, ConfirmConfigurationValue, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.ContractsExtender");
                // Only the first active start-date validator is used. Its ObjectToValidate is
                // pointed at this part before ValidationManager.Validate runs it for the
                // panelContractStartDate panel, and its results are appended to the base results.
                IContractStartDateValidatorExtender contractStartDateValidatorExtender = this.CompanyMaskPresentation.GetActiveExtenders<IContractStartDateValidatorExtender>().FirstOrDefault();
                if (contractStartDateValidatorExtender != null)
                {
                    ((ICustomIndexDataValidatorExtender)contractStartDateValidatorExtender).ObjectToValidate = this;
                    IValidationResultCollection validationResultStart = ValidationManager.Validate(this, new ValidationParameters("panelContractStartDate", new Collection<IExtender>() { (IExtender)contractStartDateValidatorExtender }, new ExtenderContext()));
                    validationResult.AddRange(validationResultStart);
                }

                // Same steps for the end date with the panelContractEndDate panel; its results
                // come after the start-date results.
                IContractEndDateValidatorExtender contractEndDateValidatorExtender = this.CompanyMaskPresentation.GetActiveExtenders<IContractEndDateValidatorExtender>().FirstOrDefault();
                if (contractEndDateValidatorExtender != null)
                {
                    ((ICustomIndexDataValidatorExtender)contractEndDateValidatorExtender).ObjectToValidate = this;
                    IValidationResultCollection validationResultEnd = ValidationManager.Validate(this, new ValidationParameters("panelContractEndDate", new Collection<IExtender>() { (IExtender)contractEndDateValidatorExtender }, new ExtenderContext()));
                    validationResult.AddRange(validationResultEnd);
                }

                return validationResult;
            }
        }
        /// <summary>
        /// Nothing is written here; the call always reports success.
        /// </summary>
        public bool Save(Guid documentGuid)
        {
            return true;
        }

        #endregion

        #region IConfigurationExtender Member

        /// <summary>
        /// Accepts every configured value exactly as preferred.
        /// </summary>
        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            return preferredValue;
        }

        #endregion

        #region IExtender Member

        /// <summary>
        /// Offers itself for every extendee and context.
        /// </summary>
        public bool CanExtend(object extendee, IExtenderContext extenderContext)
        {
            return true;
        }

        #endregion IExtender Member

        #region IActivatableExtender Member

        /// <summary>
        /// The setter ignores values, so activity always mirrors Visible, which the filing
        /// configuration handler sets.
        /// </summary>
        public bool IsActive
        {
            get { return Visible; }
            set { }
        }

        #endregion IActivatableExtender Member

        #endregion IExtender Member
    }
}
