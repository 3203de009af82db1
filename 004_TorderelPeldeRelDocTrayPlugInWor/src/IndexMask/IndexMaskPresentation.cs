/*
 * Backs the index mask for one tray document. It holds the chosen data type (TAXCLIENT, LAWFILE or
 * RECORD), the client or lawfile, and the assignment, topic rule, employees, worker, access list,
 * dates and mail action, and raises property changes that a bound view follows. CreateNewIndexData
 * resets everything and can call RestoreIndexData, which replays the document's stored key/value
 * items through the setters and then lets RestoreAnalyzerData fill the fields that are still empty
 * from the analysis. StoreIndexData writes the same keys back and also produces the
 * PreviousIndexData snapshot. Many setters cascade into UpdateTopic, RefreshAssignments,
 * RefreshWorkers and client or topic-rule validation. The shared SuspendWhileRefreshingIndexData
 * flag and the VgsCalled state decide which of those side effects run, and attached extenders join
 * every stage through their own create, prepare, restore, finish and store calls.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface;
using OfficeComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Public.Viewer;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using Torderel.Sdd.UI.ClientInterfaces.MaskData.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask
{
    /// <summary>
    /// Implements the topic-rule and rule-engine provider interfaces alongside the mask contract,
    /// because BetreffKniggeManager and RulesEngine are handed this very instance (SetFields(this),
    /// UpdateRules(this), ExecuteRules(this, ...)) and read their inputs from its public
    /// properties.
    /// </summary>
    public sealed class IndexMaskPresentation : PresentationBase, IIndexMaskPresentation, IBetreffKniggeInformation, IRuleAreaFolderRegisterDataProvider, IRuleDataProvider
    {
        #region members

        #region Services

        /// <summary>
        /// Service fields stay null until their lazily resolving property first fetches them from
        /// WorkItem.Services, so code elsewhere reads the properties rather than these fields.
        /// </summary>
        private IPhantasyDataAccess _phantasyDataAccess;
        private IAssignmentDataAccess _assignmentDataAccess;
        private Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager _installedEnvironmentManager;
        private Framework.Dataelements.IDataelementManager _dataelementManager;
        private IBetreffKniggeManager _betreffKniggeManager;
        private IPeaManager _peaManager;
        private IEmployeeManager _employeeManager;
        private IRulesEngine _rulesEngine;

        /// <summary>
        /// Resolved lazily by ComfortAssignmentFilter; RefreshAssignments only uses it when it is
        /// non-null and automation is enabled.
        /// </summary>
        private IComfortAssignmentFilter _comfortAssignmentFilter;
        #endregion
        /// <summary>Gibt zurück ob der Postausgangserweiterung aktiv ist.</summary>
        /// <returns>Wahr, wenn der Postausgangserweiterung aktiv ist, sonst Falsch</returns>
        public bool IsOutboundCommunicationExtenderActive
        {
            get
            {
                // Counts as active only when an attached extender has exactly this simple type
                // name and still answers CanExtend for this presentation. The MailAction setter
                // relies on this to accept MailType.Post_Gesendet, so an outbound mail action
                // restored without that extender is dropped.
                return
                    this.Extenders.Any(
                        e =>
                        e.GetType().Name == "OutboundCommunicationPresentationExtender"
                        && e.CanExtend(this, null));
            }
        }

        /// <summary>Gibt zurück ob der Posteingangserweiterung aktiv ist.</summary>
        /// <returns>Wahr, wenn der Posteingangserweiterung aktiv ist, sonst Falsch</returns>
        public bool IsInboundCommunicationExtenderActive
        {
            get
            {
                // Same test for the inbound extender; it decides whether the MailAction setter
                // accepts MailType.Post_Erhalten.
                return
                    this.Extenders.Any(
                        e =>
                        e.GetType().Name == "InboundCommunicationPresentationExtender" && e.CanExtend(this, null));
            }
        }

        public IBetreffKniggeManager BetreffKniggeManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Resolved once and cached; the topic manager works on this whole presentation
                    // in SetFields, UpdateRules, SetExtenderFields and CheckKzDisableBetreff.
                    return _betreffKniggeManager ?? (_betreffKniggeManager = WorkItem.Services.Get<IBetreffKniggeManager>(true));
                }
            }
        }

        /// <summary>
        /// Used only by the two client-update methods to read the analyzer geometry for the client
        /// key.
        /// </summary>
        private IPeaManager PeaManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._peaManager ?? (this._peaManager = WorkItem.Services.Get<IPeaManager>());
                }
            }
        }

        /// <summary>
        /// Used by SortResponsibleEmployees to move a client's responsible employees to the top of
        /// Employees.
        /// </summary>
        private IEmployeeManager EmployeeManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._employeeManager ?? (this._employeeManager = WorkItem.Services.Get<IEmployeeManager>());
                }
            }
        }

        /// <summary>
        /// Tracks how far a client master-data update has progressed for this document; it is
        /// stored only when a client is selected and reset to Undefined at the start of every
        /// restore.
        /// </summary>
        private VgsStates VgsCalled
        {
            get
            {
                return this._vgsCalled;
            }
            set
            {
                if (this._vgsCalled == value)
                {
                    return;
                }

                // A DapNotStarted report never downgrades a state that already says the update was
                // called or the client was created; for example, after a successful call a later
                // failed CheckDapStarted leaves the state at Called and skips re-validation.
                if (value == VgsStates.DapNotStarted &&
                    (this._vgsCalled == VgsStates.TaxClientCreated || this._vgsCalled == VgsStates.Called))
                {
                    return;
                }

                this._vgsCalled = value;
                // Every real transition re-runs client validation, which clears the client data
                // hints as soon as the state is TaxClientCreated or Called.
                this.DoClientValidation();
            }
        }

        private bool? WorkersVisible
        {
            get
            {
                // Visibility of panelWorker comes from the mask configuration for the current form
                // key. The value is cached only when a configuration entry exists; otherwise it
                // stays null, the lookup repeats on each read and RefreshWorkers treats null as
                // hidden. Nothing in this class resets the cache when
                // IndexDataFormConfigurationKey changes later.
                if (!this._workersVisible.HasValue)
                {
                    var configuration = MaskConfigurationManager.GetConfiguration("DocumentBasketArchiveData", this.IndexDataFormConfigurationKey);
                    if (configuration != null && configuration.ControlConfiguration != null)
                    {
                        var workerControl = configuration.ControlConfiguration.Values.FirstOrDefault(m => m.AssociatedControl == "panelWorker");
                        if (workerControl != null)
                        {
                            this._workersVisible = workerControl.Visible;
                        }
                    }
                }

                return this._workersVisible;
            }
        }

        private IRulesEngine RulesEngine
        {
            get
            {
                // InitRuleSetOffice runs exactly once, right after the first lookup, so any first
                // use of RulesEngine, even setting IsEnabled, pays for initialising the office
                // rule set.
                if (this._rulesEngine == null)
                {
                    this._rulesEngine = WorkItem.Services.Get<IRulesEngine>(true);
                    this._rulesEngine.InitRuleSetOffice();
                }

                return this._rulesEngine;
            }
        }

        #endregion

        #region private members
        /// <summary>
        /// Employee numbers that receive a notice. The list instance is never replaced, only
        /// cleared and refilled, so a reference obtained from SelectedNoticeEmployees keeps seeing
        /// the current selection.
        /// </summary>
        private readonly List<uint> _selectedNoticeEmployees = new List<uint>();
        /// <summary>
        /// Only registered types whose simple names appear here become mask extenders in the
        /// constructor; the two communication names are also the names the Is...ExtenderActive
        /// checks look for.
        /// </summary>
        private readonly string[] _extenderWhiteList =
        {
            "OutboundCommunicationPresentationExtender",
            "InboundCommunicationPresentationExtender",
            "PeriodCalculationPresentationExtender",
            "CustomFieldsExtender"
        };
        /// <summary>
        /// Starts at the enum's default value; RestoreIndexData sets it to Undefined before
        /// replaying stored items.
        /// </summary>
        private VgsStates _vgsCalled;
        /// <summary>
        /// Null means the worker panel's visibility has not been found in the configuration yet;
        /// see WorkersVisible.
        /// </summary>
        private bool? _workersVisible;

        #region backing fields
        private MailType _mailAction;
        private string _selectedBelegStatus;
        private string _selectedAssignment;
        private string _selectedTopicRule;
        private string _selectedYearOfAssessmentList;
        private Guid _selectedClient;
        /// <summary>
        /// Null when no client is chosen. StoreIndexData writes null as "0" and RestoreIndexData
        /// skips values not above zero, so an unset client round-trips as unset.
        /// </summary>
        private ulong? _selectedClientNumber;
        private string _selectedClientName;
        private string _selectedLawfile;
        private string _indexDataFormConfigurationKey;
        private string _topicExtension;
        private string _selectedWorker;
        private IVgsManager _vgsManager;
        private ISddEditManager _sddEditManager;

        #endregion
        #endregion

        #region Services

        public IPhantasyDataAccess PhantasyDataAccess
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._phantasyDataAccess ?? (this._phantasyDataAccess = WorkItem.Services.Get<IPhantasyDataAccess>());
                }
            }
        }

        public IAssignmentDataAccess AssignmentDataAccess
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._assignmentDataAccess ?? (this._assignmentDataAccess = WorkItem.Services.Get<IAssignmentDataAccess>());
                }
            }
        }

        public bool AssignmentsVisible
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Assignments exist only when the installed environment reports IsEOComfort or
                    // IsEOComfortPro. RefreshAssignments returns early otherwise, and
                    // ConfirmConfigurationValue hides panelAssignment. GetInstalledEnvironment is
                    // asked twice per read.
                    var result = (this.InstalledEnvironmentManager.GetInstalledEnvironment().IsEOComfort ||
                                  this.InstalledEnvironmentManager.GetInstalledEnvironment().IsEOComfortPro);
                    return result;
                }
            }
        }

        /// <summary>
        /// Recorded by ConfirmConfigurationValue from the Enable value configured for
        /// panelAssignment; while it is false RefreshAssignments loads nothing and Assignments
        /// stays empty.
        /// </summary>
        public bool AssignmentsVisibleConfiguredByUser { get; set; }

        private bool _accessControlVisibleConfiguredByUser;
        public bool AccessControlVisibleConfiguredByUser
        {
            get { return _accessControlVisibleConfiguredByUser; }
            set
            {
                // Recorded from the Enable configuration of panelAccessControlList. Turning it on
                // loads the access lists the first time. It also decides whether stored or
                // analysed access lists are applied and whether a data type change clears the
                // selected list.
                if (_accessControlVisibleConfiguredByUser != value)
                {
                    _accessControlVisibleConfiguredByUser = value;
                    RefreshAccessControlLists();
                }
            }
        }

        public Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager InstalledEnvironmentManager
        {
            get
            {
                return this._installedEnvironmentManager
                       ?? (this._installedEnvironmentManager =
                               WorkItem.Services.Get<Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager>(true));
            }
        }

        public Torderel.Framework.Dataelements.IDataelementManager DataelementManager
        {
            get
            {
                return this._dataelementManager
                       ?? (this._dataelementManager =
                               WorkItem.Services.Get<Torderel.Framework.Dataelements.IDataelementManager>(true));
            }
        }

        #endregion

        /// <summary>
        /// Resets the index data first, without restore, and only then discovers extenders in the
        /// type catalog. CreateNewIndexData therefore runs before any extender is attached, and its
        /// extender loop does nothing during construction.
        /// </summary>
        public IndexMaskPresentation([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            using (Tracer.TraceMethod(workItem))
            {
                CreateNewIndexData(false);

                var types = workItem.Services.Get<ITypeCatalog>();
                // Whitelisted types implementing IIndexMaskPresentationExtender are created in
                // ascending IndexMaskExtenderAttribute priority. Every whitelisted type needs that
                // attribute, or First() throws InvalidOperationException and construction fails.
                var extendersToAdd = types.GetRegisteredTypes()
                                          .Where(
                                                     t =>
                                                     _extenderWhiteList.Contains(t.Name)
                                                     &&
                                                     t.GetInterfaces().Contains(typeof(IIndexMaskPresentationExtender)))
                                          .OrderBy(t => t.GetCustomAttributes(typeof (IndexMaskExtenderAttribute), false)
                                              .Cast<IndexMaskExtenderAttribute>().First().Priority)
                                          .ToList();

                // Validator extenders are collected from all registered types without the
                // whitelist. The early return below means they are added only when at least one
                // whitelisted mask extender was found.
                var extendersCustomFieldsValidator = types.GetRegisteredTypes()
                                          .Where(
                                                     t =>
                                                     t.GetInterfaces().Contains(typeof(ICustomIndexDataValidatorExtender)))
                                          .ToList();

                if (extendersToAdd.Count <= 0)
                {
                    return;
                }

                // This instance is registered as IIndexMaskPresentation only while the extenders
                // are created, so the objects built by WorkItem.Items.AddNew can receive it as a
                // dependency. The finally block removes the registration even when creating an
                // extender throws.
                var locatorKey = workItem.Items.RegisterDependency(typeof(IIndexMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.IndexMaskPresentation", this);
                try
                {
                    this.AddExtenders(extendersToAdd);
                    this.AddExtenders(extendersCustomFieldsValidator);
                }
                finally
                {
                    workItem.Items.UnregisterDependency(locatorKey);
                }
            }
        }

        private void AddExtenders(IList<Type> extendersToAdd)
        {
            // Each type is instantiated through WorkItem.Items.AddNew, and only instances that are
            // IExtender and answer CanExtend(this, null) with true are attached, in list order.
            // Instances failing either test are created but not attached, and a null or empty list
            // does nothing.
            if (extendersToAdd != null && extendersToAdd.Count > 0)
            {
                //add new instances of the found types
                foreach (var indexMaskExtender in from object indexMaskExtender in extendersToAdd.Select(indexMaskExtender => this.WorkItem.Items.AddNew(indexMaskExtender)) where indexMaskExtender is IExtender select (IExtender)indexMaskExtender into indexMaskExtender where indexMaskExtender.CanExtend(this, null) select indexMaskExtender)
                {
                    AddExtender(indexMaskExtender);
                }
            }
        }

        private void SortResponsibleEmployees()
        {
            // Finds the selected client by number and lets the employee manager reorder Employees
            // by that client's ID, then raises Employees so bound lists redraw. Without a matching
            // client the order stays as it is and no notification is raised.
            var client = this.Clients.FirstOrDefault(x => x.Number == this.SelectedClientNumber);
            if (client != null)
            {
                var clientId = client.ID;
                this.EmployeeManager.SortResponsibleEmployeesToTop(clientId, this.Employees);
                this.FirePropertyChanged("Employees");
            }
        }

        private LazyLoadCollection<IBrowseClient> _clients;

        public IList<IBrowseClient> Clients
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Created on the first read, which also starts the asynchronous full load. The
                    // backing field stays null until this getter has run. The SelectedClientNumber
                    // setter reads Clients, so the LoadSingleValue calls that directly follow a
                    // client assignment find the collection created.
                    if (this._clients == null)
                    {
                         this._clients = new SddLazyLoadCollection<IBrowseClient>(this.SddDataAccess);
                        this._clients.LoadFullListAsync();
                    }

                    return _clients;
                }
            }
        }

        private bool _referenceFile;
        private bool _createTaskLinks;

        /// <summary>
        /// Stored as the text of bool.ToString ("True"/"False"), read back with bool.TryParse, and
        /// also part of the baseline index data.
        /// </summary>
        public bool ReferenceFile
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._referenceFile;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._referenceFile != value)
                    {
                        this._referenceFile = value;
                        this.FirePropertyChanged("ReferenceFile");
                    }
                }
            }
        }

        /// <summary>
        /// Reset to false by CreateNewIndexData and stored and restored the same way as
        /// ReferenceFile.
        /// </summary>
        public bool CreateTaskLinks
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._createTaskLinks;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._createTaskLinks != value)
                    {
                        this._createTaskLinks = value;
                        this.FirePropertyChanged("CreateTaskLinks");
                    }
                }
            }
        }

        private BindingList<IBrowseEmployee> _employees;

        public BindingList<IBrowseEmployee> Employees
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Read once from EmployeeDataAccess; the same BindingList instance stays
                    // bound, and SortResponsibleEmployees reorders it whenever the client number
                    // changes.
                    return this._employees ?? (this._employees = this.EmployeeDataAccess.ReadAllEmployees());
                }
            }
        }

        private uint? _selectedEmployee;

        /// <summary>
        /// die zuständigen und hinweisempfangenden MA dürfen nicht mehr hier, sondern nur noch in der Auswahl der Mandanten gefiltert werden! 
        /// </summary>
        public uint? SelectedEmployee
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedEmployee;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // A different responsible employee re-evaluates the topic through UpdateTopic.
                    // An unset employee is stored as "0", which restore and analyzer suggestions
                    // both ignore.
                    if (this._selectedEmployee != value)
                    {
                        this._selectedEmployee = value;
                        this.FirePropertyChanged("SelectedEmployee");
                        this.UpdateTopic();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes made through it directly raise no
        /// notification for SelectedNoticeEmployeesAsString; RefreshSelectedNoticeEmployees raises
        /// one.
        /// </summary>
        public List<uint> SelectedNoticeEmployees
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedNoticeEmployees;
                }
            }
        }

        /// <summary>
        /// Replaces the whole selection with the numbers as given, with no existence or duplicate
        /// check, unlike the text setter, and then announces the text property. A null argument
        /// makes AddRange throw ArgumentNullException after the list has already been cleared.
        /// </summary>
        public void RefreshSelectedNoticeEmployees(IList<uint> selectedEmployees)
        {
            using (Tracer.TraceMethod(selectedEmployees))
            {
                SelectedNoticeEmployees.Clear();
                SelectedNoticeEmployees.AddRange(selectedEmployees);
                this.FirePropertyChanged("SelectedNoticeEmployeesAsString");
            }
        }

        public string SelectedNoticeEmployeesAsString
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Lists the numbers in ascending numeric order, separated by ", ". For
                    // example, [12, 3, 7] reads as "3, 7, 12", and an empty list gives an empty
                    // string.
                    var selectedNoticeEmployeesAsString = new StringBuilder();
                    foreach (var noticeEmployee in this.SelectedNoticeEmployees.OrderBy(e => e))
                    {
                        if (selectedNoticeEmployeesAsString.Length > 0)
                        {
                            selectedNoticeEmployeesAsString.Append(", ");
                        }
                        selectedNoticeEmployeesAsString.Append(noticeEmployee);
                    }


                    return selectedNoticeEmployeesAsString.ToString();
                }
            }
            set
            {
                // Rebuilds the list from a comma-separated entry. A part that parses as uint, with
                // surrounding blanks allowed by the default number style, is kept only if
                // FindEmployee finds that number and it is not yet listed. Any other part is
                // trimmed and searched as text, and kept only when exactly one employee matches.
                // For example, "7, 7, abc" keeps 7 once plus the number of the single match for
                // "abc". Unknown numbers and ambiguous texts are dropped without notice, and the
                // notification is raised even when nothing was kept.
                using (Tracer.TraceMethod(value))
                {
                    this.SelectedNoticeEmployees.Clear();
                    if (!String.IsNullOrEmpty(value))
                    {
                        var entries = value.Split(new[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
                        if (entries.Length != 0)
                        {
                            foreach (var i in entries)
                            {
                                var employeeNumber = 0u;
                                if (uint.TryParse(i, out employeeNumber))
                                {
                                    /*
                                     * eingegebene Nummer muss existieren in Tabelle  Pa_Mandant oder Pa_Sachbearbeiter
                                     * darf nicht 0 sein
                                     * den selben Eintrag darf es nicht geben (es darf kein "Test; Test" geben)
                                     */
                                    if (this.EmployeeDataAccess.FindEmployee(employeeNumber) != null &&
                                        !this.SelectedNoticeEmployees.Contains(employeeNumber))
                                    {
                                        this.SelectedNoticeEmployees.Add(employeeNumber);
                                    }
                                }
                                else
                                {
                                    var employeeSearch = this.EmployeeDataAccess.FindEmployee(i.Trim());
                                    if (employeeSearch.Count == 1)
                                    {
                                        if (!this.SelectedNoticeEmployees.Contains(employeeSearch.First().Number.GetValueOrDefault()))
                                        {
                                            this.SelectedNoticeEmployees.Add(employeeSearch.First().Number.GetValueOrDefault());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    this.FirePropertyChanged("SelectedNoticeEmployeesAsString");
                }
            }
        }

        public bool ShowNoteVisible
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // The note is offered for tax clients and lawfiles but not for RECORD;
                    // SelectedIndexDataType raises ShowNoteVisible on every type change.
                    var result = this.SelectedIndexDataType != "RECORD";
                    return result;
                }
            }
        }

        #region override

        public override string IndexDataFormConfigurationKey
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._indexDataFormConfigurationKey;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {

                    // A new form key recomputes BaselineIndexData, since the baseline contains the
                    // key itself and the type-dependent defaults. The key is also set indirectly
                    // by DetermineConfigurationAndVisibility whenever the type or mail action
                    // changes.
                    if (this._indexDataFormConfigurationKey != value)
                    {
                        this._indexDataFormConfigurationKey = value;
                        this.FirePropertyChanged("IndexDataVisible");
                        this.FirePropertyChanged("IndexDataFormConfigurationKey");
                        this.BaselineIndexData = this.GetBaselineIndexData();
                    }
                }
            }
        }

        public bool IndexDataVisible
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Constant true; the notification raised for it when the form key changes lets
                    // bindings re-read it.
                    var result = true;
                    return result;
                }
            }
        }

        private string _selectedIndexDataType;

        public string SelectedIndexDataType
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedIndexDataType;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // A real type change runs a fixed cascade. Topic fields are refilled from the
                    // rules first. Then the target that does not fit the new type is cleared, the
                    // form configuration is chosen, the access list is reset unless its panel is
                    // user-enabled, and assignments are merged again. Document-type validation
                    // runs last, so it sees the state after all of these steps.
                    if (this._selectedIndexDataType != value)
                    {
                        this._selectedIndexDataType = value;

                        this.FirePropertyChanged("SelectedIndexDataType");

                        BetreffKniggeManager.SetFields(this);

                        if (value == "LAWFILE")
                        {
                            // SelectedClientNumber only accepts a value that matches an entry in
                            // Clients, so null is taken only when the list holds an entry whose
                            // Number is null; otherwise the previous number stays set.
                            this.SelectedClientNumber = null;
                        }
                        else
                        {
                            this.SelectedLawfile = null;
                        }

                        // RECORD never keeps a mail direction; switching to it resets MailAction
                        // to Undefiniert, which the MailAction setter always accepts.
                        if (this._selectedIndexDataType == "RECORD")
                        {
                            this.MailAction = MailType.Undefiniert;
                        }
                        this.DetermineConfigurationAndVisibility();

                        // Unless the access-list panel was enabled by configuration, switching
                        // type drops the chosen access list.
                        if (!AccessControlVisibleConfiguredByUser)
                        {
                            SelectedAccessControlList = null;
                        }

                        // The default hash=true merges the assignment list, keeping the item
                        // instances whose YearOfAssignmentAndNumber is unchanged.
                        this.RefreshAssignments();

                        this.FirePropertyChanged("ShowNoteVisible");
                        this.FirePropertyChanged("ShowClientDataDifference");

                        DoTopicRuleValidation();
                    }
                }
            }
        }

        /// <summary>
        /// Maps each of the three known data types to its fixed form configuration key; an unknown
        /// or null type keeps the current key. Setting the key through the property recomputes the
        /// baseline. Afterwards every mask extender adjusts its own configuration, in the order the
        /// extenders were attached.
        /// </summary>
        private void DetermineConfigurationAndVisibility()
        {
            using (Tracer.TraceMethod())
            {
                switch (this.SelectedIndexDataType)
                {
                    case "TAXCLIENT":
                        this.IndexDataFormConfigurationKey = "1A265069-780F-4188-AF17-4CE94E55F24D";
                        break;

                    case "LAWFILE":
                        this.IndexDataFormConfigurationKey = "AA8FB99E-A10C-4E3E-919C-84707893D2BA";
                        break;

                    case "RECORD":
                        this.IndexDataFormConfigurationKey = "47E48599-644A-4518-AE8A-1D7A999B9FC5";
                        break;
                }

                foreach (var indexMaskPresentationExtender in
                    this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
                {
                    ((IIndexMaskPresentationExtender)indexMaskPresentationExtender).DetermineConfigurationAndVisibility();
                }
            }
        }

        /// <summary>
        /// Appends this mask's keys to the items that base.StoreIndexData left in StoredIndexData,
        /// then the extenders' pairs and the topic keys, and returns the serialized result.
        /// RestoreIndexData replays items in list order, so order matters. DataType precedes
        /// FormConfiguration, so the stored key overrides the one the type setter picked. DataType
        /// also precedes Client and Lawfile, so changing the type cannot clear them afterwards.
        /// </summary>
        public override string StoreIndexData()
        {
            using (Tracer.TraceMethod())
            {
                using (var storeScope = new TraceScope(OfficeComponent.WorkflowModule.StoreIndexData, "Indexdaten serialisieren"))
                {
                    base.StoreIndexData();

                    // The update state is kept only with a selected client; without one,
                    // RestoreIndexData leaves VgsCalled at Undefined.
                    if (this.SelectedClientNumber != null)
                    {
                        StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.VgsCalled", VgsCalled.ToString()));
                    }

                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DataType", this.SelectedIndexDataType));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.FormConfiguration", this.IndexDataFormConfigurationKey));
                    // Null client and employee numbers are written as "0", invariant culture;
                    // RestoreIndexData skips them because it requires values above zero.
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Client", this.SelectedClientNumber.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Responsible", this.SelectedEmployee.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.NoticeEmployees", this.SelectedNoticeEmployeesAsString));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Lawfile", this.SelectedLawfile));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Assignment", this.SelectedAssignment));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.RecordState", this.SelectedBelegStatus));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.AccessControlList", SelectedAccessControlList));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ReferenceFile", ReferenceFile.ToString(CultureInfo.InvariantCulture)));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.CreateTaskLinks", CreateTaskLinks.ToString(CultureInfo.InvariantCulture)));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Worker", SelectedWorker));
                    // MailAction is written on every store, which matters because RestoreIndexData
                    // only hands the extenders their stored pairs when it reaches this key.
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.MailAction", MailAction.ToString()));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.YearOfAssessmentList", this.SelectedYearOfAssessmentList));

                    // Extender keys share one namespace with the mask's own keys. RestoreIndexData
                    // builds a dictionary from all items, and ToDictionary throws
                    // ArgumentException on a repeated key.
                    foreach (var keyValuePair in this.GetActiveExtenders<IIndexMaskPresentationExtender>().SelectMany(presentationExtender => presentationExtender.StoreIndexData()))
                    {
                        StoredIndexData.IndexDataItems.Add(new IndexDataItem(keyValuePair.Key, keyValuePair.Value));
                    }

                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.TopicRules", this.SelectedTopicRule));
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.TopicExtension", this.TopicExtension));
                    // A missing date is written as DateTime.MinValue in the current UI culture.
                    // RestoreIndexData parses with the same UI culture and drops values not
                    // later than MinValue, so an unset date comes back unset.
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentDate", (this.DocumentDate.GetValueOrDefault()).ToString(CultureInfo.CurrentUICulture)));

                    var completeIndexData = SerializeIndexData(StoredIndexData);

                    storeScope.Done();
                    return completeIndexData;
                }
            }
        }

        /// <summary>
        /// Replays serialized items onto the mask one setter at a time in stored order, then
        /// applies the analysis. When deserialization yields no items, only the analysis step runs.
        /// </summary>
        public void RestoreIndexData(string serializedIndexData, string serializedAnalyzerData)
        {
            using (Tracer.TraceMethod(serializedIndexData))
            {
                using (var restoreScope = new TraceScope(OfficeComponent.WorkflowModule.RestoreIndexData, "Indexdaten deserialisieren"))
                {
                    Tracer.Information(TraceCategory, "XML-Indexdaten werden an die Oberfläche gebunden (RestoreIndexData)");

                    var indexData = DeserializeIndexData(serializedIndexData);
                    // Analyzer data is dropped and the update state reset before any setter runs.
                    // Validations triggered during the replay therefore find no analysis and clear
                    // their hints instead of checking against the previous document's analysis.
                    _analyzerData = null;
                    VgsCalled = VgsStates.Undefined;

                    if (indexData != null && indexData.IndexDataItems != null)
                    {
                        // Extenders are held in their prepare state for the whole replay, released
                        // only briefly around client and lawfile assignment, and finished once at
                        // the end.
                        this.ChangeTargetObjectStatesOfPfbPresentations(false);
                        // Full key/value map for the extenders' own restore; a repeated key in the
                        // stored items makes this throw before any value reaches the mask.
                        var indexDataItemDictionary = indexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);
                        using (var setIndexDataScope = new TraceScope(OfficeComponent.WorkflowModule.SetIndexData, "Indexdaten an der Oberfläche setzen"))
                        {
                            foreach (var indexDataEntry in indexData.IndexDataItems)
                            {
                                switch (indexDataEntry.Key)
                                {
                                    case "IndexMask.DataType":

                                        // Setting the type first also re-picks the form key,
                                        // clears the other type's target and merges assignments;
                                        // later items refine that state.
                                        this.SelectedIndexDataType = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.FormConfiguration":

                                        // An empty stored key keeps the key that the DataType item
                                        // already chose.
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.IndexDataFormConfigurationKey = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.Lawfile":

                                        // For the assignment the extenders are finished, and
                                        // prepared again right after, and
                                        // SuspendWhileRefreshingIndexData is lifted. Code that
                                        // checks the flag therefore sees a normal, unsuspended
                                        // change. The caller's suspend value is put back
                                        // afterwards.
                                        this.ChangeTargetObjectStatesOfPfbPresentations(true);
                                        var suspend = this.SuspendWhileRefreshingIndexData;
                                        this.SuspendWhileRefreshingIndexData = false;

                                        this.SelectedLawfile = indexDataEntry.Value;
                                        // Only in the IsPhantasyPro environment does the lawfile
                                        // collection fetch the selected entry through
                                        // LoadSingleValue.
                                        if (this.InstalledEnvironmentManager.GetInstalledEnvironment().IsPhantasyPro)
                                        {
                                            _lawfiles.LoadSingleValue(this);
                                        }

                                        this.ChangeTargetObjectStatesOfPfbPresentations(false);

                                        this.SuspendWhileRefreshingIndexData = suspend;
                                        break;

                                    case "IndexMask.Client":

                                        ulong tmpClient;
                                        // Non-numeric, zero or missing client numbers are skipped;
                                        // for example, the "0" that StoreIndexData writes for no
                                        // client leaves SelectedClientNumber null.
                                        if (!ulong.TryParse(indexDataEntry.Value, out tmpClient) || tmpClient <= 0)
                                        {
                                            continue;
                                        }

                                        this.ChangeTargetObjectStatesOfPfbPresentations(true);
                                        suspend = this.SuspendWhileRefreshingIndexData;
                                        this.SuspendWhileRefreshingIndexData = false;

                                        // Same finish/unsuspend bracket as the lawfile branch. The
                                        // setter only takes the number when an entry with that
                                        // number is already in Clients.
                                        this.SelectedClientNumber = tmpClient;

                                        _clients.LoadSingleValue(this);
                                        this.ChangeTargetObjectStatesOfPfbPresentations(false);

                                        this.SuspendWhileRefreshingIndexData = suspend;
                                        break;

                                    case "IndexMask.Assignment":

                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }

                                        this.SelectedAssignment = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.YearOfAssessment":
                                        // Year and month count only when they parse as short and
                                        // are above zero; "0", "-1" or "abc" leave the current
                                        // value.
                                        var tmpYearOfAssessment = short.MinValue;
                                        if (!short.TryParse(indexDataEntry.Value, out tmpYearOfAssessment) || tmpYearOfAssessment <= 0)
                                        {
                                            continue;
                                        }
                                        this.SelectedYearOfAssessment = tmpYearOfAssessment;
                                        break;

                                    case "IndexMask.YearOfAssessmentList":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.SelectedYearOfAssessmentList = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.MonthOfAssessment":
                                        var tmpMonthOfAssessment = short.MinValue;
                                        if (!short.TryParse(indexDataEntry.Value, out tmpMonthOfAssessment) || tmpMonthOfAssessment <= 0)
                                        {
                                            continue;
                                        }
                                        this.SelectedMonthOfAssessment = tmpMonthOfAssessment;
                                        break;

                                    case "IndexMask.Area":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.SelectedBereich = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.Folder":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.SelectedOrdner = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.Register":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.SelectedRegister = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.Topic":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.Topic = indexDataEntry.Value;

                                        break;

                                    case "IndexMask.TopicRules":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.SelectedTopicRule = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.TopicExtension":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.TopicExtension = indexDataEntry.Value;
                                        break;

                                    // Taken as is, including null or empty, unlike most string
                                    // items, which are skipped when empty.
                                    case "IndexMask.DocumentState":
                                        this.SelectedDocumentStatus = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.DocumentDate":
                                        DateTime tmpDocumentDate;
                                        // Values that fail to parse, or equal DateTime.MinValue as
                                        // written for an unset date, are skipped. The reminder and
                                        // ZUGFeRD invoice dates below use the same rule.
                                        if (!DateTime.TryParse(indexDataEntry.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out tmpDocumentDate) || !(tmpDocumentDate > DateTime.MinValue))
                                        {
                                            continue;
                                        }
                                        this.DocumentDate = tmpDocumentDate;
                                        break;

                                    case "IndexMask.ReminderDate":
                                        DateTime tmpReminderDate;
                                        if (!DateTime.TryParse(indexDataEntry.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out tmpReminderDate) || !(tmpReminderDate > DateTime.MinValue))
                                        {
                                            continue;
                                        }
                                        this.ReminderDate = tmpReminderDate;
                                        break;

                                    // Taken as is, so a stored empty record status overrides the
                                    // "zu buchen" default that CreateNewIndexData set.
                                    case "IndexMask.RecordState":
                                        this.SelectedBelegStatus = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.Responsible":
                                        var tmpResponsible = 0u;
                                        if (!uint.TryParse(indexDataEntry.Value, out tmpResponsible) || tmpResponsible <= 0u)
                                        {
                                            continue;
                                        }

                                        this.SelectedEmployee = tmpResponsible;
                                        break;

                                    case "IndexMask.NoticeEmployees":
                                        // Every positive number from the comma list is appended,
                                        // without FindEmployee checks and without clearing first.
                                        // CreateNewIndexData clears the list before a restore. A
                                        // stored "3, 7, 12" comes back as [3, 7, 12], because
                                        // blank parts are removed and uint.TryParse accepts the
                                        // leading spaces. No notification for the text property is
                                        // raised here.
                                        var noticeEmployees = indexDataEntry.Value != null ? indexDataEntry.Value.Split(new[] { ",", }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };

                                        for (var i = 0; i < noticeEmployees.Length; ++i)
                                        {
                                            if (uint.TryParse(noticeEmployees[i], out tmpResponsible) && tmpResponsible > 0u)
                                            {
                                                this.SelectedNoticeEmployees.Add(tmpResponsible);
                                            }
                                        }
                                        break;

                                    // A null or empty stored note becomes string.Empty, so the
                                    // note is always replaced, never left from before.
                                    case "IndexMask.Note":
                                        if (!string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            this.Note = indexDataEntry.Value;
                                        }
                                        else
                                        {
                                            this.Note = string.Empty;
                                        }
                                        break;

                                    case "IndexMask.ReferenceFile":
                                        bool tempBool;
                                        if (!bool.TryParse(indexDataEntry.Value, out tempBool))
                                        {
                                            continue;
                                        }
                                        this.ReferenceFile = tempBool;
                                        break;

                                    case "IndexMask.CreateTaskLinks":
                                        if (!bool.TryParse(indexDataEntry.Value, out tempBool))
                                        {
                                            continue;
                                        }
                                        this.CreateTaskLinks = tempBool;
                                        break;

                                    case "IndexMask.ShowNote":
                                        if (!bool.TryParse(indexDataEntry.Value, out tempBool))
                                        {
                                            continue;
                                        }
                                        this.ShowNote = tempBool;
                                        break;

                                    case "IndexMask.Worker":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.SelectedWorker = indexDataEntry.Value;
                                        break;

                                    // Access lists are restored only when the panel is enabled by
                                    // configuration.
                                    case "IndexMask.AccessControlList":
                                        if (!AccessControlVisibleConfiguredByUser ||
                                            string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        SelectedAccessControlList = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.MailAction":
                                        var mailType = MailType.Undefiniert;
                                        // An unparsable value keeps the current mail action, and
                                        // the setter may still refuse a parsed direction whose
                                        // communication extender is not active.
                                        if (Enum.TryParse(indexDataEntry.Value, out mailType))
                                        {
                                            this.MailAction = mailType;
                                        }

                                        // This key also starts the extenders' own restore. Each
                                        // pass calls PrepareRestoreIndexData and RestoreIndexData,
                                        // with the full dictionary, on every currently active mask
                                        // extender, including ones already handled. Passes repeat
                                        // while an active extender has not been handled, so
                                        // extenders that become active through another's restore
                                        // are reached too. Without a MailAction item the extenders
                                        // receive no restore call.
                                        var fullfilledExtenders = new List<IIndexMaskPresentationExtender>();
                                        while (this.GetActiveExtenders<IIndexMaskPresentationExtender>().Any(p => !fullfilledExtenders.Contains(p)))
                                        {
                                            foreach (var indexMaskPresentationExtender in this.GetActiveExtenders<IIndexMaskPresentationExtender>())
                                            {
                                                indexMaskPresentationExtender.PrepareRestoreIndexData();
                                                indexMaskPresentationExtender.RestoreIndexData(indexDataItemDictionary);
                                                fullfilledExtenders.Add(indexMaskPresentationExtender);
                                            }
                                        }
                                        break;

                                    case "IndexMask.VgsCalled":
                                        var tmpCalled = VgsStates.Undefined;
                                        // An unknown state name is skipped. Assigning a new state
                                        // runs client validation, which finds no analysis at this
                                        // point and clears the client hints.
                                        if (!Enum.TryParse(indexDataEntry.Value, out tmpCalled))
                                        {
                                            continue;
                                        }
                                        VgsCalled = tmpCalled;
                                        break;

                                    case "IndexMask.IsZugferdInvoice":
                                        if (!bool.TryParse(indexDataEntry.Value, out tempBool))
                                        {
                                            continue;
                                        }
                                        this.IsZugferdInvoice = tempBool;
                                        break;

                                    case "IndexMask.ZugferdResultType":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.ZugferdResultType = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.ZugferdResult":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.ZugferdResultText = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.ZugferdInvoiceNumber":
                                        if (string.IsNullOrEmpty(indexDataEntry.Value))
                                        {
                                            continue;
                                        }
                                        this.ZugferdInvoiceNumber = indexDataEntry.Value;
                                        break;

                                    case "IndexMask.ZugferdInvoiceAmount":
                                        decimal tmpZugferdInvoiceAmount;
                                        // decimal.TryParse uses the current culture; unparsable
                                        // amounts and decimal.MinValue are skipped.
                                        if (!decimal.TryParse(indexDataEntry.Value, out tmpZugferdInvoiceAmount) || !(tmpZugferdInvoiceAmount > decimal.MinValue))
                                        {
                                            continue;
                                        }
                                        this.ZugferdInvoiceAmount = tmpZugferdInvoiceAmount;
                                        break;

                                    case "IndexMask.ZugferdInvoiceDate":
                                        DateTime tmpZugferdInvoiceDate;
                                        if (DateTime.TryParse(indexDataEntry.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out tmpZugferdInvoiceDate) &&
                                            (tmpZugferdInvoiceDate > DateTime.MinValue))
                                        {
                                            this.ZugferdInvoiceDate = tmpZugferdInvoiceDate;
                                        }
                                        break;
                                }
                            }

                            setIndexDataScope.Done();
                        }

                        // Extenders leave their prepare state only after every item has been
                        // applied.
                        this.ChangeTargetObjectStatesOfPfbPresentations(true);
                    }

                    // The analysis is applied after the stored values, so it only fills gaps; it
                    // also runs when no stored data could be read.
                    this.RestoreAnalyzerData(serializedAnalyzerData);
                    restoreScope.Done();
                }
            }
        }

        /// <summary>
        /// Fills fields that are still empty from the analysis, one analyzer key at a time. Most
        /// keys use their first alternative, while the client key uses the candidates marked for
        /// preassignment. Lawfile and DataType suggestions are taken only when the document carries
        /// no stored index data at all. Client sort orders are recomputed every time, from the
        /// client suggestions when present and to neutral otherwise.
        /// </summary>
        public void RestoreAnalyzerData(string serializedAnalyzerData)
        {
            using (var analyserScope = new TraceScope(OfficeComponent.WorkflowModule.ShowAnalyserData, "Analysedaten an der Oberfläche setzen"))
            {
                this.AnalyzerData = DeserializeAnalyserData(serializedAnalyzerData);

                // Without analyzer items, every client only gets the neutral sort order;
                // suspension is not touched and PreviousIndexData is not re-taken.
                if (this.AnalyzerData == null || (this.AnalyzerData != null && this.AnalyzerData.Item == null))
                {
                    FilterClients(null);
                    return;
                }

                var clientsFilterred = false;
                var tempSuspended = this.SuspendWhileRefreshingIndexData;
                // Side effects are enabled while suggestions are applied, and the caller's suspend
                // state is put back at the end.
                this.SuspendWhileRefreshingIndexData = false;

                foreach (var analyzerDataItem in this.AnalyzerData.Item)
                {
                    // Items without alternatives are skipped, so every branch below has an
                    // Alternative[0] to read.
                    if (analyzerDataItem.Alternative == null || analyzerDataItem.Alternative.Count == 0)
                    {
                        continue;
                    }

                    switch (analyzerDataItem.Key)
                    {
                        case "IndexMask.Client":
                            {
                                // Both client hints are withdrawn first, so only the outcome of
                                // this pass is shown.
                                FireRemoveMessagesInQualityWindow("DKO10049");
                                FireRemoveMessagesInQualityWindow("DKO10050");
                                // A client is suggested only when none is set and the type is not
                                // LAWFILE. The first candidate marked Preassign with a positive
                                // number is used. For example, [("abc", preassign), ("1002", not
                                // preassign), ("1003", preassign)] selects 1003.
                                if (!this.SelectedClientNumber.HasValue || this.SelectedClientNumber <= 0)
                                {
                                    if (SelectedIndexDataType != "LAWFILE")
                                    {
                                        foreach (var candidate in analyzerDataItem.Alternative)
                                        {
                                            if (!candidate.Preassign)
                                            {
                                                continue;
                                            }

                                            var clientNo = 0uL;
                                            if (!ulong.TryParse(candidate.Value, out clientNo) || clientNo <= 0)
                                            {
                                                continue;
                                            }

                                            this.SelectedClientNumber = clientNo;
                                            _clients.LoadSingleValue(this);

                                            // DKO10050 is shown when the chosen candidate was
                                            // preassigned because of the document type.
                                            if (candidate.PreassignBecauseOfDocumentType)
                                            {
                                                FireShowMessageObjectInQualityWindow("DKO10050");
                                            }
                                            break;
                                        }

                                        // DKO10049 is shown when no candidate ended up selected,
                                        // including when the setter refused a number missing from
                                        // Clients.
                                        if (!this.SelectedClientNumber.HasValue || this.SelectedClientNumber <= 0)
                                        {
                                            this.FireShowMessageObjectInQualityWindow("DKO10049");
                                        }
                                    }
                                }

                                // Sort order and client validation follow for every client item,
                                // even when a client was already selected before.
                                clientsFilterred = true;
                                FilterClients(analyzerDataItem);
                                DoClientValidation();
                                break;
                            }
                        case "IndexMask.Assignment":
                            if (string.IsNullOrEmpty(this.SelectedAssignment) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedAssignment = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.YearOfAssessment":
                            if (!this.SelectedYearOfAssessment.HasValue || this.SelectedYearOfAssessment <= 0)
                            {
                                short yearOfAssessment;
                                if (short.TryParse(analyzerDataItem.Alternative[0].Value, out yearOfAssessment) && yearOfAssessment > 0)
                                {
                                    // SuspendAssignmentRefresh is raised only around this one
                                    // assignment and reset right after, unlike the month, which is
                                    // set without it.
                                    this.SuspendAssignmentRefresh = true;
                                    this.SelectedYearOfAssessment = yearOfAssessment;
                                    this.SuspendAssignmentRefresh = false;
                                }
                            }
                            break;

                        case "IndexMask.YearOfAssessmentList":
                            if (string.IsNullOrEmpty(this.SelectedYearOfAssessmentList) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedYearOfAssessmentList = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.MonthOfAssessment":
                            if (!this.SelectedMonthOfAssessment.HasValue || this.SelectedMonthOfAssessment <= 0)
                            {
                                short monthOfAssessment;
                                if (short.TryParse(analyzerDataItem.Alternative[0].Value, out monthOfAssessment) && monthOfAssessment > 0)
                                {
                                    this.SelectedMonthOfAssessment = monthOfAssessment;
                                }
                            }
                            break;

                        case "IndexMask.Area":
                            if (string.IsNullOrEmpty(this.SelectedBereich) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedBereich = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.Folder":
                            if (string.IsNullOrEmpty(this.SelectedOrdner) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedOrdner = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.Register":
                            if (string.IsNullOrEmpty(this.SelectedRegister) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedRegister = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.Topic":
                            if (string.IsNullOrEmpty(this.Topic) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.Topic = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        // The topic-rule item is not copied. It starts document-type validation,
                        // which may choose the analysed rule, and then switches the rules engine
                        // off. The ExecuteRules call that follows in CreateNewIndexData therefore
                        // runs with the engine disabled, and the engine is switched back on in
                        // that method's finally block.
                        case "IndexMask.TopicRules":
                            DoTopicRuleValidation();
                            this.RulesEngine.IsEnabled = false;
                            break;

                        case "IndexMask.TopicExtension":
                            if (string.IsNullOrEmpty(this.TopicExtension) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.TopicExtension = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.DocumentState":
                            if (string.IsNullOrEmpty(this.SelectedDocumentStatus) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedDocumentStatus = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.DocumentDate":
                            if (!this.DocumentDate.HasValue)
                            {
                                DateTime tmpDocumentDate;
                                if (DateTime.TryParse(analyzerDataItem.Alternative[0].Value, out tmpDocumentDate) && tmpDocumentDate > DateTime.MinValue)
                                {
                                    this.DocumentDate = tmpDocumentDate;
                                }
                            }
                            break;

                        case "IndexMask.ReminderDate":
                            if (!this.ReminderDate.HasValue)
                            {
                                DateTime tempReminderDate;
                                if (DateTime.TryParse(analyzerDataItem.Alternative[0].Value, out tempReminderDate) && tempReminderDate > DateTime.MinValue)
                                {
                                    this.ReminderDate = tempReminderDate;
                                }
                            }
                            break;

                        case "IndexMask.RecordState":
                            if (string.IsNullOrEmpty(this.SelectedBelegStatus) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedBelegStatus = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.Responsible":
                            if (!this.SelectedEmployee.HasValue || this.SelectedEmployee <= 0)
                            {
                                uint tempEmployeeID;
                                if (uint.TryParse(analyzerDataItem.Alternative[0].Value, out tempEmployeeID) && tempEmployeeID > 0)
                                {
                                    this.SelectedEmployee = tempEmployeeID;
                                }
                            }
                            break;

                        case "IndexMask.Note":
                            if (string.IsNullOrEmpty(this.Note) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.Note = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.Worker":
                            if (string.IsNullOrEmpty(this.SelectedWorker) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                this.SelectedWorker = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.AccessControlList":
                            if (AccessControlVisibleConfiguredByUser && string.IsNullOrEmpty(SelectedAccessControlList) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                SelectedAccessControlList = analyzerDataItem.Alternative[0].Value;
                            }
                            break;

                        case "IndexMask.Lawfile":
                            // A lawfile is suggested only for documents without stored index data.
                            // In the IsPhantasyPro environment the complete lawfile list is loaded
                            // first when needed, and the value is lower-cased before it is set.
                            if (this.CheckForEmptyIndexData() && string.IsNullOrEmpty(this.SelectedLawfile) && !string.IsNullOrEmpty(analyzerDataItem.Alternative[0].Value))
                            {
                                if (this.InstalledEnvironmentManager.GetInstalledEnvironment().IsPhantasyPro && !_lawfiles.IsLoaded)
                                {
                                    _lawfiles.LoadFullList();
                                }

                                this.SelectedLawfile = analyzerDataItem.Alternative[0].Value.ToLower();
                            }
                            break;

                        case "IndexMask.DataType":
                            // Also limited to documents without stored index data. Items are
                            // handled in analyzer order, so a DataType item that comes after a
                            // Client or Lawfile item can clear what those items set.
                            if (this.CheckForEmptyIndexData())
                            {
                                this.SelectedIndexDataType = analyzerDataItem.Alternative[0].Value;
                            }
                            break;
                    }
                }

                // Without a client item, every client gets the neutral order, so orders from an
                // earlier document do not remain.
                if (!clientsFilterred)
                {
                    FilterClients(null);
                }

                // For a document without stored index data, the state after the suggestions
                // becomes the new PreviousIndexData snapshot.
                if (this.CheckForEmptyIndexData())
                {
                    this.PreviousIndexData = this.StoreIndexData();
                }

                this.SuspendWhileRefreshingIndexData = tempSuspended;
                analyserScope.Done();
            }
        }

        /// <summary>
        /// True when there is no document, or when the index data that CreateNewIndexData would
        /// restore is null, empty or whitespace. That is the container's data when the document
        /// belongs to a container, otherwise the document's own.
        /// </summary>
        private bool CheckForEmptyIndexData()
        {
            if (this.Document == null)
            {
                return true;
            }

            if (this.Document.Container != null)
            {
                if (String.IsNullOrWhiteSpace(this.Document.Container.IndexData))
                {
                    return true;
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(this.Document.IndexData))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets SortOrder on every client: 0 for entries without a number, the 1-based position of
        /// the first alternative with the same text, or 100 otherwise. For example, alternatives
        /// ["1002", "1001"] give client 1001 order 2, client 1002 order 1, and every other numbered
        /// client 100. A null item gives all numbered clients 100.
        /// </summary>
        private void FilterClients(AnalyserDataItem item)
        {
            using (var filterScope = new TraceScope(OfficeComponent.WorkflowModule.FilterClients, "Mandanten sortieren"))
            {
                foreach (var sddClient in this.Clients)
                {
                    if (sddClient.Number == null)
                    {
                        sddClient.SortOrder = 0;
                    }
                    else
                    {
                        var pos = 100;
                        if (item != null && item.Alternative != null && item.Alternative.Count > 0)
                        {
                            // erst mal aufgrund hoher Wahrscheinlichkeiten sortieren
                            foreach (var analyzerDataItemAlternative in item.Alternative)
                            {
                                // The match is exact text, so an alternative with leading zeros
                                // such as "01002" does not match client 1002.
                                if (sddClient.Number.ToString() == analyzerDataItemAlternative.Value)
                                {
                                    pos = item.Alternative.IndexOf(analyzerDataItemAlternative) + 1;
                                    break;
                                }
                            }
                        }
                        sddClient.SortOrder = pos;
                    }
                }

                filterScope.Done();
            }
        }

        /// <summary>
        /// Checks the selected client against the analysed client data through the first active
        /// client validator and publishes the results. Hints are cleared instead when the update
        /// was already called, when a client was created, when no analysis exists, or when the top
        /// client alternative differs from the selected number. For example, alternatives ["1001",
        /// "1002"] with 1002 selected clear the hints, because only the top alternative counts.
        /// </summary>
        private void DoClientValidation()
        {
            if (VgsCalled == VgsStates.TaxClientCreated || VgsCalled == VgsStates.Called || _analyzerData == null || _analyzerData.Item == null)
            {
                RemoveClientDataCareHints();
                return;
            }

            ulong analysedClientNumber;
            var clientItem = _analyzerData.Item.FirstOrDefault(d => d.Key == "IndexMask.Client");
            if (clientItem == null || clientItem.Alternative == null || clientItem.Alternative.Count < 1 ||
                !ulong.TryParse(clientItem.Alternative[0].Value, out analysedClientNumber) ||
                analysedClientNumber != this.SelectedClientNumber)
            {
                RemoveClientDataCareHints();
                return;
            }

            // Without a client validator the method returns without clearing earlier hints.
            var clientValidator = this.GetActiveExtenders<IClientValidatorExtender>().FirstOrDefault();
            if (clientValidator == null)
            {
                return;
            }

            ((ICustomIndexDataValidatorExtender)clientValidator).ObjectToValidate = _analyzerData;
            // Results are written to the shared ValidationResults state key before the quality
            // window is told to show them.
            var validationResults = ValidationManager.Validate(this, new ValidationParameters("panelClient", new Collection<IExtender> { (IExtender)clientValidator }, new ExtenderContext()));
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = validationResults;
            FireShowValidationResultsInQualityWindow();

            if (validationResults != null && ((ICollection<IValidationResult>)validationResults).Count > 0)
            {
                // ValidationItem is unboxed as ulong, so the validator has to store the client
                // number there as a boxed ulong. Each result overwrites the flag, so the last
                // result decides whether the client data difference is shown.
                foreach (IValidationResult validationResult in validationResults)
                {
                    WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] =
                        (ulong)(object)validationResult.ValidationItem == this._selectedClientNumber;
                }
            }
            else
            {
                WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] = false;
            }
        }

        /// <summary>
        /// Runs only when analysis exists and no topic rule is chosen. With no findings, the
        /// validator's analysed rule is taken through the setter. With findings, the missing
        /// mapping flag and the analysed document type name go to the work-item state.
        /// </summary>
        private void DoTopicRuleValidation()
        {
            RemoveDocumentTypeHints();

            if (this.AnalyzerData == null || !string.IsNullOrEmpty(this.SelectedTopicRule))
            {
                return;
            }

            var documentTypeValidator = this.GetActiveExtenders<IDocumentTypeValidatorExtender>().FirstOrDefault();
            if (documentTypeValidator == null)
            {
                return;
            }

            ((ICustomIndexDataValidatorExtender)documentTypeValidator).ObjectToValidate = this.AnalyzerData;
            // The field is emptied directly, without notification, before the validator runs.
            this._selectedTopicRule = string.Empty;
            var validationResults = ValidationManager.Validate(this, new ValidationParameters("panelTopicRulesDocumentType", new Collection<IExtender> { (IExtender)documentTypeValidator }, new ExtenderContext()));
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = validationResults;
            FireShowValidationResultsInQualityWindow();

            if (validationResults == null || ((ICollection<IValidationResult>)validationResults).Count < 1)
            {
                // Because the field was emptied just before, any non-blank analysed rule counts as
                // a change, so the setter raises its notifications and refreshes assignments.
                if (!string.IsNullOrWhiteSpace(documentTypeValidator.AnalysedTopicRule))
                {
                    this.SelectedTopicRule = documentTypeValidator.AnalysedTopicRule;
                }

                RemoveDocumentTypeHints();
                return;
            }

            // The missing mapping flag and type name share work-item state with the quality
            // window; the field is reset to null, again without notification.
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMappingDocumentTypeName"] = documentTypeValidator.AnalysedDocumentTypeName;
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping"] = true;
            this._selectedTopicRule = null;
        }

        /// <summary>
        /// false puts every mask extender into its prepare state and true finishes it; restore code
        /// toggles this around single assignments, so the calls must stay paired.
        /// </summary>
        private void ChangeTargetObjectStatesOfPfbPresentations(bool activate)
        {
            foreach (IIndexMaskPresentationExtender presentationExtender in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
            {
                if (activate)
                {
                    presentationExtender.FinishRestoreIndexData();
                }
                else
                {
                    presentationExtender.PrepareRestoreIndexData();
                }
            }
        }

        /// <summary>
        /// Describes what a fresh mask of the current type holds. Type, form key and reference flag
        /// are always included, plus an area value for TAXCLIENT and LAWFILE. For those two types
        /// the document status described "offen" is added, and for RECORD the record status
        /// described "zu buchen", each only if such a status exists. The ZUGFeRD defaults are added
        /// last.
        /// </summary>
        private SerializedIndexData GetBaselineIndexData()
        {
            var baselineIndexData = new SerializedIndexData();
            // Statuses are matched by their exact description text; if no entry carries that
            // description, the baseline simply leaves the status out.
            var openDocumentStatus = this.DocumentStatus.FirstOrDefault(d => d.Description == "offen");
            var toBookBelegStatus = this.BelegStatus.FirstOrDefault(d => d.Description == "zu buchen");

            baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DataType", this.SelectedIndexDataType));
            baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.FormConfiguration", this.IndexDataFormConfigurationKey));
            baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ReferenceFile", Convert.ToString(this.ReferenceFile)));

            if (this.SelectedIndexDataType == "TAXCLIENT")
            {
                baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Area", "1"));
            }
            else if (this.SelectedIndexDataType == "LAWFILE")
            {
                baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Area", "33"));
            }

            if (this.SelectedIndexDataType == "RECORD")
            {
                if (toBookBelegStatus != null)
                {
                    baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.RecordState", Convert.ToString(toBookBelegStatus.ID)));
                }
            }
            else if (this.SelectedIndexDataType == "TAXCLIENT" || this.SelectedIndexDataType == "LAWFILE")
            {
                if (openDocumentStatus != null)
                {
                    baselineIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentState", Convert.ToString(openDocumentStatus.ID)));
                }
            }

            AddBaseLineZUGFeRDInfos(baselineIndexData);
            return baselineIndexData;
        }

        /// <summary>
        /// Resets the mask and optionally restores the current document.
        /// SuspendWhileRefreshingIndexData stays true during the reset. The order is fixed: base
        /// reset and extender resets, clearing of all selections, rules engine mode, restore of
        /// stored data and analysis, then the new-index-data rules. The finally block runs even
        /// when a step throws: it lifts suspension, raises queued notifications, re-enables the
        /// rules engine and recomputes the baseline, the ZUGFeRD result and PreviousIndexData.
        /// </summary>
        public override void CreateNewIndexData(bool withRestore)
        {
            using (Tracer.TraceMethod(withRestore))
            {
                using (var createScope = new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexData, "Indexdaten erstellen"))
                {
                    this.SuspendWhileRefreshingIndexData = true;
                    base.CreateNewIndexData(withRestore);
                    this.AnalyzerData = null;

                    using (var extendersScope = new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexDataOfExtenders, "Indexdaten der Extender erstellen"))
                    {
                        // Iterates over a copy of Extenders, so an extender that changes the
                        // collection during its reset does not break the enumeration.
                        foreach (IIndexMaskPresentationExtender presentationExtender in this.Extenders.ToList().Where(e => e is IIndexMaskPresentationExtender))
                        {
                            using (var extenderScope = new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexDataOfExtenders, string.Format("Indexdaten von {0} erstellen", presentationExtender.Key)))
                            {
                                using (BenchmarkTraceService.TraceScope(string.Format("Indexdaten von {0} erstellen", presentationExtender.Key)))
                                {
                                    presentationExtender.CreateNewIndexData();
                                }

                                extenderScope.Done();
                            }
                        }

                        extendersScope.Done();
                    }

                    try
                    {
                        // Only an unset type defaults to TAXCLIENT; a type chosen earlier survives
                        // the reset.
                        if (this.SelectedIndexDataType == null)
                        {
                            this.SelectedIndexDataType = "TAXCLIENT";
                        }

                        this.SelectedClientNumber = null;
                        this.SelectedAssignment = null;
                        this.SelectedLawfile = null;
                        this.SelectedEmployee = null;
                        this.SelectedNoticeEmployees.Clear();
                        // Suspension is lifted just while the topic rule is cleared, so its setter
                        // refills the topic fields for the emptied rule; under suspension it would
                        // skip that call.
                        this.SuspendWhileRefreshingIndexData = false;
                        this.SelectedTopicRule = null;
                        this.SuspendWhileRefreshingIndexData = true;
                        this.Topic = null;
                        this.TopicExtension = string.Empty;
                        this.SelectedYearOfAssessmentList = string.Empty;
                        this.DocumentDate = null;
                        this.SelectedAccessControlList = null;
                        this.SelectedWorker = null;
                        this.CreateTaskLinks = false;

                        // A new record starts with the "zu buchen" status when such a status
                        // exists, otherwise with an empty status.
                        var toBookBelegStatus = this.BelegStatus.FirstOrDefault(d => d.Description == "zu buchen");
                        this.SelectedBelegStatus = toBookBelegStatus != null ? toBookBelegStatus.ID : string.Empty;
                        this.MailAction = MailType.Undefiniert;

                        // The rules engine is switched on for documents without stored index data,
                        // whether the document's own or the container's, and off otherwise.
                        // RestoreAnalyzerData can still switch it off for a topic-rule item.
                        if (this.RulesEngine != null && this.Document != null)
                        {
                            if (this.Document.Container == null && string.IsNullOrEmpty(this.Document.IndexData))
                            {
                                this.RulesEngine.IsEnabled = true;
                            }
                            else if (this.Document.Container != null && string.IsNullOrEmpty(this.Document.Container.IndexData))
                            {
                                this.RulesEngine.IsEnabled = true;
                            }
                            else
                            {
                                this.RulesEngine.IsEnabled = false;
                            }
                        }

                        if (withRestore && this.Document != null)
                        {
                            string serializedIndexData;
                            var serializedAnalyzerData = string.Empty;
                            // Container documents take their index data from the container and
                            // their analysis from its first document; an empty container leaves
                            // the analysis empty. Other documents supply both themselves.
                            if (this.Document.Container != null)
                            {
                                serializedIndexData = this.Document.Container.IndexData;
                                if (this.Document.Container.Documents != null && this.Document.Container.Documents.Count > 0)
                                {
                                    serializedAnalyzerData = this.Document.Container.Documents[0].AnalyzerData;
                                }
                            }
                            else
                            {
                                serializedIndexData = this.Document.IndexData;
                                serializedAnalyzerData = this.Document.AnalyzerData;
                            }

                            this.RestoreIndexData(serializedIndexData, serializedAnalyzerData);
                        }

                        if (this.RulesEngine != null)
                        {
                            // New-index-data rules run after the restore, against the restored and
                            // suggested values.
                            this.RulesEngine.ExecuteRules(this, RuleTrigger.NewIndexData);
                        }

                        // Runs again after the restore, so for any of the three known types it
                        // overrides a form key restored from the IndexMask.FormConfiguration item.
                        this.DetermineConfigurationAndVisibility();
                    }
                    finally
                    {
                        // Suspension always ends here, even if the reset or restore threw.
                        this.SuspendWhileRefreshingIndexData = false;

                        using (var propertiesScope = new TraceScope(OfficeComponent.WorkflowModule.CreateNewIndexDataProperties, "Indexdaten erstellen - Properties aktualisieren"))
                        {
                            // Every property name collected in QueuedPropertyChanges is raised in
                            // order, and the queue is emptied.
                            foreach (string propertyName in this.QueuedPropertyChanges)
                            {
                                this.FirePropertyChanged(propertyName);
                            }

                            this.QueuedPropertyChanges.Clear();
                            propertiesScope.Done();
                        }

                        if (this.RulesEngine != null)
                        {
                            this.RulesEngine.IsEnabled = true;
                        }

                        // Baseline and previous-state snapshot are taken last, so they describe
                        // the final state after all resets, restores and ZUGFeRD processing.
                        this.BaselineIndexData = this.GetBaselineIndexData();
                        this.ProcessZUGFeRDResult();
                        this.PreviousIndexData = this.StoreIndexData();
                    }

                    createScope.Done();
                }
            }
        }
        #endregion

        /// <summary>
        /// A separate client Guid: changing it updates the topic and refreshes workers, but it is
        /// never stored, restored or checked against Clients, and RefreshWorkers works from
        /// SelectedClientNumber.
        /// </summary>
        public Guid SelectedClient
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedClient;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._selectedClient != value)
                    {
                        this._selectedClient = value;
                        this.FirePropertyChanged("SelectedClient");
                        this.UpdateTopic();
                        this.RefreshWorkers();
                    }
                }
            }
        }

        public ulong? SelectedClientNumber
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedClientNumber;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // A new number is only taken when an entry with that number is in Clients at
                    // that moment; anything else is ignored without notice.
                    if (this._selectedClientNumber != value && this.Clients.FirstOrDefault(c => c.Number == value) != null)
                    {
                        this._selectedClientNumber = value;

                        using (new TraceScope(OfficeComponent.WorkflowModule.SetSelectedTopicRule, "SelectedClientNumber - FirePropertyChanged"))
                        {
                            this.FirePropertyChanged("SelectedClientNumber");
                        }


                        // For tax clients, the assignment list is rebuilt from scratch for the new
                        // client and any lawfile is cleared. Topic, workers, employee order and
                        // client validation follow for every type, and SddEditManager.DetachEvents
                        // is called last.
                        if (this.SelectedIndexDataType == "TAXCLIENT")
                        {
                            this.RefreshAssignments(false);
                            this.SelectedLawfile = null;
                        }

                        this.UpdateTopic();
                        this.RefreshWorkers();
                        this.SortResponsibleEmployees();
                        this.DoClientValidation();
                        SddEditManager.DetachEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Not stored or restored; a change only updates the topic.
        /// </summary>
        public string SelectedClientName
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedClientName;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._selectedClientName != value)
                    {
                        this._selectedClientName = value;
                        this.FirePropertyChanged("SelectedClientName");
                        this.UpdateTopic();
                    }
                }
            }
        }

        private LazyLoadCollection<IBrowseLawfile> _lawfiles;

        public IList<IBrowseLawfile> Lawfiles
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Created on first read without starting a load. RestoreAnalyzerData loads the
                    // full list on demand, and RestoreIndexData fetches single values, both
                    // through the backing field, which is set only once this getter has run.
                    if (this._lawfiles == null)
                    {
                        this._lawfiles = new LawfileLazyLoadCollection<IBrowseLawfile>(this.PhantasyDataAccess);
                    }

                    return _lawfiles;
                }
            }
        }

        public string SelectedLawfile
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedLawfile;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // While the type is LAWFILE, the assignments are merged for the new lawfile
                    // before the change is announced.
                    if (this._selectedLawfile != value)
                    {
                        this._selectedLawfile = value;

                        if (SelectedIndexDataType == "LAWFILE")
                        {
                            this.RefreshAssignments();
                        }

                        this.FirePropertyChanged("SelectedLawfile");
                        this.UpdateTopic();
                    }
                }
            }
        }

        public string SelectedTopicRule
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedTopicRule;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    using (var topicRuleScope = new TraceScope(OfficeComponent.WorkflowModule.SetSelectedTopicRule, "SetSelectedTopicRule"))
                    {
                        // A real change announces the rule and both topic-enabled flags. For types
                        // other than RECORD, and unless suspended, it lets the topic manager
                        // refill its fields. It always rebuilds the assignment list from scratch,
                        // because the comfort assignment filter receives SelectedTopicRule.
                        if (this._selectedTopicRule != value)
                        {
                            this._selectedTopicRule = value;
                            this.FirePropertyChanged("SelectedTopicRule");
                            this.FirePropertyChanged("TopicEnabled");
                            this.FirePropertyChanged("TopicDisabled");

                            if (this._selectedIndexDataType != "RECORD")
                            {
                                if (!this.SuspendWhileRefreshingIndexData)
                                {
                                    BetreffKniggeManager.SetFields(this);
                                }
                            }
                            else
                            {
                                if (!this.SuspendWhileRefreshingIndexData)
                                {
                                    UpdateTopic();
                                }
                            }
                            this.RefreshAssignments(false);
                        }

                        // Document-type hints are removed on every assignment, even when the value
                        // did not change.
                        RemoveDocumentTypeHints();
                        topicRuleScope.Done();
                    }
                }
            }
        }

        public string SelectedYearOfAssessmentList
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedYearOfAssessmentList;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // The check compares the raw value before normalisation. Assigning "19" while
                    // "2019;" is stored normalises again and raises a change notification although
                    // the stored text stays the same.
                    if (this._selectedYearOfAssessmentList == value)
                    {
                        return;
                    }

                    this._selectedYearOfAssessmentList = AutoCompleteYearsOfAssessment(value);
                    this.FirePropertyChanged("SelectedYearOfAssessmentList");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Splits the text on ';' and expands two-digit years. 0–80 become 2000–2080 and 81–99
        /// become 1981–1999. Other numbers, including negatives and four-digit years, pass through,
        /// non-numeric parts are kept as typed, and empty parts are dropped. Every kept part ends
        /// with ';', so "19;85;abc;;2021" becomes "2019;1985;abc;2021;", and null or empty input
        /// gives an empty string.
        /// </summary>
        private string AutoCompleteYearsOfAssessment(string yearsOfAssessmentList)
        {
            using (Tracer.TraceMethod())
            {
                var result = String.Empty;
                if (!String.IsNullOrEmpty(yearsOfAssessmentList))
                {
                    var array = yearsOfAssessmentList.Split(';');
                    if (yearsOfAssessmentList.Any())
                    {
                        var tempYearOfAssessmentList = new StringBuilder();
                        foreach (var single in array)
                        {
                            int tempNumber;
                            if (int.TryParse(single, out tempNumber))
                            {
                                if (tempNumber >= 0 && tempNumber <= 80)
                                {
                                    tempNumber += 2000;
                                }
                                if (tempNumber > 80 && tempNumber <= 99)
                                {
                                    tempNumber += 1900;
                                }

                                tempYearOfAssessmentList.Append(Convert.ToString(tempNumber));
                                tempYearOfAssessmentList.Append(Convert.ToString(";"));
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(single))
                                {
                                    tempYearOfAssessmentList.Append(single);
                                    tempYearOfAssessmentList.Append(";");
                                }
                            }
                        }
                        result = tempYearOfAssessmentList.ToString();
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Konvertierung ist nötig weil zusätzlich die Enabled-Eigenschaft des Controls noch gesetzt werden muß!
        /// </summary>
        public bool TopicEnabled
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Computed on every read; SelectedTopicRule raises TopicEnabled and
                    // TopicDisabled, but a change in the topic manager's disable flag alone is not
                    // announced from here.
                    var result = IsTopicEnabledSetting();
                    return result;
                }
            }
        }

        /// <summary>
        /// Inverse of TopicEnabled for bindings that need the negated value.
        /// </summary>
        public bool TopicDisabled
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    var result = !this.TopicEnabled;
                    return result;
                }
            }
        }

        public bool TopicExtensionEnabled
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Editable only for tax clients and lawfiles with a topic rule chosen; RECORD
                    // never allows a topic extension.
                    var result = !String.IsNullOrEmpty(this.SelectedTopicRule)
                        && (
                            String.Equals(_selectedIndexDataType, "TAXCLIENT")
                            || String.Equals(_selectedIndexDataType, "LAWFILE")
                          );
                    return result;
                }
            }
        }

        private IList<IBetreffKnigge> _topicRules;

        public IList<IBetreffKnigge> TopicRules
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Read once; ConfirmConfigurationValue hides, unbinds and disables
                    // panelTopicRules while this list is empty.
                    return this._topicRules ?? (this._topicRules = this.DmsDataAccess.ReadBetreffKnigge());
                }
            }
        }

        private BindingList<IZugriffsliste> _accessControlLists;

        public IList<IZugriffsliste> AccessControlLists
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // The first read creates the list. It stays empty while the panel is not
                    // enabled by configuration, and enabling the panel later fills the same
                    // instance.
                    if (this._accessControlLists == null)
                        this.RefreshAccessControlLists();
                    return this._accessControlLists;
                }
            }
        }

        private bool _accessControlListsRead;

        /// <summary>
        /// Loads the access lists at most once per presentation. When the panel is enabled and
        /// nothing has been read yet, it adds all entries with list events muted and then resets
        /// the bindings once. Disabling the panel later keeps the loaded entries.
        /// </summary>
        private void RefreshAccessControlLists()
        {
            using (Tracer.TraceMethod())
            {
                if (_accessControlLists == null)
                {
                    _accessControlLists = new BindingList<IZugriffsliste>();
                }

                if (AccessControlVisibleConfiguredByUser)
                {
                    Tracer.Verbose(TraceCategory, "RefreshAccessControlLists: AccessControlListVisible = TRUE");

                    if (!_accessControlListsRead)
                    {
                        Tracer.Verbose(TraceCategory, "RefreshAccessControlLists: ReadZugriffsliste");
                        var accessControlLists = DmsDataAccess.ReadZugriffsliste();
                        _accessControlLists.RaiseListChangedEvents = false;
                        foreach (var zugriffsliste in accessControlLists)
                        {
                            _accessControlLists.Add(zugriffsliste);
                        }
                        _accessControlLists.RaiseListChangedEvents = true;
                        _accessControlLists.ResetBindings();
                        _accessControlListsRead = true;
                    }
                }
                else
                {
                    Tracer.Verbose(TraceCategory, "RefreshAccessControlLists: AccessControlListVisible = FALSE");
                }
            }
        }

        private BindingList<IWorker> _workerList;

        public BindingList<IWorker> Workers
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    if (this._workerList == null)
                    {
                        this._workerList = new BindingList<IWorker>();
                        // The first read builds an empty list and fills it for the current client
                        // when the worker panel is shown.
                        this.RefreshWorkers();
                    }

                    return this._workerList;
                }
            }
        }

        /// <summary>
        /// Synchronises Workers with the rows read for the selected client's ID and keeps existing
        /// item instances. Rows whose SysRowId has gone are removed, new SysRowIds are appended,
        /// and the selected worker is cleared if its row vanished. For example, existing [A, B] and
        /// read [B, C] give [B, C], with B's instance kept. Nothing happens without a client
        /// number, while the panel is hidden, or for an unknown client or an empty ID.
        /// </summary>
        private void RefreshWorkers()
        {
            using (Tracer.TraceMethod())
            {
                if (!this.SelectedClientNumber.HasValue ||
                   !this.WorkersVisible.GetValueOrDefault())
                {
                    return;
                }

                var client = this.Clients.FirstOrDefault(c => c.Number == this.SelectedClientNumber);

                if (client == null || client.ID == Guid.Empty)
                {
                    return;
                }

                var newList = this.DmsDataAccess.ReadWorker(Convert.ToString(client.ID));
                this.Workers.RaiseListChangedEvents = false;

                var filteredEntryHash = new Hashtable();
                foreach (var entry in newList)
                {
                    // Hashtable.Add throws ArgumentException if the read returns the same SysRowId
                    // twice.
                    filteredEntryHash.Add(entry.SysRowId, entry);
                }

                foreach (var existingItem in Workers.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.SysRowId)).ToList())
                {
                    Workers.Remove(existingItem);
                }

                filteredEntryHash.Clear();
                foreach (var entry in Workers)
                {
                    filteredEntryHash.Add(entry.SysRowId, entry);
                }
                foreach (var newEntry in newList.Where(newEntry => !filteredEntryHash.ContainsKey(newEntry.SysRowId)))
                {
                    Workers.Add(newEntry);
                }

                // SelectedWorker holds a SysRowId; a selection that is missing from the new list
                // is cleared through the setter, which also updates the topic.
                if (!Workers.Any(r => r.SysRowId == this._selectedWorker) && this._selectedWorker != null)
                {
                    this.SelectedWorker = null;
                }

                this.Workers.RaiseListChangedEvents = true;
                Workers.ResetBindings();
            }
        }

        private IList<IBelegStatus> _belegStatus;

        public IList<IBelegStatus> BelegStatus
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Read once and shared by the baseline, the reset default and the bound status
                    // list.
                    return this._belegStatus ?? (this._belegStatus = DmsDataAccess.ReadBelegStatus());
                }
            }
        }

        private string _selectedAccessControlList;
        public string SelectedAccessControlList
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return _selectedAccessControlList;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (_selectedAccessControlList != value)
                    {
                        _selectedAccessControlList = value;
                        FirePropertyChanged("SelectedAccessControlList");
                    }
                }
            }
        }

        public string SelectedWorker
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return _selectedWorker;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // The selected worker feeds the topic, so every change re-runs UpdateTopic.
                    if (_selectedWorker != value)
                    {
                        _selectedWorker = value;
                        FirePropertyChanged("SelectedWorker");
                        UpdateTopic();
                    }
                }
            }
        }

        public string SelectedBelegStatus
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedBelegStatus;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._selectedBelegStatus != value)
                    {
                        this._selectedBelegStatus = value;
                        this.FirePropertyChanged("SelectedBelegStatus");
                    }
                }
            }
        }

        public string SelectedAssignment
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._selectedAssignment;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    // "0" counts as no assignment and is kept as an empty string, so "0" and ""
                    // compare equal afterwards, while null stays distinct from empty for the
                    // change check.
                    if (value == "0")
                    {
                        value = string.Empty;
                    }

                    if (this._selectedAssignment != value)
                    {
                        this._selectedAssignment = value;
                        this.FirePropertyChanged("SelectedAssignment");
                        this.UpdateTopic();
                    }
                }
            }
        }

        private BindingList<IComfortAssignment> _assignments;

        public BindingList<IComfortAssignment> Assignments
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // The first read creates the list and merges it once; it stays empty outside
                    // the assignment environments or while assignments are disabled by
                    // configuration.
                    if (this._assignments == null)
                    {
                        this._assignments = new BindingList<IComfortAssignment>();
                        this.RefreshAssignments();
                    }
                    return this._assignments;
                }
            }
        }

        private IComfortAssignmentFilter ComfortAssignmentFilter
        {
	        get
	        {
                using (Tracer.TraceMethod())
                {
                    return _comfortAssignmentFilter ?? (_comfortAssignmentFilter = WorkItem.Services.Get<IComfortAssignmentFilter>());
                }
	        }
        }

        /// <summary>
        /// Reloads assignments for the current target. That is the selected client number, as "0"
        /// when none, for every type but LAWFILE, or otherwise the lawfile ID when it is Guid text,
        /// else Guid.Empty. With hash true the bound list is merged by YearOfAssignmentAndNumber,
        /// keeping unchanged instances; with false it is cleared and refilled. A selection that
        /// disappeared is cleared.
        /// </summary>
        protected override void RefreshAssignments(bool hash = true)
        {
            using (Tracer.TraceMethod())
            {
                if (!this.AssignmentsVisible)
                {
                    return;
                }

                if (!this.AssignmentsVisibleConfiguredByUser)
                {
                    return;
                }

                using (var refreshScope = new TraceScope(OfficeComponent.WorkflowModule.RefreshAssignments, "RefreshAssignments"))
                {
                    IList<IComfortAssignment> comfortAssignments;
                    if (SelectedIndexDataType != "LAWFILE")
                    {
                        comfortAssignments = AssignmentDataAccess.GetComfortAssignmentsForClient(SelectedClientNumber.GetValueOrDefault().ToString(CultureInfo.InvariantCulture), null);
                    }
                    else
                    {
                        comfortAssignments = PhantasyDataAccess.GetComfortAssignmentsForLawfile(Utilities.IsGuid(SelectedLawfile)
                                ? new Guid(SelectedLawfile)
                                : Guid.Empty);
                    }

                    this.Assignments.RaiseListChangedEvents = false;

                    if (this.Clients != null && this.Clients.Count > 0)
                    {
                        var selectedClient = Clients.FirstOrDefault(w => w.Number == SelectedClientNumber);
                        // For a central client, the assignments of every company returned by
                        // ReadCompanyForClient are appended to the list the data access returned.
                        if (selectedClient != null && selectedClient.IsCentralClient)
                        {
                            var companyList = this.SddDataAccess.ReadCompanyForClient(Convert.ToString(selectedClient.ID));
                            var comfortAssignmentCollection = new List<IComfortAssignment>();
                            foreach (var companyInfo in companyList)
                            {
                                comfortAssignmentCollection.AddRange(this.AssignmentDataAccess.GetCompanyAssignments(Convert.ToString(companyInfo.Number)));
                            }

                            foreach (var comfortAssignment in comfortAssignmentCollection)
                            {
                                comfortAssignments.Add(comfortAssignment);
                            }
                        }
                    }

                    IComfortAssignment filteredComfortAssignment = null;
                    // The filter picks a suggestion for the current year and topic rule only while
                    // automation is enabled. It is applied after the bindings are reset and only
                    // when nothing is selected, and a list entry with that key then exists in
                    // either path.
                    if (ComfortAssignmentFilter != null && DocTrayAutomationManager.IsAutomationEnabled)
                    {
                        filteredComfortAssignment = ComfortAssignmentFilter.FilterComfortAssignment(comfortAssignments, SelectedYearOfAssessment, SelectedTopicRule);
                    }

                    if (hash)
                    {
                        var filteredEntryHash = new Hashtable();
                        // A repeated YearOfAssignmentAndNumber in the loaded list makes
                        // Hashtable.Add throw; the hash=false path below keeps such duplicates.
                        foreach (var entry in comfortAssignments)
                        {
                            filteredEntryHash.Add(entry.YearOfAssignmentAndNumber, entry);
                        }
                        foreach (var existingItem in Assignments.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.YearOfAssignmentAndNumber)).ToList())
                        {
                            Assignments.Remove(existingItem);
                        }
                        filteredEntryHash.Clear();
                        foreach (var entry in Assignments)
                        {
                            filteredEntryHash.Add(entry.YearOfAssignmentAndNumber, entry);
                        }
                        foreach (var newEntry in comfortAssignments.Where(newEntry => !filteredEntryHash.ContainsKey(newEntry.YearOfAssignmentAndNumber)))
                        {
                            Assignments.Add(newEntry);
                        }
                    }
                    else
                    {
                        Assignments.Clear();
                        foreach (var assignment in comfortAssignments)
                        {
                            Assignments.Add(assignment);
                        }
                    }

                    // Cleared through the setter, which also updates the topic.
                    if (!Assignments.Any(o => o.YearOfAssignmentAndNumber == _selectedAssignment) && _selectedAssignment != null)
                    {
                        SelectedAssignment = null;
                    }

                    this.Assignments.RaiseListChangedEvents = true;
                    this.Assignments.ResetBindings();

                    if (filteredComfortAssignment != null && string.IsNullOrEmpty(SelectedAssignment))
                    {
                        SelectedAssignment = filteredComfortAssignment.YearOfAssignmentAndNumber;
                    }

                    refreshScope.Done();
                }
            }
        }

        private DateTime? _documentDate;

        /// <summary>
        /// Set from stored data, analysis or the ZUGFeRD invoice date, each only when the value is
        /// valid; every change re-runs UpdateTopic.
        /// </summary>
        public DateTime? DocumentDate
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._documentDate;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._documentDate == value)
                    {
                        return;
                    }

                    this._documentDate = value;
                    this.FirePropertyChanged("DocumentDate");
                    this.UpdateTopic();
                }
            }
        }

        public string TopicExtension
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._topicExtension;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._topicExtension != value)
                    {
                        // The extension is part of the topic text, so a change re-runs
                        // UpdateTopic.
                        this._topicExtension = value;
                        this.FirePropertyChanged("TopicExtension");
                        this.UpdateTopic();
                    }
                }
            }
        }

        public MailType MailAction
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._mailAction;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (this._mailAction != value)
                    {
                        // Only Undefiniert, or a direction whose communication extender is active,
                        // is accepted; anything else is dropped without notice. For example,
                        // Post_Gesendet without an active outbound extender leaves the previous
                        // value. An accepted change re-picks the form configuration.
                        if ((value == MailType.Post_Erhalten && IsInboundCommunicationExtenderActive) ||
                            (value == MailType.Post_Gesendet && IsOutboundCommunicationExtenderActive) ||
                            (value == MailType.Undefiniert))
                        {
                            this._mailAction = value;
                            this.FirePropertyChanged("MailAction");
                            this.DetermineConfigurationAndVisibility();
                        }
                    }

                    // Runs on every assignment, whether the value changed, was refused or stayed
                    // the same.
                    BetreffKniggeManager.SetExtenderFields(this);
                }
            }
        }

        /// <summary>
        /// For RECORD the topic text is left as it is; for the other types the topic manager
        /// recomputes it from the current properties. Most setters call this, so it runs many times
        /// during a restore.
        /// </summary>
        protected override void UpdateTopic()
        {
            using (Tracer.TraceMethod())
            {
                if (_selectedIndexDataType == "RECORD")
                {
                    // zumindest im Fall "RECORD" wollen wir erst mal nicht stumpf den Betreff umtexten.
                    return;
                }

                BetreffKniggeManager.UpdateRules(this);
            }
        }

        /// <summary>
        /// Lets the data overrule the mask configuration. panelTopicRules is hidden, unbound and
        /// disabled when there are no topic rules, panelAssignment outside the assignment
        /// environments, and panelInboundOutboundOptions when no extender is attached. Every other
        /// request returns the preferred value.
        /// </summary>
        public override bool ConfirmConfigurationValue(string key, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            if (key == "panelTopicRules")
            {
                if ((configuredProperty == ConfiguredProperty.Bindable ||
                     configuredProperty == ConfiguredProperty.Visibility ||
                     configuredProperty == ConfiguredProperty.Enable)
                    && TopicRules.Count <= 0
                    )
                {
                    return false;
                }
            }

            if (key == "panelAssignment")
            {
                if ((configuredProperty == ConfiguredProperty.Bindable ||
                     configuredProperty == ConfiguredProperty.Visibility ||
                     configuredProperty == ConfiguredProperty.Enable)
                    && !AssignmentsVisible)
                {
                    return false;
                }

                // The configured Enable value for assignments is recorded only inside the
                // assignment environments, because the false return above comes first.
                if (configuredProperty == ConfiguredProperty.Enable)
                {
                    this.AssignmentsVisibleConfiguredByUser = preferredValue;
                }
            }

            if (key == "panelAccessControlList" &&
                configuredProperty == ConfiguredProperty.Enable)
            {
                AccessControlVisibleConfiguredByUser = preferredValue;
            }

            if (key == "panelInboundOutboundOptions")
            {
                if ((configuredProperty == ConfiguredProperty.Bindable ||
                     configuredProperty == ConfiguredProperty.Visibility ||
                     configuredProperty == ConfiguredProperty.Enable)
                    && this.Extenders.Count == 0)
                {
                    return false;
                }
            }

            return preferredValue;
        }

        /// <summary>
        /// Only messages whose identification starts with "DK" are displayed; StartsWith(string)
        /// compares culture-sensitively.
        /// </summary>
        public bool ConfirmMessageDisplay(IMessageObject messageObject)
        {
            return messageObject.Identification.StartsWith("DK");
        }

        /// <summary>
        /// The base adjustment always runs, but its result is discarded whenever analyzer data for
        /// the selected document is present.
        /// </summary>
        protected override string AdjustCopiedIndexData(string completeIndexData, string analyzerDataOfSelectedDoc)
        {
            completeIndexData = base.AdjustCopiedIndexData(completeIndexData, analyzerDataOfSelectedDoc);

            if (!string.IsNullOrEmpty(analyzerDataOfSelectedDoc))
            {
                // Zusätzliche Anpassung:
                // Es wurde ein kopiertes File verwendet. D.h. im aktuellen DokBasket wurden nichts vom Analyzer rein zugelesen.
                // Also NULL zurückgeben
                return null;
            }
            return completeIndexData;
        }

        /// <summary>
        /// The topic manager's disable flag applies only when a topic rule is chosen and the type
        /// is not RECORD; otherwise the topic stays editable. For example, RECORD with a rule and
        /// the flag set stays enabled.
        /// </summary>
        private bool IsTopicEnabledSetting()
        {
            var topicEnabled = true;

            var kzDisableBetreff = BetreffKniggeManager.CheckKzDisableBetreff();

            if (!string.IsNullOrEmpty(this.SelectedTopicRule) && this.SelectedIndexDataType != "RECORD")
            {
                topicEnabled = !kzDisableBetreff;
            }
            return topicEnabled;
        }

        public IVgsManager VgsManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // Resolved once and cached; all client-update calls and result evaluations go
                    // through it.
                    return _vgsManager ?? (_vgsManager = WorkItem.Services.Get<IVgsManager>());
                }
            }
        }

        /// <summary>
        /// Asks VgsManager.ChangeTaxClientLater for the given client and this document, passing the
        /// analyzer geometry for the client key joined with ';', without checking DapStarted first.
        /// A document without Guid passes Guid.Empty. With no selected client the lookup value is
        /// an empty string, since a null ulong? formats as empty.
        /// </summary>
        public void ChangeTaxClientLater(Guid mandantGuid, bool showToolTip)
        {
            var geometry = PeaManager.GetGeometryInformationByKey(AnalyzerData, "IndexMask.Client", SelectedClientNumber.ToString());
            var result = VgsManager.ChangeTaxClientLater(mandantGuid, Document.Guid ?? Guid.Empty, string.Join(";", geometry));
            CheckVgsResult(result, showToolTip);
        }

        /// <summary>
        /// Same as ChangeTaxClientLater but calls ChangeTaxClient, and only after CheckDapStarted
        /// succeeded; otherwise the state becomes DapNotStarted and nothing is sent.
        /// </summary>
        public void ChangeTaxClientImmediatelly(Guid mandantGuid, bool showToolTip)
        {
            if (!CheckDapStarted(showToolTip))
            {
                return;
            }

            var geometry = PeaManager.GetGeometryInformationByKey(AnalyzerData, "IndexMask.Client", SelectedClientNumber.ToString());
            var result = VgsManager.ChangeTaxClient(mandantGuid, Document.Guid ?? Guid.Empty, string.Join(";", geometry));
            CheckVgsResult(result, showToolTip);
        }

        /// <summary>
        /// The state is derived from the result code first, which re-runs client validation, and
        /// then all update messages are removed. DKO10024 is neither shown nor stored for a
        /// tooltip. Any other key is shown in the quality window and, if requested, stored under
        /// the VgsMessage state key.
        /// </summary>
        private void CheckVgsResult(int result, bool showToolTip)
        {
            this.VgsCalled = VgsManager.VgsSuccessfullyCalled(result);
            var message = VgsManager.GetResultMessageKey(result);
            RemoveAllVgsMessagesInQualityWindow();
            if (message == "DKO10024")
            {
                return;
            }
            ShowVgsResultInQualityWindow(message);

            if (showToolTip)
            {
                this.WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage"] = message;
            }
        }

        /// <summary>
        /// When VgsManager.DapStarted reports false, the state is set to DapNotStarted and DKO10026
        /// is shown, and also stored for a tooltip if requested. The caller then sends nothing.
        /// </summary>
        private bool CheckDapStarted(bool showToolTip)
        {
            if (!VgsManager.DapStarted())
            {
                VgsCalled = VgsStates.DapNotStarted;

                if (showToolTip)
                {
                    this.WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage"] = "DKO10026";
                }
                ShowVgsResultInQualityWindow("DKO10026");

                return false;
            }
            return true;
        }

        /// <summary>
        /// Any earlier instance of the key is removed before it is shown again.
        /// </summary>
        private void ShowVgsResultInQualityWindow(string messageKey)
        {
            FireRemoveMessagesInQualityWindow(messageKey);
            FireShowMessageObjectInQualityWindow(messageKey);
        }

        private void RemoveAllVgsMessagesInQualityWindow()
        {
            FireRemoveMessagesInQualityWindow("DKO10023");
            FireRemoveMessagesInQualityWindow("DKO10024");
            FireRemoveMessagesInQualityWindow("DKO10025");
            FireRemoveMessagesInQualityWindow("DKO10026");
        }

        /// <summary>
        /// Clears all update messages and the two client data hints, and resets the shared
        /// validation results and the client difference flag in the work-item state.
        /// </summary>
        private void RemoveClientDataCareHints()
        {
            RemoveAllVgsMessagesInQualityWindow();
            FireRemoveMessagesInQualityWindow("DKO10038");
            FireRemoveMessagesInQualityWindow("DKO10037");
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] = false;
        }

        /// <summary>
        /// Shares the ValidationResults state key with the client hints, so removing document-type
        /// hints also drops the stored client validation results.
        /// </summary>
        private void RemoveDocumentTypeHints()
        {
            FireRemoveMessagesInQualityWindow("DKO10046");
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
            WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping"] = false;
        }

        #region events

        /// <summary>
        /// Published with global scope, unlike the other topics here, so subscribers outside this
        /// work item also receive the removal requests.
        /// </summary>
        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.RemoveMessagesInQualityWindow", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RemoveMessagesInQualityWindow;

        private void FireRemoveMessagesInQualityWindow(string messageId)
        {
            using (Tracer.TraceMethod())
            {
                var handler = RemoveMessagesInQualityWindow;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<string>(messageId));
                }
            }
        }

        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowValidationResultsInQualityWindow")]
        public event EventHandler<EventArgs> ShowValidationResultsInQualityWindow;

        public void FireShowValidationResultsInQualityWindow()
        {
            using (Tracer.TraceMethod())
            {
                var handler = ShowValidationResultsInQualityWindow;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowMessageObjectQualityWindow")]
        public event EventHandler<DataEventArgs<string>> ShowMessageObjectInQualityWindow;

        private void FireShowMessageObjectInQualityWindow(string messageId)
        {
            using (Tracer.TraceMethod())
            {
                var handler = ShowMessageObjectInQualityWindow;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<string>(messageId));
                }
            }
        }

        #endregion

        #region Services

        private ISddEditManager SddEditManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    return this._sddEditManager ?? (this._sddEditManager = WorkItem.Services.Get<ISddEditManager>());
                }
            }
        }

        #endregion

        public void CreateNewTaxClientEditHost()
        {
            using (Tracer.TraceMethod())
            {
                // Opens the editor for a new client; its completion comes back through
                // OnSddEditorClientCreated.
                this.SddEditManager.ShowSddEditorCreateClient();
            }
        }

        public void ChangeTaxClientEditHost(Guid mandantGuid)
        {
            using (Tracer.TraceMethod())
            {
                this.SddEditManager.ShowSddEditorChangeClient(mandantGuid);
            }
        }

        /// <summary>
        /// Runs on the UI thread. It marks the update as done with TaxClientCreated, which clears
        /// the client hints through validation, then looks up the new client and republishes it as
        /// NewTaxClientCreated. An unknown ID raises nothing.
        /// </summary>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.SddEditorClientCreated", ThreadOption.UserInterface)]
        public void OnSddEditorClientCreated(object sender, DataEventArgs<Guid> e)
        {
            using (Tracer.TraceMethod())
            {
                RemoveAllVgsMessagesInQualityWindow();
                VgsCalled = VgsStates.TaxClientCreated;

                var taxClient = this.SddDataAccess.Find(e.Data);
                if (taxClient != null)
                {
                    this.FireNewTaxClientCreated(taxClient);
                }
            }
        }

        /// <summary>
        /// Like the creation handler, but republishes the client as TaxClientChanged; the state is
        /// also set to TaxClientCreated, so validation clears the client hints here as well.
        /// </summary>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.SddEditorClientUpdated", ThreadOption.UserInterface)]
        public void OnSddEditorClientUpdated(object sender, DataEventArgs<Guid> e)
        {
            using (Tracer.TraceMethod())
            {
                RemoveAllVgsMessagesInQualityWindow();
                VgsCalled = VgsStates.TaxClientCreated;

                var taxClient = this.SddDataAccess.Find(e.Data);
                if (taxClient != null)
                {
                    this.FireTaxClientChanged(taxClient);
                }
            }
        }

        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.NewTaxClientCreated")]
        public event EventHandler<DataEventArgs<ITaxClient>> NewTaxClientCreated;

        private void FireNewTaxClientCreated(ITaxClient taxClient)
        {
            using (Tracer.TraceMethod())
            {
                var handler = this.NewTaxClientCreated;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<ITaxClient>(taxClient));
                }
            }
        }

        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.TaxClientChanged")]
        public event EventHandler<DataEventArgs<ITaxClient>> TaxClientChanged;

        private void FireTaxClientChanged(ITaxClient taxClient)
        {
            using (Tracer.TraceMethod())
            {
                var handler = this.TaxClientChanged;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<ITaxClient>(taxClient));
                }
            }
        }

        /// <summary>
        /// After the base processing, a ZUGFeRD result fills client, document date and note, and
        /// hides the note, only when no client was selected yet. DKO10040 is shown whenever a
        /// result exists, and IsZugferdInvoice is announced in every case.
        /// </summary>
        protected override void ProcessZUGFeRDResult()
        {
            base.ProcessZUGFeRDResult();

            if (ZUGFeRDResult != null)
            {
                if (!SelectedClientNumber.HasValue)
                {
                    SetClientNumberByZUGFeRDInformation();
                    SetDocumentDateByZUGFeRDInformation();
                    Note = GetNoteByZUGFeRDInformation(ZUGFeRDResult);
                    ShowNote = false;
                }
                FireShowMessageObjectInQualityWindow("DKO10040");
            }
            FirePropertyChanged("IsZugferdInvoice");
        }

        /// <summary>
        /// Takes the number of the first Company object among the results; the client setter still
        /// ignores it unless Clients holds that number.
        /// </summary>
        private void SetClientNumberByZUGFeRDInformation()
        {
            if (!SelectedClientNumber.HasValue && ZUGFeRDResult != null)
            {
                var company = ZUGFeRDResult.Results.Cast<object>().Where(obj => obj is Torderel.ZUGFeRD.Interface.BusinessObjects.Company).Select(obj => obj as Torderel.ZUGFeRD.Interface.BusinessObjects.Company).FirstOrDefault();
                if (company != null)
                {
                    this.SelectedClientNumber = company.Number;
                }
            }
        }

        /// <summary>
        /// The invoice date fills the document date only when no date is set and an invoice date
        /// exists.
        /// </summary>
        private void SetDocumentDateByZUGFeRDInformation()
        {
            if (!DocumentDate.HasValue)
            {
                if (ZugferdInvoiceDate.HasValue)
                {
                    DocumentDate = ZugferdInvoiceDate.Value;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread before index data is copied and passes the key/value dictionary on
        /// to the ZUGFeRD handling.
        /// </summary>
        [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
        public void IndexMaskPresentation_BeforeCopyIndexData(object sender, DataEventArgs<IDictionary<string, string>> e)
        {
            BeforeCopyIndexDataForZugferdInvoice(e);
        }
    }
}
