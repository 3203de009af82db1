/*
 * Holds the state of one numbered control step and exposes it to a bound view through
 * PropertyChanged. Services come lazily from the work item on first use and are cached in fields.
 * The user list is filled from the DMS user table, and the chosen user can be pushed into the mask
 * presentation. Ticking the step runs through StepCheckable, the mandatory-field check and the
 * double-check against a sibling step before the tick is stored and archive info is recorded.
 * ActiveInvoiceProcess and Number must be set before StepCheckable or StepChecked is used, because
 * both index the process's step definitions with Number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    public class InvoiceControlStep : IInvoiceControlStep, INotifyPropertyChanged
    {
        private string selectedUser;
        private bool setResponsible;

        private bool stepChecked;
        /// <summary>
        /// Receives each result computed by StepCheckable; it is recomputed on every read, and the
        /// field itself feeds only the trace.
        /// </summary>
        private bool? stepCheckable;
        private string archiveInfo;

        private ICompanyConfigurationManager companyConfigurationManager;
        private IDmsDataAccess dmsDataAccess;
        /// <summary>
        /// Stays null until ControlUsers is first read, which creates and fills it.
        /// </summary>
        private BindingList<IBenutzer> controlUsers;
        private IMessageManager messageManager;
        private UIWorkItem workItem;
        private IResourceDataManager resourceDataManager;
        /// <summary>
        /// List of the sibling steps of the same process, shared by reference; CheckDoubleCheck
        /// searches it by step number.
        /// </summary>
        private IList<IInvoiceControlStep> invoiceControlSteps;

        /// <summary>
        /// Only stores its arguments; services are not resolved here but on first access through
        /// the properties below.
        /// </summary>
        public InvoiceControlStep(UIWorkItem workItem, ICompanyMaskPresentation companyMaskPresentation, IList<IInvoiceControlStep> invoiceControlSteps)
        {
            this.workItem = workItem;
            this.CompanyMaskPresentation = companyMaskPresentation;
            this.invoiceControlSteps = invoiceControlSteps;
        }

        #region Properties

        private ICompanyMaskPresentation CompanyMaskPresentation { get; set; }

        private ICompanyConfigurationManager CompanyConfigurationManager
        {
            get
            {
                // The null-coalescing assignment resolves the service once and reuses the cached
                // instance on later reads; the other service properties follow the same pattern.
                return companyConfigurationManager ??
                       (companyConfigurationManager = workItem.Services.Get<ICompanyConfigurationManager>(true));
            }
        }

        protected IDmsDataAccess DmsDataAccess
        {
            get
            {         
                return dmsDataAccess ?? (dmsDataAccess = workItem.Services.Get<IDmsDataAccess>(true));
            }
        }

        private IMessageManager MessageManager
        {
            get
            {
                return messageManager ??
                       (messageManager = workItem.Services.Get<IMessageManager>(true));
            }
        }

        private IResourceDataManager ResourceDataManager
        {
            get
            {
                return resourceDataManager ??
                       (resourceDataManager = workItem.Services.Get<IResourceDataManager>(true));
            }
        }

        #endregion

        #region Definition Properties

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public int Number { get; set; }

        #endregion

        #region Responsible for further processing

        /// <summary>
        /// Gets or sets a value indicating whether the defined employee is taken over as editor.
        /// </summary>
        /// <value><c>true</c> if [set editor]; otherwise, <c>false</c>.</value>
        public bool SetResponsible
        {
            get { return setResponsible; }
            set
            {
                // RefreshResponsible runs only on a real change; unlike the other setters, no
                // PropertyChanged is raised here.
                if (value != setResponsible)
                {
                    setResponsible = value;
                    // Turning the flag on pushes the current selection at once; turning it off
                    // returns early in RefreshResponsible and leaves the presentation's user as it
                    // was.
                    RefreshResponsible();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected control user.
        /// </summary>
        /// <value>The selected control user.</value>
        public string SelectedControlUser
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, selectedUser);
                    return selectedUser;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, value))
                {
                    if (selectedUser != value)
                    {
                        selectedUser = value;
                        // The presentation is updated before listeners are notified, so handlers
                        // already see the new responsible user in the mask.
                        RefreshResponsible();
                        FirePropertyChanged("SelectedControlUser");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the control users for the dropdown.
        /// </summary>
        /// <value>The control users.</value>
        public BindingList<IBenutzer> ControlUsers
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
                {
                    if (controlUsers == null)
                    {
                        // The field must be assigned before RefreshControlUsers runs, because that
                        // method reads ControlUsers; with the field still null it would re-enter
                        // this branch.
                        controlUsers = new BindingList<IBenutzer>();
                        RefreshControlUsers();
                    }
                    Tracer.SetMethodReturnValue(trace, controlUsers);
                    return controlUsers;
                }
            }
            private set
            {
                using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
                {
                    controlUsers = value;
                }
            }
        }

        /// <summary>
        /// Excludes the user.
        /// </summary>
        public void ExcludeUser(IBenutzer employee)
        {
            if (employee == null)
                return;

            // The refresh adds back any user removed by an earlier call, so only the latest
            // excluded user is missing. Example: with A, B, C, excluding B leaves A, C; then
            // excluding C first restores B and then removes C, leaving A, B.
            this.ResetUsers();

            // All entries with the matching ID are collected with ToList before removal, so the
            // list is not changed while it is being enumerated.
            var userToRemove = ControlUsers.Where(existingItem => existingItem.ID == employee.ID).ToList();
            foreach (IBenutzer control in userToRemove)
                ControlUsers.Remove(control);
        }

        public void ResetUsers()
        {
            this.RefreshControlUsers();
        }

        /// <summary>
        /// Adds only users from ReadBenutzer whose ID is not yet in the list, so existing entries
        /// and their order stay. Entries the read no longer returns are not removed here; only
        /// entriesToRemove are dropped.
        /// </summary>
        private void RefreshControlUsers(IList<IBenutzer> entriesToRemove = null)
        {
            using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
            {
                IList<IBenutzer> rows = DmsDataAccess.ReadBenutzer();

                // Single adds and removes raise no per-item events; views receive one reset at the
                // end.
                ControlUsers.RaiseListChangedEvents = false;

                if (entriesToRemove != null)
                {
                    foreach (IBenutzer i in entriesToRemove)
                    {
                        ControlUsers.Remove(i);
                    }
                }

                // The IDs already in the list are indexed so each read user is tested in one
                // lookup instead of by a scan of the list.
                Hashtable filteredEntryHash = new Hashtable();
                foreach (IBenutzer control in ControlUsers)
                    filteredEntryHash.Add(control.ID, control);

                foreach (IBenutzer userToAdd in rows.Where(newEntry => !filteredEntryHash.ContainsKey(newEntry.ID)))
                    ControlUsers.Add(userToAdd);

                // Allow notification
                ControlUsers.RaiseListChangedEvents = true;

                // Raise transaction list to view for reset
                ControlUsers.ResetBindings();
            }
        }

        #endregion

        #region Enable user interaction

        /// <summary>
        /// May be set
        /// </summary>
        public bool StepChecked
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, stepChecked);
                    return stepChecked;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, value))
                {
                    // A request that changes nothing, or comes from a user outside the allowed
                    // group, is ignored. Unticking skips both checks, stores false and clears the
                    // archive info.
                    if (stepChecked != value && this.StepCheckable)
                    {
                        bool canSet = true;

                        // Only newly set, do checks...
                        if (value == true)
                        {
                            // Check mandatory fields
                            canSet = CheckMandatoryFields();

                            // Check dependend step
                            if (canSet == true)
                            {
                                // Runs only when the mandatory fields passed, so at most one of
                                // the two messages is shown per attempt.
                                canSet = CheckDoubleCheck();
                            }
                        }

                        if (canSet == true)
                        {
                            stepChecked = value;
                            this.UpdateArchiveInfo();
                        }
                        else
                        {
                            // A rejected tick leaves the step unticked; the stored value is not
                            // changed any further.
                            stepChecked = false;
                        }
                    }
                    // Raised even when the request was ignored or rejected, so a bound view
                    // rereads the stored value and drops the tick the user just made.
                    FirePropertyChanged("StepChecked");
                }
            }
        }

        /// <summary>
        /// Indicates if the current user can change the StepChecked.
        /// </summary>
        public bool StepCheckable
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
                {
                    // Defined allowed group
                    string allowedGroup = this.ActiveInvoiceProcess.StepDefinitions[this.Number - 1].AllowedGroup;

                    this.stepCheckable = CompanyConfigurationManager.IsCurrentUserInGroup(allowedGroup);

                    Tracer.SetMethodReturnValue(trace, this.stepCheckable);
                    // A missing result from the group check counts as not checkable.
                    return this.stepCheckable.GetValueOrDefault(false);
                }
            }
        }

        /// <summary>
        /// Supplies the step definitions that StepCheckable, CheckMandatoryFields and
        /// CheckDoubleCheck index with Number - 1.
        /// </summary>
        public IInvoiceProcess ActiveInvoiceProcess { get; set; }

        #endregion

        #region Archive Info

        /// <summary>
        /// Gets or sets the archive info.
        /// </summary>
        /// <value>The archive info.</value>
        public string ArchiveInfo
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, archiveInfo);
                    return archiveInfo;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Method, Namespace.TraceCategory, this, value))
                {
                    if (archiveInfo != value)
                    {
                        archiveInfo = value;
                        FirePropertyChanged("ArchiveInfo");
                    }
                }
            }
        }
        #endregion

        #region Private Functions

        private void RefreshResponsible()
        {
            // Without a presentation, or while SetResponsible is off, the selection stays local to
            // this step.
            if (CompanyMaskPresentation == null || !SetResponsible)
                return;

            // Set it in actual user edit view
            CompanyMaskPresentation.SelectedDmsUser = this.SelectedControlUser;
        }


        #endregion

        #region Observer Impementation

        public event PropertyChangedEventHandler PropertyChanged;
        protected void FirePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // test and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        private void UpdateArchiveInfo()
        {
            // Reads StepChecked after the setter has stored the new value, so a tick records the
            // current archive info and an untick clears it to null.
            if (StepChecked && CompanyConfigurationManager != null)
            {
                this.ArchiveInfo = this.CompanyConfigurationManager.GetArchiveInfo();
            }
            else
            {
                this.ArchiveInfo = null;
            }
        }

        private bool CheckMandatoryFields()
        {
            bool canSet = true;

            // Build a list of filled fields.
            IDictionary<string, string> usedFields = this.CompanyMaskPresentation.BuildCompanyArchiveData(default(Guid?));
            // With no definitions, or fewer definitions than Number, no mandatory field applies
            // and the method returns true.
            if (this.ActiveInvoiceProcess.StepDefinitions != null && this.ActiveInvoiceProcess.StepDefinitions.Count >= this.Number)
            {
                // Mandatory field definition
                IList<string> mandatoryFields = this.ActiveInvoiceProcess.StepDefinitions[this.Number - 1].MandatoryFields;
                if (mandatoryFields != null && mandatoryFields.Count > 0)
                {
                    List<string> missingFields = new List<string>();
                    foreach (string mandatoryField in mandatoryFields)
                    {
                        // A field passes only if a value is found that is not blank; whitespace
                        // alone counts as missing.
                        bool fieldOk = false;
                        // Spezialbehandlung für Bemerkung: In der Erfassungsmaske wird das Feld immer RE_NOTIZ genannt
                        if (string.CompareOrdinal(mandatoryField, "RE_NOTIZ") == 0 ||
                         string.CompareOrdinal(mandatoryField, "BEMERKUNG") == 0)
                        {
                            if (!string.IsNullOrWhiteSpace(this.CompanyMaskPresentation.Note))
                            {
                                fieldOk = true;
                            }

                        }
                        // Normale Behandlung für alle anderen Felder (Prüfung auf Existenz und Feldinhalt)
                        else if (usedFields.ContainsKey(mandatoryField) && !string.IsNullOrWhiteSpace(usedFields[mandatoryField]))
                        {
                            fieldOk = true;
                        }

                        if (!fieldOk)
                        {
                            canSet = false;
                            string resManagerString = this.ResourceDataManager.Get<string>(mandatoryField, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                            // The label from the resource table is shown when one exists;
                            // otherwise the raw field name is listed.
                            missingFields.Add(string.IsNullOrWhiteSpace(resManagerString) ? mandatoryField : resManagerString);
                        }
                    }
                    string missingFieldList = string.Empty;
                    foreach (string missingField in missingFields)
                    {
                        // Each name gets a trailing separator, so for missing fields Amount and
                        // Date the text is "Amount, Date, " before trimming.
                        missingFieldList += missingField + ", ";
                    }
                    // Remove last comma and space
                    missingFieldList = missingFieldList.Trim(new char[] { ',', ' ' });
                    if (!canSet)
                    {
                        // All missing fields are reported together in one message, not one message
                        // per field.
                        this.MessageManager.Show(this.workItem, "DKO10041", missingFieldList);
                    }
                }
            }
            return canSet;
        }

        private bool CheckDoubleCheck()
        {
            // StepDefinitions begin at 1
            int dependendStep = this.ActiveInvoiceProcess.StepDefinitions[this.Number - 1].DependendStep;
            // A dependent step of zero or less, or no sibling list, means no double-check applies.
            if (dependendStep > 0 && this.invoiceControlSteps != null)
            {
                // Find step...
                foreach (var step in this.invoiceControlSteps.Where(step => step.Number == dependendStep))
                {
                    if (step.StepChecked == true)
                    {
                        // Ok its checked...
                        string lower = this.Number < step.Number ? this.Number.ToString() : step.Number.ToString(); 
                        string upper = this.Number > step.Number ? this.Number.ToString() : step.Number.ToString(); 

                        this.MessageManager.Show(this.workItem, "DKO10044", lower, upper);
                        return false;
                    }
                    // Only the first sibling with the dependent number is examined; if it is not
                    // ticked, the loop ends and the check passes.
                    break;

                }
            }

            return true;
        }
    }
}
