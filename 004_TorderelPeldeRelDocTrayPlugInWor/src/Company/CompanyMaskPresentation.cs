/*
 * Drives the company index mask of the document inbox: it holds the chosen company, business
 * partner type and partner, responsible and informed users and the inbound and outbound dates, and
 * it loads extender plug-ins from the type catalog when it is constructed. Selections cascade
 * through the property setters. Setting a company clears the partner and type, rebuilds the
 * partner list from a per-company cache and may start the automation extenders. A property-changed
 * handler recomputes the filing plan when area, folder or register change. Index data is written
 * as key/value items, from this class and from each extender, and restored from a dictionary while
 * SuspendWhileCopyingIndexData holds automation back. CreateNewIndexData resets defaults, restores
 * saved data, applies an e-invoice result and records baseline and previous snapshots, and
 * BuildCompanyArchiveData turns the current state into archive attribute pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Zugferd;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Public.Viewer;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Utility;
using Torderel.Framework.EventModel;
using Torderel.ZUGFeRD.Interface.BusinessObjects;
using RealTimeTracing = Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company
{
    /// <summary>
    /// The constructor registers this same instance under both its concrete type and
    /// ICompanyMaskPresentation, using one locator key, so code that resolves either type gets the
    /// object that owns the mask state and the extender list.
    /// </summary>
    public class CompanyMaskPresentation : PresentationBase, ICompanyMaskPresentation
    {
        #region Fiels

        /// <summary>
        /// Service references start as null and are filled on first use by the private properties
        /// of the same name below; after that the cached instance is returned.
        /// </summary>
        private ICompanyConfigurationManager _companyConfigurationManager;
        private IDmsBaDataAccess _dmsBaDataAccess;
        private IZugferdManager _zugferdManager;
        private ITokenReplacer _tokenReplacer;
        private IWorkItemManager _workItemManager;

        /// <summary>
        /// Filled once by Companies from ReadAlleMandanten and never refreshed for the lifetime of
        /// this presentation.
        /// </summary>
        private IList<IMandant> _companies;

        private BindingList<IBusinessPartnerType> _businessPartnerTypes;
        private BindingList<IDmsBaseField> _businessPartners;
        private IList<IBenutzer> _dmsUsers;

        /// <summary>
        /// Holds a company Number, not an ID: CreateNewIndexData assigns Companies[0].Number, and
        /// BuildCompanyArchiveData matches on Number.
        /// </summary>
        private string _selectedCompany;
        /// <summary>
        /// Mirrors whether _selectedCompany is non-blank and is only written from the
        /// SelectedCompany setter.
        /// </summary>
        private bool _isCompanySelected;
        private string _selectedBusinessPartnerType;
        /// <summary>
        /// Holds the ID of an entry in BusinessPartners; every lookup compares it against
        /// IDmsBaseField.ID.
        /// </summary>
        private string _selectedBusinessPartner;
        /// <summary>
        /// Holds a user ID; BuildCompanyArchiveData matches it against IBenutzer.ID.
        /// </summary>
        private string _selectedDmsUser;

        /// <summary>
        /// Token values cached on first read. DoAutomation and the property-changed handler compare
        /// them with SelectedBereich and SelectedOrdner to tell whether the invoice filing location
        /// is selected.
        /// </summary>
        private string _invoiceArea;
        private string _invoiceFolder;

        /// <summary>
        /// Cache keyed first by company number and then by business partner type ID, leading to the
        /// partner list read from DMS. A company is added once and never removed, so selecting it
        /// again reuses the first read.
        /// </summary>
        private Dictionary<string, IDictionary<string, IList<IDmsBaseField>>> _businessPartnerDictionary;

        /// <summary>
        /// Null means no date. CreateNewIndexData sets the inbound date to today and the outbound
        /// date to null.
        /// </summary>
        private DateTime? _documentInboundDate;
        private DateTime? _documentOutboundDate;
        /// <summary>
        /// Result of GetFilingPlanMapping; UpdateFilingPlan rewrites it whenever area, folder or
        /// register change.
        /// </summary>
        private string _selectedFilingConfiguration;

        /// <summary>
        /// A catalog type is added as a presentation extender only when its simple Name is in this
        /// list and it implements IIndexMaskPresentationExtender. The validator and automation
        /// extender kinds are matched by interface alone.
        /// </summary>
        private readonly string[] extenderWhiteList = new[] { "AccountingExtender", "ControlProcessExtender", "PersonnelExtender", "ContractsExtender", "ProductsExtender", "OrderRecordsExtender", "OrderManagementExtender", "OrderProcessingExtender", "CustomFieldsExtender" };
        /// <summary>
        /// Keys of the extenders that are currently visible; ExtenderPropertyChanged adds and
        /// removes them and the live list is exposed through VisibleExtenders.
        /// </summary>
        private readonly List<string> visibleExtenders = new List<string>();
        /// <summary>
        /// Long names of the informed users. The list object is never replaced, only cleared and
        /// refilled, so a reference handed out by SelectedNoticeUsers stays current.
        /// </summary>
        private readonly List<string> _selectedNoticeUsers = new List<string>();

        #endregion

        public CompanyMaskPresentation([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, workItem))
            {
                // The handler is subscribed before anything else so that every later change of
                // area, folder or register recomputes the filing plan.
                this.PropertyChanged += new PropertyChangedEventHandler(this.CompanyMaskPresentation_PropertyChanged);

                var typeCatalog = workItem.Services.Get<ITypeCatalog>();

                Tracer.Information(Namespace.TraceCategory, "Es werden {0} Extender gesucht:", this.extenderWhiteList.Length);
                foreach (var extenderName in this.extenderWhiteList)
                    Tracer.Information(Namespace.TraceCategory, "{0}", extenderName);

                // Presentation extenders are ordered by the Priority of their
                // IndexMaskExtenderAttribute. First() throws InvalidOperationException if a listed
                // type lacks that attribute, so each whitelisted extender must carry it.
                var extenderClasses = typeCatalog.GetRegisteredTypes()
                                                 .Where(t => this.extenderWhiteList.Contains(t.Name) &&
                                                             t.GetInterfaces()
                                                              .Contains(typeof(IIndexMaskPresentationExtender)))
                                                 .OrderBy(t =>
                                                          t.GetCustomAttributes(typeof(IndexMaskExtenderAttribute), false)
                                                              .Cast<IndexMaskExtenderAttribute>()
                                                              .First()
                                                              .Priority).ToList();

                // These three lists are matched by interface only, without the name whitelist or
                // ordering. A type that implements several of these interfaces appears in several
                // lists.
                var customIndexDataValidatorExtenders =
                    GetRegisteredTypes<ICustomIndexDataValidatorExtender>(typeCatalog);
                var dataAnalyzerExtenders = GetRegisteredTypes<IIndexMaskAutomationExtender>(typeCatalog);
                var automationExtenders = GetRegisteredTypes<IIndexMaskAutomationExtenderCompany>(typeCatalog);

                // Registration, extender creation and the loading of unfiltered folders and
                // registers all happen only when at least one whitelisted presentation extender
                // was found; otherwise the instance ends up with no extenders at all.
                if (extenderClasses.Count > 0)
                {
                    //Wir registrieren uns selbst (Singleton-Pattern) und registrieren
                    //dasselbe Objekt als IXYZPresentation in der Lokatorkey-Ablage.
                    workItem.Items.RegisterDependency(typeof(CompanyMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation", this);
                    workItem.Items.RegisterDependency(typeof(ICompanyMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation", this);

                    // Extender hinzufügen
                    this.AddExtenders(workItem, extenderClasses);
                    // Each call runs AddNew for every type it is given, so a type found in more
                    // than one list is passed to AddNew once per list.
                    this.AddExtenders(workItem, customIndexDataValidatorExtenders);
                    this.AddExtenders(workItem, dataAnalyzerExtenders);
                    this.AddExtenders(workItem, automationExtenders);

                    // Folders and registers are read once here with empty filters and placed in
                    // the root work item state, where other components read the full, unfiltered
                    // lists.
                    this.ProvideAllFolders();
                    this.ProvideAllRegisters();
                }
            }
        }

        /// <summary>
        /// Resolved from the work item services on first access and cached in the field; the same
        /// lazy pattern is used by the service properties below.
        /// </summary>
        private ICompanyConfigurationManager CompanyConfigurationManager
        {
            get
            {
                return this._companyConfigurationManager ??
                       (this._companyConfigurationManager = WorkItem.Services.Get<ICompanyConfigurationManager>(true));
            }
        }

        private IDmsBaDataAccess DmsBaDataAccess
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    IDmsBaDataAccess retVal = this._dmsBaDataAccess ??
                                              (this._dmsBaDataAccess = WorkItem.Services.Get<IDmsBaDataAccess>());
                    Tracer.SetMethodReturnValue(trace, retVal);
                    return retVal;
                }
            }
        }

        private IZugferdManager ZugferdManager
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    IZugferdManager retVal = this._zugferdManager ??
                                             (this._zugferdManager = WorkItem.Services.Get<IZugferdManager>());
                    Tracer.SetMethodReturnValue(trace, retVal);
                    return retVal;
                }
            }
        }

        private ITokenReplacer TokenReplacer
        {
            get
            {
                return this._tokenReplacer ??
                       (this._tokenReplacer = WorkItem.Services.Get<ITokenReplacer>(true));
            }
        }

        private IWorkItemManager WorkItemManager
        {
            get
            {
                return this._workItemManager ??
                       (this._workItemManager = WorkItem.Services.Get<IWorkItemManager>(true));
            }
        }

        /// <summary>
        /// ReplaceTokens is called only while the cached value is null; if it returns null, the
        /// lookup is repeated on every access.
        /// </summary>
        private string InvoiceArea
        {
            get
            {
                return this._invoiceArea ??
                       (this._invoiceArea = this.TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceArea}"));
            }
        }

        private string InvoiceFolder
        {
            get
            {
                return this._invoiceFolder ??
                       (this._invoiceFolder = this.TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceFolder}"));
            }
        }

        /// <summary>
        /// Created empty on first access and filled only by AddBusinessPartnersForCompany, one
        /// company at a time.
        /// </summary>
        internal Dictionary<string, IDictionary<string, IList<IDmsBaseField>>> BusinessPartnerDictionary
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    if (this._businessPartnerDictionary == null)
                    {
                        this._businessPartnerDictionary =
                            new Dictionary<string, IDictionary<string, IList<IDmsBaseField>>>();
                    }

                    Tracer.SetMethodReturnValue(trace, this._businessPartnerDictionary);
                    return this._businessPartnerDictionary;
                }
            }
        }

        /// <summary>
        /// Set only by ConfirmConfigurationValue from the panelBusinessPartner visibility setting.
        /// It defaults to false, so RefreshBusinessPartners does nothing until the configuration
        /// confirms the panel is visible.
        /// </summary>
        private bool BusinessPartnersVisible { get; set; }

        #region ICompanyMaskPresentation members

        public IList<IMandant> Companies
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    // Companies are read once through ReadAlleMandanten; a null result is not
                    // cached, so a null read is repeated on the next access.
                    IList<IMandant> retVal = this._companies ?? (this._companies = this.DmsDataAccess.ReadAlleMandanten());
                    Tracer.SetMethodReturnValue(trace, retVal);
                    return retVal;
                }
            }
        }

        public bool IsCompanySelected
        {
            get { return this._isCompanySelected; }
            set
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, value))
                {
                    // The event fires only on a real change, so setting the same value repeatedly
                    // causes no bindings to refresh.
                    if (this._isCompanySelected != value)
                    {
                        this._isCompanySelected = value;
                        this.FirePropertyChanged("IsCompanySelected");
                    }
                }
            }
        }

        public string SelectedCompany
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._selectedCompany);
                    return this._selectedCompany;
                }
            }
            // The order matters. Partner and type are cleared first so that the old partner ID is
            // never looked up in the new company's list. The nested setters may already refresh
            // the lists; the explicit refresh calls below make sure a rebuild happens even when
            // partner and type were already null.
            set
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, value))
                {
                    if (this._selectedCompany != value)
                    {
                        this._selectedCompany = value;

                        this.SelectedBusinessPartner = null;
                        this.SelectedBusinessPartnerType = null;

                        this.RefreshBusinessPartners();
                        this.RefreshBusinessPartnerType();

                        using (var traceScope =
                            new RealTimeTracing.TraceScope(
                                Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule.CreateNewIndexData,
                                "Set IsCompanySelected"))
                        {
                            // Blank or whitespace company numbers count as no selection, so
                            // IsCompanySelected is false for them.
                            this.IsCompanySelected = !string.IsNullOrWhiteSpace(this._selectedCompany);
                            traceScope.Done();
                        }

                        using (var traceScope =
                            new RealTimeTracing.TraceScope(
                                Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule.CreateNewIndexData,
                                "Fire new Company"))
                        {
                            // Listeners are told about the new company before automation runs, so
                            // they already see the rebuilt partner list when the extenders change
                            // fields.
                            this.FirePropertyChanged("SelectedCompany");

                            // Automation is skipped while RestoreIndexData copies values, which
                            // keeps a restore triggered by DoAutomation from running automation
                            // again. Only null is skipped here, not an empty string.
                            if ((this._selectedCompany != null) && (!this.SuspendWhileCopyingIndexData))
                            {
                                this.DoAutomation(true);
                            }

                            traceScope.Done();
                        }
                    }
                }
            }
        }

        public BindingList<IBusinessPartnerType> BusinessPartnerTypes
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    // The types are read once into a BindingList and the same instance is kept
                    // afterwards, so bound controls stay attached to it.
                    if (this._businessPartnerTypes == null)
                    {
                        this._businessPartnerTypes = new BindingList<IBusinessPartnerType>();
                        foreach (var item in this.DmsDataAccess.ReadBusinessPartnerTypes())
                        {
                            this._businessPartnerTypes.Add(item);
                        }
                    }

                    Tracer.SetMethodReturnValue(trace, this._businessPartnerTypes);
                    return this._businessPartnerTypes;
                }
            }
        }

        public string SelectedBusinessPartnerType
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._selectedBusinessPartnerType);
                    return this._selectedBusinessPartnerType;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, value))
                {
                    // Changing the type filters the partner list. RefreshBusinessPartners clears
                    // SelectedBusinessPartner if that partner is missing from the filtered list,
                    // and the type event is raised after that.
                    if (this._selectedBusinessPartnerType != value)
                    {
                        this._selectedBusinessPartnerType = value;
                        this.RefreshBusinessPartners();
                        this.FirePropertyChanged("SelectedBusinessPartnerType");
                    }
                }
            }
        }

        public BindingList<IDmsBaseField> BusinessPartners
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    // The empty list is stored before RefreshBusinessPartners runs; that method
                    // reads this property, and the stored instance stops the getter from entering
                    // this branch again.
                    if (this._businessPartners == null)
                    {
                        this._businessPartners = new BindingList<IDmsBaseField>();
                        this.RefreshBusinessPartners();
                    }

                    Tracer.SetMethodReturnValue(trace, this._businessPartners);
                    return this._businessPartners;
                }
            }
            // RefreshBusinessPartners replaces the whole list through this setter without raising
            // an event. Consumers that bind to it read the new instance from the work item state
            // entries written there.
            private set { this._businessPartners = value; }
        }

        public string SelectedBusinessPartner
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._selectedBusinessPartner);
                    return this._selectedBusinessPartner;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, value))
                {
                    if (this._selectedBusinessPartner != value)
                    {
                        this._selectedBusinessPartner = value;
                        // The type is taken from the chosen partner's Satzart before the event
                        // fires. The type setter then rebuilds the list filtered to that type, so
                        // listeners see type and partner together.
                        this.RefreshBusinessPartnerType();

                        using (var traceScope =
                            new RealTimeTracing.TraceScope(
                                Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule.CreateNewIndexData,
                                "Fire new business partner"))
                        {
                            this.FirePropertyChanged("SelectedBusinessPartner");
                            traceScope.Done();
                        }
                    }
                }
            }
        }

        public IList<IBenutzer> DmsUsers
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    // Users are read once through ReadBenutzer; the long names are matched by the
                    // notice-user setter and the IDs by the archive data builder.
                    IList<IBenutzer> retVal = this._dmsUsers ?? (this._dmsUsers = this.DmsDataAccess.ReadBenutzer());
                    Tracer.SetMethodReturnValue(trace, retVal);
                    return retVal;
                }
            }
        }

        public string SelectedDmsUser
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._selectedDmsUser);
                    return this._selectedDmsUser;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, value))
                {
                    // Holds a user ID, matched against IBenutzer.ID when the archive data is
                    // built.
                    if (this._selectedDmsUser != value)
                    {
                        this._selectedDmsUser = value;
                        this.FirePropertyChanged("SelectedDmsUser");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy; RestoreIndexData and
        /// RefreshSelectedNoticeUsers change it in place.
        /// </summary>
        public List<string> SelectedNoticeUsers
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._selectedNoticeUsers);
                    return this._selectedNoticeUsers;
                }
            }
        }

        public void RefreshSelectedNoticeUsers(IList<string> selectedUsers)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, selectedUsers))
            {
                // Names are taken as given, without the DmsUsers prefix lookup the string setter
                // does. List.AddRange throws ArgumentNullException if selectedUsers is null.
                this.SelectedNoticeUsers.Clear();
                this.SelectedNoticeUsers.AddRange(selectedUsers);
                // Only the string form raises an event, because that is the property bound to the
                // mask.
                this.FirePropertyChanged("SelectedNoticeUsersAsString");
            }
        }

        public string SelectedNoticeUsersAsString
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    var namesAsString = new StringBuilder();
                    // Names are sorted with the default string comparer and joined with
                    // semicolons; for example, the list {"Zeta", "Alpha"} becomes "Alpha;Zeta".
                    foreach (var userLongname in SelectedNoticeUsers.OrderBy(e => e))
                    {
                        if (namesAsString.Length > 0)
                            namesAsString.Append(";");
                        namesAsString.Append(userLongname);
                    }

                    var retVal = namesAsString.ToString();
                    Tracer.SetMethodReturnValue(trace, retVal);
                    return retVal;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, value))
                {
                    // The list is cleared first, so a null or empty value leaves no informed users
                    // but still raises the event.
                    this.SelectedNoticeUsers.Clear();

                    if (!string.IsNullOrEmpty(value))
                    {
                        string[] tmpUserLongnames = value.Split(new[] { ";" },
                                                                StringSplitOptions.RemoveEmptyEntries);
                        if (tmpUserLongnames.Length > 0)
                        {
                            foreach (var inputLongname in tmpUserLongnames)
                            {
                                // Each part is trimmed and lowercased and then matched as a prefix
                                // of the lowercased long names. The first user not yet selected
                                // wins, so input "al;al" with users "Alpha" and "Albert" selects
                                // both. Parts with no match are dropped without notice.
                                var userLongname = inputLongname.Trim().ToLower();
                                var user =
                                    this.DmsUsers.FirstOrDefault(
                                        b => b.Longname != null &&
                                             b.Longname.ToLower().StartsWith(userLongname)
                                             && !this.SelectedNoticeUsers.Contains(b.Longname));
                                if (user != null)
                                    this.SelectedNoticeUsers.Add(user.Longname);
                            }
                        }
                    }

                    // The event fires even when the input matched nobody, so the mask shows the
                    // normalized full long names instead of what was typed.
                    this.FirePropertyChanged("SelectedNoticeUsersAsString");
                }
            }
        }

        public DateTime? DocumentInboundDate
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._documentInboundDate);
                    return this._documentInboundDate;
                }
            }
            set
            {
                // The setter does no tracing and compares the full DateTime, including the time
                // part, before raising the event.
                if (this._documentInboundDate == value)
                {
                    return;
                }

                this._documentInboundDate = value;
                this.FirePropertyChanged("DocumentInboundDate");
            }
        }

        public DateTime? DocumentOutboundDate
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    Tracer.SetMethodReturnValue(trace, this._documentOutboundDate);
                    return this._documentOutboundDate;
                }
            }
            set
            {
                if (this._documentOutboundDate == value)
                {
                    return;
                }

                this._documentOutboundDate = value;
                this.FirePropertyChanged("DocumentOutboundDate");
            }
        }

        #endregion

        #region IPresentation Members

        /// <summary>
        /// Fixed key that identifies this mask's stored configuration; the same literal is used in
        /// CompanyMaskPresentation_BeforeCopyIndexData for ProgramPart.CompanyArchive.
        /// </summary>
        public override string IndexDataFormConfigurationKey
        {
            get { return "26AA060A-5AAD-4FEE-B164-00D5A198FCFB"; }
        }

        public bool IndexDataVisible
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// The preferred value is always returned unchanged. The only side effect is recording the
        /// business partner panel's visibility, which controls whether partner lists are loaded.
        /// </summary>
        public override bool ConfirmConfigurationValue(string controlName,
                                                       ConfiguredProperty configuredProperty, bool preferredValue)
        {
            if (controlName == "panelBusinessPartner" && configuredProperty == ConfiguredProperty.IsVisible)
                this.BusinessPartnersVisible = preferredValue;

            return preferredValue;
        }

        /// <summary>
        /// Returns the live list; ExtenderPropertyChanged adds and removes keys through this
        /// property.
        /// </summary>
        public IList<string> VisibleExtenders
        {
            get
            {
                using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
                {
                    return this.visibleExtenders;
                }
            }
        }

        public override string StoreIndexData()
        {
            using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
            {
                // The base call runs first so that StoredIndexData already holds the core items;
                // this mask's items and then the extender items are added after them. Dates are
                // written through ToDeString, and null selections are stored as null values.
                using (var traceScope =
                    new RealTimeTracing.TraceScope(
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule.StoreIndexData,
                        "Indexdaten serialisieren"))
                {
                    //Core-Kram serialisieren lassen
                    base.StoreIndexData();

                    //jetzt die eigenen Properties dranhängen
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Company", this.SelectedCompany));
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.BusinessPartner",
                                                                              this.SelectedBusinessPartner));
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.BusinessPartnerType",
                                                                              this.SelectedBusinessPartnerType));
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentInboundDate",
                                                                              this.DocumentInboundDate.ToDeString()));
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentOutboundDate",
                                                                              this.DocumentOutboundDate.ToDeString()));
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ResponsibleUser",
                                                                              this.SelectedDmsUser));
                    this.StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.NoticeUsers",
                                                                              this.SelectedNoticeUsersAsString));

                    // Extender keys go into the same item list. GetIndexDataAsDictionary turns it
                    // into a dictionary that rejects duplicate keys, so extender keys must differ
                    // from these and from each other.
                    foreach (var keyValuePair in
                        this.GetActiveExtenders<IIndexMaskPresentationExtender>()
                            .SelectMany(presentationExtender => presentationExtender.StoreIndexData()))
                    {
                        this.StoredIndexData.IndexDataItems.Add(new IndexDataItem(keyValuePair.Key, keyValuePair.Value));
                    }

                    // The serialized string is returned and is also what CreateNewIndexData keeps
                    // as PreviousIndexData.
                    var retVal = this.SerializeIndexData(this.StoredIndexData);
                    Tracer.SetMethodReturnValue(trace, retVal);

                    traceScope.Done();
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Values are applied in dictionary order. Setting the company clears partner and type, so
        /// the company entry must be enumerated before them; dictionaries built by
        /// GetIndexDataAsDictionary from StoreIndexData output list it first.
        /// </summary>
        public void RestoreIndexData(Dictionary<string, string> indexDataAsDictionary)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, indexDataAsDictionary))
            {
                using (var traceScope =
                    new RealTimeTracing.TraceScope(
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule.RestoreIndexData,
                        "Indexdaten an die Oberfläche binden"))
                {
                    Tracer.Information(Namespace.TraceCategory,
                                       "XML-Indexdaten werden an die Oberfläche gebunden (RestoreIndexData)");

                    // While this flag is set, the SelectedCompany setter and the SelectedOrdner
                    // handler do not start automation, so the many setter calls below do not each
                    // trigger extender runs.
                    this.SuspendWhileCopyingIndexData = true;

                    foreach (var kvp in indexDataAsDictionary)
                    {
                        switch (kvp.Key)
                        {
                            case "IndexMask.Company":
                                {
                                    // Inside the switch, continue moves on to the next pair. An
                                    // empty value therefore leaves the current selection as it is
                                    // instead of clearing it, and the same holds for every case
                                    // below.
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;

                                    using (var traceScope2 =
                                        new RealTimeTracing.TraceScope(
                                                Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule
                                                .RestoreIndexData, "Unternehmen setzen"))
                                    {
                                        // Setting a company rebuilds the partner list, so a
                                        // partner entry enumerated after it is looked up in the
                                        // restored company's list.
                                        this.SelectedCompany = kvp.Value;
                                        traceScope2.Done();
                                    }

                                    break;
                                }
                            case "IndexMask.BusinessPartner":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedBusinessPartner = kvp.Value;
                                    break;
                                }
                            case "IndexMask.BusinessPartnerType":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedBusinessPartnerType = kvp.Value;
                                    break;
                                }
                            case "IndexMask.Area":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedBereich = kvp.Value;
                                    break;
                                }
                            case "IndexMask.Folder":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedOrdner = kvp.Value;
                                    break;
                                }
                            case "IndexMask.Register":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedRegister = kvp.Value;
                                    break;
                                }
                            case "IndexMask.Topic":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.Topic = kvp.Value;
                                    break;
                                }
                            case "IndexMask.YearOfAssessment":
                                {
                                    // Non-numeric values and values of zero or below are ignored;
                                    // for example, "0" or "abc" keep the current year, while "2"
                                    // is applied.
                                    short yearOfAssessment;
                                    if (!short.TryParse(kvp.Value, out yearOfAssessment) || yearOfAssessment <= 0)
                                        continue;
                                    this.SelectedYearOfAssessment = yearOfAssessment;
                                    break;
                                }
                            case "IndexMask.MonthOfAssessment":
                                {
                                    short monthOfAssessment;
                                    if (!short.TryParse(kvp.Value, out monthOfAssessment) || monthOfAssessment <= 0)
                                        continue;
                                    this.SelectedMonthOfAssessment = monthOfAssessment;
                                    break;
                                }
                            case "IndexMask.DocumentInboundDate":
                                {
                                    // DateTimeHelper.TryParse writes into the ref variable. A
                                    // value that parses to DateTime.MinValue counts as not set,
                                    // and the current date is kept.
                                    DateTime documentInboundDate = DateTime.MinValue;
                                    if (!DateTimeHelper.TryParse(kvp.Value, ref documentInboundDate) ||
                                        documentInboundDate <= DateTime.MinValue)
                                        continue;
                                    this.DocumentInboundDate = documentInboundDate;
                                    break;
                                }
                            case "IndexMask.DocumentOutboundDate":
                                {
                                    DateTime documentOutboundDate = DateTime.MinValue;
                                    if (!DateTimeHelper.TryParse(kvp.Value, ref documentOutboundDate) ||
                                        documentOutboundDate <= DateTime.MinValue)
                                        continue;
                                    this.DocumentOutboundDate = documentOutboundDate;
                                    break;
                                }
                            case "IndexMask.ReminderDate":
                                {
                                    DateTime reminderDate = DateTime.MinValue;
                                    if (!DateTime.TryParse(kvp.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out reminderDate) || reminderDate <= DateTime.MinValue)
                                        continue;
                                    this.ReminderDate = reminderDate;
                                    break;
                                }
                            case "IndexMask.DocumentState":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedDocumentStatus = kvp.Value;
                                    break;
                                }
                            case "IndexMask.Note":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.Note = kvp.Value;
                                    break;
                                }
                            case "IndexMask.ShowNote":
                                {
                                    bool showNote;
                                    if (!bool.TryParse(kvp.Value, out showNote))
                                        continue;
                                    this.ShowNote = showNote;
                                    break;
                                }
                            case "IndexMask.ResponsibleUser":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.SelectedDmsUser = kvp.Value;
                                    break;
                                }
                            case "IndexMask.NoticeUsers":
                                {
                                    // The names are appended after trimming and skipped if already
                                    // present. The list is not cleared and the names are not
                                    // checked against DmsUsers, so "A; B;A" restored onto {"C"}
                                    // gives {"C","A","B"}.
                                    string[] usernameParts = kvp.Value != null
                                                                 ? kvp.Value.Split(new[] { ";" },
                                                                                   StringSplitOptions.
                                                                                       RemoveEmptyEntries)
                                                                 : new string[0];
                                    for (int i = 0; i < usernameParts.Length; i++)
                                    {
                                        string longname = usernameParts[i];
                                        if (!string.IsNullOrEmpty(longname) && !this.SelectedNoticeUsers.Contains(longname.Trim()))
                                            this.SelectedNoticeUsers.Add(longname.Trim());
                                    }
                                    break;
                                }
                            case "IndexMask.IsZugferdInvoice":
                                {
                                    bool isZugferdInvoice;
                                    if (!bool.TryParse(kvp.Value, out isZugferdInvoice))
                                        continue;
                                    this.IsZugferdInvoice = isZugferdInvoice;
                                    break;
                                }
                            case "IndexMask.ZugferdResultType":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.ZugferdResultType = kvp.Value;
                                    break;
                                }
                            case "IndexMask.ZugferdResult":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.ZugferdResultText = kvp.Value;
                                    break;
                                }
                            case "IndexMask.ZugferdInvoiceNumber":
                                {
                                    if (string.IsNullOrEmpty(kvp.Value))
                                        continue;
                                    this.ZugferdInvoiceNumber = kvp.Value;
                                    break;
                                }
                            case "IndexMask.ZugferdInvoiceAmount":
                                {
                                    decimal zugferdInvoiceAmount;
                                    // decimal.TryParse uses the current culture. Amounts of -0.1
                                    // or below are skipped, so -0.05 is applied and -0.1 is not.
                                    if (!decimal.TryParse(kvp.Value, out zugferdInvoiceAmount) ||
                                        zugferdInvoiceAmount <= -0.1M)
                                        continue;
                                    this.ZugferdInvoiceAmount = zugferdInvoiceAmount;
                                    break;
                                }
                            case "IndexMask.ZugferdInvoiceDate":
                                {
                                    DateTime zugferdInvoiceDate = DateTime.MinValue;

                                    // The condition is the positive form of the date cases above:
                                    // only a successfully parsed date after MinValue is applied.
                                    if (DateTime.TryParse(kvp.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out zugferdInvoiceDate) &&
                                        zugferdInvoiceDate > DateTime.MinValue)
                                    {
                                        this.ZugferdInvoiceDate = zugferdInvoiceDate;
                                    }
                                    break;
                                }
                        }
                    }

                    //Übergabe an Extender, die das Interface implementieren
                    foreach (var presentationExtender in this.GetActiveExtenders<IIndexMaskPresentationExtender>())
                    {
                        // Extenders receive the whole dictionary, including the keys handled
                        // above, and run after the mask's own fields are set.
                        presentationExtender.RestoreIndexData(indexDataAsDictionary);
                    }

                    // Cleared only after the extenders have restored their data, so their setter
                    // side effects also run without automation.
                    this.SuspendWhileCopyingIndexData = false;
                    traceScope.Done();
                }
            }
        }

        public override void CreateNewIndexData(bool withRestore)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, withRestore))
            {
                using (var traceScope =
                    new RealTimeTracing.TraceScope(
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule.CreateNewIndexData,
                        "Neue Indexdaten erstellen"))
                {
                    // Base data is reset first and each presentation extender resets its own data
                    // next, before the defaults of this mask are applied.
                    base.CreateNewIndexData(withRestore);

                    foreach (var extender in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
                    {
                        ((IIndexMaskPresentationExtender)extender).CreateNewIndexData();
                    }

                    // The only company is preselected; with zero or several companies no company
                    // is selected. For example, one company with Number "1" gives SelectedCompany
                    // "1".
                    if (this.Companies != null && this.Companies.Count == 1)
                    {
                        this.SelectedCompany = this.Companies[0].Number;
                    }
                    else
                    {
                        this.SelectedCompany = null;
                    }

                    // Clearing the company above already cleared partner and type; these lines
                    // also cover the case where the single company was already selected and the
                    // setter did nothing.
                    this.SelectedBusinessPartner = null;
                    this.SelectedBusinessPartnerType = null;
                    // The time part is removed so that the stored and compared value is midnight
                    // of today.
                    this.DocumentInboundDate = DateTime.Now.Date;
                    this.DocumentOutboundDate = null;
                    this.SelectedDmsUser = null;

                    this.SelectedNoticeUsers.Clear();

                    this.Topic = null;
                    // Converting the year to a string and back to short gives the same value as a
                    // direct cast; for example, month 3 becomes (short)3.
                    this.SelectedYearOfAssessment =
                        short.Parse(DateTime.Now.Year.ToString(CultureInfo.InvariantCulture));
                    this.SelectedMonthOfAssessment =
                        short.Parse(DateTime.Now.Month.ToString(CultureInfo.InvariantCulture));

                    if (withRestore && this.Document != null)
                    {
                        // Index data on the document's container takes precedence over the
                        // document's own index data.
                        var serializedIndexData = this.Document.Container != null
                                                      ? this.Document.Container.IndexData
                                                      : this.Document.IndexData;

                        var indexDataAsDictionary = this.GetIndexDataAsDictionary(serializedIndexData);
                        // A null dictionary means nothing could be read, and the defaults set
                        // above stay in place.
                        if (indexDataAsDictionary != null)
                        {
                            this.RestoreIndexData(indexDataAsDictionary);
                        }
                    }

                    // The baseline is taken after any restore, so it holds the restored date,
                    // assessment period and status together with the base class's e-invoice items.
                    base.BaselineIndexData = this.GetBaselineIndexData();

                    // E-invoice processing runs after the restore and may overwrite the company,
                    // partner and filing location, so PreviousIndexData below already contains its
                    // changes.
                    this.ProcessZUGFeRDResult();

                    this.PreviousIndexData = this.StoreIndexData();

                    // Without a forced restore, DoAutomation round-trips the index data only if an
                    // extender reports a change.
                    if (withRestore && this.Document != null && !string.IsNullOrEmpty(this.SelectedCompany))
                    {
                        this.DoAutomation(false);
                    }

                    // RestoreIndexData clears this flag, so this branch runs only when the flag
                    // was already set before this call and no restore happened here since.
                    if (this.SuspendWhileCopyingIndexData && !string.IsNullOrEmpty(this.SelectedCompany))
                    {
                        this.DoAutomation(true);
                    }

                    traceScope.Done();
                }
            }
        }

        public void DoAutomationHighlighting()
        {
            this.FireAutomationHighlightingRequested();
        }

        /// <summary>
        /// No automation runs for e-invoices or without a document. Which extender method is called
        /// depends on the filing location: when area and folder both equal the invoice location,
        /// DoAutomationAfterFilingLocationSelected is used; otherwise
        /// DoAutomationAfterCompanySelected.
        /// </summary>
        public void DoAutomation(bool withRestore)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, WorkItem))
            {
                if (this.IsZugferdInvoice)
                    return;

                if (this.Document == null)
                    return;

                bool isCompanyAutomationExecuted = this.SelectedBereich != this.InvoiceArea ||
                                                   this.SelectedOrdner != this.InvoiceFolder;

                var results = this.GetActiveExtenders<IIndexMaskAutomationExtenderCompany>();
                if (results == null) return;

                // The extenders are materialized once so the count check and the loop do not
                // enumerate the source twice.
                var list = results as IList<IIndexMaskAutomationExtenderCompany> ?? results.ToList();
                if (list.Count < 1) return;

                bool somethingChanged = false;

                // Every extender runs even after an earlier one has reported a change; one change
                // is enough to force the round trip below.
                foreach (var dataAnalyzerExtender in list)
                {
                    if (isCompanyAutomationExecuted)
                    {
                        if (dataAnalyzerExtender.DoAutomationAfterCompanySelected(this.Document, this.SelectedCompany))
                            somethingChanged = true;
                    }
                    else
                    {
                        if (dataAnalyzerExtender.DoAutomationAfterFilingLocationSelected(this.Document, this.SelectedCompany))
                            somethingChanged = true;
                    }
                }

                if (withRestore || somethingChanged)
                {
                    // Extender changes reach the mask through a round trip. The current state is
                    // serialized and turned into a dictionary, the analyzer extenders may adjust
                    // that dictionary, and RestoreIndexData then pushes it back into the setters.
                    var serializedIndexData = StoreIndexData();

                    var serializedAnalyzerData = this.Document.Container != null
                        ? this.Document.Container.AnalyzerData
                        : this.Document.AnalyzerData;

                    var indexDataAsDictionary = this.GetIndexDataAsDictionary(serializedIndexData);
                    // The analyzer data runs first because RestoreIndexData reads the same
                    // dictionary instance next, so entries the analyzers change take effect there.
                    this.RestoreAnalyzerData(indexDataAsDictionary, serializedAnalyzerData);
                    this.RestoreIndexData(indexDataAsDictionary);
                }

                // Highlighting is requested on every run that gets past the early returns, whether
                // or not anything changed.
                this.DoAutomationHighlighting();
            }
        }

        /// <summary>
        /// Gets the browse work item from the work item manager and runs it; the cast expects the
        /// manager to return that exact type.
        /// </summary>
        public void SelectBusinessPartnerByBrowsing()
        {
            var wi = (BrowseBusinessPartnerWorkItem)this.WorkItemManager.GetWorkItem<BrowseBusinessPartnerWorkItem>(WorkItem);
            wi.Run();
        }

        public Dictionary<string, string> GetIndexDataAsDictionary(string serializedIndexData)
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this, serializedIndexData))
            {
                using (var traceScope =
                    new RealTimeTracing.TraceScope(
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent.WorkflowModule.CreateNewIndexData,
                        "Indexdaten deserialisieren"))
                {
                    var indexData = this.DeserializeIndexData(serializedIndexData);

                    // Returns null when nothing could be deserialized. Callers must check, as
                    // CreateNewIndexData does.
                    if ((indexData == null) || (indexData.IndexDataItems == null))
                        return null;

                    traceScope.Done();
                    // ToDictionary throws ArgumentException on a duplicate key, so each stored key
                    // may appear only once.
                    return indexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key,
                                                                 indexDataItem => indexDataItem.Value);
                }
            }
        }

        private void RestoreAnalyzerData(Dictionary<string, string> indexDataAsDictionary, string serializedAnalyzerData)
        {
            // Only the plain analyzer extenders run here; the company automation extenders were
            // already handled by DoAutomation.
            var results = this.GetActiveExtenders<IIndexMaskAutomationExtender>();
            var list = results as IList<IIndexMaskAutomationExtender> ?? results.ToList();
            if (list.Count < 1) return;

            foreach (var dataAnalyzerExtender in list)
            {
                dataAnalyzerExtender.RestoreAnalyzerData(indexDataAsDictionary, serializedAnalyzerData);
            }

            // Raised only when at least one analyzer extender exists, because the method returns
            // early otherwise.
            this.FirePropertyChanged("AnalyzerData");
        }

        protected override void ProcessZUGFeRDResult()
        {
            // The base call comes first and provides ZUGFeRDResult; a null result means there is
            // nothing to apply.
            base.ProcessZUGFeRDResult();

            if (this.ZUGFeRDResult == null)
                return;

            // The invoice filing location is set before the company and partner lookup, so it is
            // in place even when no valid invoice is found.
            this.SetInvoiceArpLocation();

            var invoiceResult = this.ZUGFeRDResult.Results.Cast<Result>().Where(obj => obj is Invoice).Select(obj => obj as Invoice).FirstOrDefault();

            // Only the first Invoice result is used, and only when its ResultType is Valid.
            if (invoiceResult != null && invoiceResult.ResultType == ResultType.Valid)
            {
                IOcrAccountingInfo ocrAccountingInfo = null;
                if (DocTrayPlugInComponentManager.IsBuchungsassistentInstalled)
                {
                    // Setting a new company clears the partner, which is what lets
                    // FindBusinessPartner search; it only searches while no partner is selected.
                    var newCompanyNr = this.ZugferdManager.FindCompany(this.ZUGFeRDResult, this.SelectedCompany);
                    if (!string.IsNullOrWhiteSpace(newCompanyNr))
                    {
                        this.SelectedCompany = newCompanyNr;
                        ocrAccountingInfo = this.FindBusinessPartner(invoiceResult, newCompanyNr);
                    }

                    // newCompanyNr was not null when ocrAccountingInfo was set, so the partner is
                    // always looked up in the company just selected.
                    if (ocrAccountingInfo != null)
                    {
                        this.SelectBusinessPartner(ocrAccountingInfo.Account, newCompanyNr);
                    }
                }

                // Runs for every valid invoice, with ocrAccountingInfo null when no lookup took
                // place.
                this.ShowInvoiceInfoOnIndexMask(invoiceResult, ocrAccountingInfo);
            }
        }

        private void ShowInvoiceInfoOnIndexMask(Invoice invoice, IOcrAccountingInfo ocrAccountingInfo)
        {
            AccountingExtender accountingExtender = null;
            // The accounting extender is found by its key; if several match, the last wins, and
            // the value stays null unless that extender is an AccountingExtender.
            foreach (var extender in this.Extenders.OfType<IIndexMaskPresentationExtender>().Where(extender => extender.Key == "ProgramPart.CompanyAccounting"))
            {
                accountingExtender = extender as AccountingExtender;
            }

            if (accountingExtender != null)
            {
                // Invoice fields are filled only when amount, number and date are all still empty,
                // so values already entered on the mask are never overwritten.
                if (!accountingExtender.InvoiceAmount.HasValue &&
                    accountingExtender.InvoiceNumber == null && !accountingExtender.InvoiceDate.HasValue)
                {
                    Tracer.Information(Namespace.TraceCategory,
                        string.Format("ZUGFERD Rechnungsnummer: {0}", invoice.NumberFormatted));

                    // Only euro amounts above decimal.MinValue are taken, converted from decimal
                    // to double? for the extender.
                    if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > decimal.MinValue &&
                        invoice.AmountFormatted.Currency == "EUR")
                    {
                        accountingExtender.InvoiceAmount = (double?)invoice.AmountFormatted.Value;
                    }
                    if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
                    {
                        accountingExtender.InvoiceNumber = invoice.NumberFormatted;
                    }

                    if (invoice.InvoiceDateFormatted > DateTime.MinValue)
                    {
                        accountingExtender.InvoiceDate = invoice.InvoiceDateFormatted;
                    }
                }
            }

            // Account, cost center and cost unit are filled only when all three are still unset,
            // and each is set only from a non-blank value.
            if ((ocrAccountingInfo != null) && (accountingExtender != null) && (accountingExtender.SelectedImpersonalAccount == null) && (accountingExtender.SelectedCostCenter == null) && (accountingExtender.SelectedCostUnit == null))
            {
                if (!string.IsNullOrWhiteSpace(ocrAccountingInfo.ImpersonalAccount))
                {
                    accountingExtender.SelectedImpersonalAccount = ocrAccountingInfo.ImpersonalAccount;
                }

                if (!string.IsNullOrWhiteSpace(ocrAccountingInfo.CostCenter))
                {
                    accountingExtender.SelectedCostCenter = ocrAccountingInfo.CostCenter;
                }

                if (!string.IsNullOrWhiteSpace(ocrAccountingInfo.CostUnit))
                {
                    accountingExtender.SelectedCostUnit = ocrAccountingInfo.CostUnit;
                }
            }
        }

        private IOcrAccountingInfo FindBusinessPartner(Invoice invoice, string companyNumber)
        {
            // A partner is searched for only when none is selected and the invoice names a seller.
            if (this.SelectedBusinessPartner == null)
            {
                if (invoice.Seller != null)
                {
                    string vatId = string.Empty;
                    string taxId = string.Empty;

                    // Later registrations of the same type overwrite earlier ones. Type "VA" goes
                    // into taxId and type "FC" into vatId, and all other types are ignored.
                    foreach (TaxRegistration taxReg in invoice.Seller.TaxRegistrations)
                    {
                        switch (taxReg.Type)
                        {
                            case "VA":
                                taxId = taxReg.Value;
                                break;
                            case "FC":
                                vatId = taxReg.Value;
                                break;
                            default:
                                break;
                        }
                    }

                    // With neither identifier available, no lookup is made and null is returned.
                    if (string.IsNullOrWhiteSpace(vatId) && string.IsNullOrWhiteSpace(taxId))
                        return null;

                    return DmsBaDataAccess.ReadAccountForTaxInformation(vatId, taxId, companyNumber);
                }
            }
            return null;
        }

        private void SelectBusinessPartner(string businessPartnerNr, string companyNr)
        {
            // A blank account number leaves the current selection untouched.
            if (string.IsNullOrWhiteSpace(businessPartnerNr))
                return;

            // The partner is matched by Number and company and its ID is selected. Without a
            // match, FirstOrDefault gives null and the selection is cleared; this also happens
            // when the partner panel is hidden and the list is empty.
            var businessPartnerId = this.BusinessPartners.
                Where(businessPartner => (businessPartner.Number == businessPartnerNr) &&
                    (businessPartner.MandantNr == companyNr)).
                Select(businessPartner => businessPartner.ID).FirstOrDefault();

            this.SelectedBusinessPartner = businessPartnerId;
        }

        private void SetInvoiceArpLocation()
        {
            try
            {
                // Only an empty location is replaced: both area and folder must be blank. The
                // register is then set as well, and the folder assignment triggers the
                // property-changed handler.
                if (string.IsNullOrWhiteSpace(this.SelectedBereich) && string.IsNullOrWhiteSpace(this.SelectedOrdner))
                {
                    this.SelectedBereich = this.TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceArea}");
                    this.SelectedOrdner = this.TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceFolder}");
                    this.SelectedRegister = this.TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceRegister}");
                }
            }
            catch (Exception ex)
            {
                Tracer.Information(Namespace.TraceCategory, "Bereichsauswahl auf 1-101 war nicht möglich");

                // Exceptions that IsSystemException recognizes are rethrown; any other failure is
                // only traced, and area, folder and register keep whatever was assigned before it.
                if (!global::PeldeRel.Dokumentekorb.Public.DocTrayExceptionHelper.IsSystemException(ex))
                    return;

                throw;
            }
        }

        private void ProvideAllFolders()
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
            {
                // Empty filters load every folder; the result is placed in root work item state
                // for components that need the unfiltered list.
                this.WorkItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveFoldersUnfiltered"] = this.DmsDataAccess.ReadOrdner(string.Empty);
            }
        }

        private void ProvideAllRegisters()
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
            {
                this.WorkItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveRegistersUnfiltered"] = this.DmsDataAccess.ReadRegister(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Builds one highlight entry each for invoice date, invoice number and euro amount,
        /// skipping values that are missing, and passes the list to the viewer even when it is
        /// empty.
        /// </summary>
        protected override void ShowInvoiceInfoOnViewer(Invoice invoice)
        {
            IList<ViewerGeometry> geometries = new List<ViewerGeometry>();

            if (invoice.InvoiceDateFormatted > DateTime.MinValue)
            {
                var invoiceDateGeometry = new ViewerGeometry()
                {
                    Key = "Rechnungsdatum",
                    Value = invoice.InvoiceDateFormatted.ToDeShortDateString(),
                    Confidence = ViewerConfidence.Ok
                };
                geometries.Add(invoiceDateGeometry);
            }
            if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
            {
                var invoiceNumberGeometry = new ViewerGeometry()
                {
                    Key = "Rechnungsnummer",
                    Value = invoice.NumberFormatted,
                    Confidence = ViewerConfidence.Ok
                };

                geometries.Add(invoiceNumberGeometry);
            }

            if (invoice.AmountFormatted != null &&
                invoice.AmountFormatted.Value > decimal.MinValue &&
                invoice.AmountFormatted.Currency == "EUR")
            {
                // The culture's number format is cloned so the currency symbol can be removed
                // without changing the current culture. In a de-DE culture, 1234.5 formats as
                // "1.234,50 " and Trim gives "1.234,50".
                NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
                nfi = (NumberFormatInfo)nfi.Clone();
                nfi.CurrencySymbol = "";
                string amount = invoice.AmountFormatted.Value.ToString("C", nfi).Trim();

                var invoiceAmountGeometry = new ViewerGeometry()
                {
                    Key = "Rechnungsbetrag",
                    Value = amount,
                    Confidence = ViewerConfidence.Ok
                };
                geometries.Add(invoiceAmountGeometry);

            }

            this.DocTrayViewerManager.HighlightAreas(geometries);
        }

        internal void RefreshBusinessPartners()
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
            {
                using (var traceScope =
                    new RealTimeTracing.TraceScope(
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule.CreateNewIndexData,
                        "RefreshBusinessPartners"))
                {
                    // Without a company, or while the panel is hidden, the list is left as it is,
                    // neither cleared nor rebuilt.
                    if (string.IsNullOrWhiteSpace(this.SelectedCompany) || (!this.BusinessPartnersVisible))
                        return;

                    // Loads the company's partners into the cache on the first selection only;
                    // later refreshes for that company read no data.
                    this.AddBusinessPartnersForCompany(this.SelectedCompany);

                    var newSource = this.BuildBusinessPartnerList(this.SelectedCompany, this.SelectedBusinessPartnerType);
                    if (newSource != null)
                    {
                        // A new BindingList is created on each refresh. BindingList wraps the list
                        // it is given rather than copying it, so in the filtered case it shares
                        // the cached list.
                        this.BusinessPartners =
                            new BindingList<IDmsBaseField>(newSource);
                    }
                    else
                    {
                        this.BusinessPartners.Clear();
                    }

                    // Because the instance changes on every refresh, it is published again in the
                    // local and the root work item state so that bindings pick up the new list.
                    this.WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding"] =
                        this.BusinessPartners;

                    // A partner that no longer appears in the rebuilt list is cleared through the
                    // setter, so its event fires and the type is refreshed.
                    if (this.BusinessPartners.Any(
                            r => r.ID == this._selectedBusinessPartner) == false)
                    {
                        if (this._selectedBusinessPartner != null)
                            this.SelectedBusinessPartner = null;
                    }

                    this.WorkItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.BusinessPartners"] = this.BusinessPartners;

                    traceScope.Done();
                }
            }
        }

        private void AddBusinessPartnersForCompany(string companyNumber)
        {
            using (var traceScope =
                new RealTimeTracing.TraceScope(
                    Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule.CreateNewIndexData,
                    "AddBusinessPartnersForCompany"))
            {
                //Eintrag für den Mandanten in der Tabelle anlegen
                if (this.BusinessPartnerDictionary.ContainsKey(companyNumber))
                {
                    return;
                }

                // The company entry is added before the partners are read, so a later call for the
                // same company returns at the check above.
                this.BusinessPartnerDictionary.Add(companyNumber,
                                                   new Dictionary<string, IList<IDmsBaseField>>());

                //Alle Partner-Typen durchlaufen und ggf. hinzufügen
                foreach (var businessPartnerType in this.BusinessPartnerTypes.Select(item => item.ID).ToList())
                {
                    // Types with a blank ID get no cache entry, so they can never be used as a
                    // filter.
                    if (String.IsNullOrWhiteSpace(businessPartnerType))
                        continue;
                    IList<IDmsBaseField> businessPartnerList = this.DmsDataAccess.ReadBusinessPartner(companyNumber, businessPartnerType);
                    this.BusinessPartnerDictionary[companyNumber].Add(businessPartnerType, businessPartnerList);
                }

                traceScope.Done();
            }
        }

        private IList<IDmsBaseField> BuildBusinessPartnerList(string companyNumber, string businessPartnerType)
        {
            using (var traceScope =
                new RealTimeTracing.TraceScope(
                    Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule.CreateNewIndexData,
                    "BuildBusinessPartnerList"))
            {
                IList<IDmsBaseField> retVal;
                // With a type, the cached list is returned directly; the type must be an ID that
                // was read into the cache, or the dictionary indexer throws KeyNotFoundException.
                if (!string.IsNullOrWhiteSpace(businessPartnerType))
                {
                    retVal = this.BusinessPartnerDictionary[companyNumber][businessPartnerType];
                }
                else
                {
                    // Without a type, all lists are concatenated in type order. Only blank-ID
                    // entries are reduced to one, the first; partners with the same non-blank ID
                    // under two types both stay. For example, two types each starting with a blank
                    // entry and holding A and B give [blank, A, B].
                    var allUniquePartners = new List<IDmsBaseField>();
                    var hasAlreadyAddedNonSet = false;
                    foreach (var item in this.BusinessPartnerDictionary[companyNumber].Values)
                    {
                        foreach (var dmsBaseField in item)
                        {
                            if (string.IsNullOrWhiteSpace(dmsBaseField.ID) && hasAlreadyAddedNonSet) continue;

                            allUniquePartners.Add(dmsBaseField);

                            if (string.IsNullOrWhiteSpace(dmsBaseField.ID))
                                hasAlreadyAddedNonSet = true;
                        }
                    }

                    retVal = allUniquePartners;
                }

                traceScope.Done();
                return retVal;
            }
        }

        private void RefreshBusinessPartnerType()
        {
            using (var traceScope =
                    new RealTimeTracing.TraceScope(
                        Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule.CreateNewIndexData,
                        "RefreshBusinessPartnerType"))
            {
                // The type follows the selected partner. If the partner is not found, or its entry
                // is not an IBusinessPartner, the type stays as it is; no partner means no type.
                if (this.SelectedBusinessPartner != null)
                {
                    var businessPartner = this.BusinessPartners.FirstOrDefault(c => c.ID == this.SelectedBusinessPartner) as IBusinessPartner;
                    if (businessPartner != null)
                    {
                        this.SelectedBusinessPartnerType = businessPartner.Satzart;
                    }
                }
                else
                {
                    this.SelectedBusinessPartnerType = null;
                }
                traceScope.Done();
            }
        }

        /// <summary>
        /// Snapshot of the defaults that a new document starts with, taken after any restore; the
        /// base class adds its e-invoice items to it.
        /// </summary>
        private SerializedIndexData GetBaselineIndexData()
        {
            SerializedIndexData retVal = new SerializedIndexData();

            retVal.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentInboundDate", this.DocumentInboundDate.ToDeString()));
            // ToString on an empty nullable short gives an empty string, so an unset month or year
            // is stored as "".
            retVal.IndexDataItems.Add(new IndexDataItem("IndexMask.MonthOfAssessment", this.SelectedMonthOfAssessment.ToString()));
            retVal.IndexDataItems.Add(new IndexDataItem("IndexMask.YearOfAssessment", this.SelectedYearOfAssessment.ToString()));
            retVal.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentState", this.SelectedDocumentStatus));

            this.AddBaseLineZUGFeRDInfos(retVal);

            return retVal;
        }

        /// <summary>
        /// Area, folder and register IDs are mapped to their descriptions; unknown or unset IDs
        /// pass null, and the configuration manager maps the three descriptions to a filing
        /// configuration.
        /// </summary>
        private void UpdateFilingPlan()
        {
            string belegplanArea = null;
            if (this.SelectedBereich != null)
            {
                var theArea = this.Bereich.FirstOrDefault(a => a.ID == this.SelectedBereich);
                if (theArea != null)
                {
                    belegplanArea = theArea.Description;
                }
            }

            string belegplanFolder = null;
            if (this.SelectedOrdner != null)
            {
                var theFolder = this.Ordner.FirstOrDefault(a => a.ID == this.SelectedOrdner);
                if (theFolder != null)
                {
                    belegplanFolder = theFolder.Description;
                }
            }

            string belegplanRegister = null;
            if (this.SelectedRegister != null)
            {
                var theRegister = this.Register.FirstOrDefault(a => a.ID == this.SelectedRegister);
                if (theRegister != null)
                {
                    belegplanRegister = theRegister.Description;
                }
            }

            this.SelectedFilingConfiguration =
                this.CompanyConfigurationManager.GetFilingPlanMapping(belegplanArea, belegplanFolder, belegplanRegister);
        }

        public string SelectedFilingConfiguration
        {
            get
            {
                return this._selectedFilingConfiguration;
            }
            set
            {
                // Raises the event only on a real change, so recomputing the same mapping causes
                // no refresh.
                if (this._selectedFilingConfiguration != value)
                {
                    this._selectedFilingConfiguration = value;
                    this.FirePropertyChanged("SelectedFilingConfiguration");
                }
            }
        }

        public Dictionary<string, string> BuildCompanyArchiveData(Guid? documentGuid)
        {
            using (var trace = Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
            {
                try
                {
                    var attributes = new Dictionary<string, string>();

                    // All values are read first, then written. A company or partner that cannot be
                    // found simply leaves out its attributes; when the partner panel is hidden,
                    // the partner list is empty and no partner attributes appear.
                    var mandant = this.Companies.FirstOrDefault(c => c.Number == this.SelectedCompany);
                    var businessPartner = this.BusinessPartners.FirstOrDefault(c => c.ID == this.SelectedBusinessPartner) as IBusinessPartner;
                    var yearOfAssessment = this.SelectedYearOfAssessment;
                    var monthOfAssessment = this.SelectedMonthOfAssessment;
                    var documentInboundDate = this.DocumentInboundDate;
                    var documentOutboundDate = this.DocumentOutboundDate;
                    var area = this.Bereich.FirstOrDefault(b => b.ID == this.SelectedBereich);
                    var folder = this.Ordner.FirstOrDefault(o => o.ID == this.SelectedOrdner);
                    var register = this.Register.FirstOrDefault(r => r.ID == this.SelectedRegister);
                    var topic = this.Topic;
                    var selectedNoticeNames = this.SelectedNoticeUsersAsString;
                    var documentStatus = this.DocumentStatus.FirstOrDefault(ds => ds.ID == this.SelectedDocumentStatus);
                    var dmsUser = this.DmsUsers.FirstOrDefault(e => e.ID == this.SelectedDmsUser);

                    // Dictionary.Add throws on a duplicate key, so the keys added here, the fixed
                    // keys below and all extender keys must not collide.
                    ProviderBase.AddGuid(documentGuid, attributes);

                    if (mandant != null)
                    {
                        attributes.Add("MANDANT_ID", mandant.ID);
                        attributes.Add("MANDANT_NR", mandant.Number);
                        attributes.Add("MANDANT_BEZ", mandant.Description);
                    }

                    if (businessPartner != null)
                    {
                        attributes.Add("DEBKRED_NR", businessPartner.Number);
                        attributes.Add("DEBKRED_BEZ", businessPartner.Description);
                        attributes.Add("DEBKRED_CHECK", businessPartner.Satzart);
                    }

                    if (yearOfAssessment.HasValue)
                    {
                        attributes.Add("VJ", Convert.ToString(yearOfAssessment));
                    }

                    if (monthOfAssessment.HasValue)
                    {
                        attributes.Add("VM", Convert.ToString(monthOfAssessment));
                    }

                    // The check flag is written as "1", and the date uses ToShortDateString, which
                    // follows the current culture.
                    if (documentInboundDate.HasValue)
                    {
                        attributes.Add("PE_CHECK", Convert.ToString(1));
                        attributes.Add("PE_DATUM", Convert.ToDateTime(this.DocumentInboundDate).ToShortDateString());
                    }

                    if (documentOutboundDate.HasValue)
                    {
                        attributes.Add("PA_CHECK", Convert.ToString(1));
                        attributes.Add("PA_DATUM", Convert.ToDateTime(this.DocumentOutboundDate).ToShortDateString());
                    }

                    // Area keys are always written, empty when the area is unknown. Folder and
                    // register keys are written only when a matching entry with a non-empty
                    // description exists.
                    attributes.Add("ARP_BEREICH_ID", area != null ? area.ID : string.Empty);
                    attributes.Add("ARP_BEREICH_BEZ", area != null ? area.Description_Dms : string.Empty);

                    if (folder != null && !string.IsNullOrEmpty(folder.Description))
                    {
                        attributes.Add("ARP_ORDNER_ID", folder != null ? folder.ID : string.Empty);
                        attributes.Add("ARP_ORDNER_BEZ", folder != null ? folder.Description : string.Empty);
                    }

                    if (register != null && !string.IsNullOrEmpty(register.Description))
                    {
                        attributes.Add("ARP_REGISTER_ID", register.ID);
                        attributes.Add("ARP_REGISTER_BEZ", register.Description);
                    }

                    // The status description, subject, responsible user and informed users are
                    // always written, as empty strings or as null when nothing is set.
                    attributes.Add("DOKU_STATUS", documentStatus != null ? documentStatus.Description : string.Empty);
                    if (ReminderDate.HasValue)
                    {
                        attributes.Add("WV_DATUM", Convert.ToDateTime(this.ReminderDate).ToShortDateString());
                        attributes.Add("WV_CHECK", "1");
                    }
                    attributes.Add("BETREFF", topic);
                    attributes.Add("ERLEDIGUNG_PNR", dmsUser != null ? Convert.ToString(dmsUser.Number) : string.Empty);
                    attributes.Add("ERLEDIGUNG_BEZ", dmsUser != null ? dmsUser.Longname : string.Empty);
                    attributes.Add("KENNTNIS_BEZ", selectedNoticeNames);

                    ProviderBase.AddAttributesCreationDateTime(attributes);

                    // Extender attributes are added last, in the priority order of the extender
                    // list. A key that is already present throws, is traced in the catch block and
                    // is rethrown.
                    foreach (var extenderPropertyList in this.GetActiveExtenders<IIndexMaskPresentationExtender>().Select(presentationExtender => presentationExtender.GetArchiveData()))
                    {
                        foreach (var extenderProperty in extenderPropertyList)
                        {
                            attributes.Add(extenderProperty.Key, extenderProperty.Value);
                        }
                    }

                    Tracer.SetMethodReturnValue(trace, attributes);
                    return attributes;
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    throw;
                }
            }
        }

        #region private

        /// <summary>
        /// GetInterfaces also returns inherited interfaces, so a type matches when it implements T
        /// anywhere in its hierarchy.
        /// </summary>
        private static IList<Type> GetRegisteredTypes<T>(ITypeCatalog typeCatalog)
        {
            return typeCatalog.GetRegisteredTypes().Where(t => t.GetInterfaces().Contains(typeof(T))).ToList();
        }

        private void AddExtenders(WorkItem workItem, IList<Type> extenders)
        {
            // AddNew runs for every type, but only objects that implement IExtender are registered
            // as extenders; the others stay in the work item's items.
            foreach (var extender in extenders.Select(ext => workItem.Items.AddNew(ext)).OfType<IExtender>())
            {
                this.AddExtender(extender);
            }
        }

        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // An area or register change only recomputes the filing plan; only a folder change
                // can start automation.
                case "SelectedBereich":
                case "SelectedRegister":
                    this.UpdateFilingPlan();
                    break;
                case "SelectedOrdner":
                    this.UpdateFilingPlan();

                    // Automation with a forced restore runs once area and folder both match the
                    // invoice location, except while index data is being copied.
                    if ((this.SelectedBereich == this.InvoiceArea) && (this.SelectedOrdner == this.InvoiceFolder) && !this.SuspendWhileCopyingIndexData)
                    {
                        this.DoAutomation(true);
                    }
                    break;
            }
        }

        protected override void ExtenderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
            {
                var extender = sender as IIndexMaskPresentationExtender;
                // An extender that becomes visible resets its own index data and its key is
                // recorded; one that becomes hidden has its key removed if present.
                if (extender != null && extender.Visible)
                {
                    extender.CreateNewIndexData();
                    this.VisibleExtenders.Add(extender.Key);
                }
                else
                {
                    if (extender != null && (!extender.Visible && this.VisibleExtenders.Contains(extender.Key)))
                    {
                        this.VisibleExtenders.Remove(extender.Key);
                    }
                }
                this.FirePropertyChanged("VisibleExtenders");
            }

            // The base handler also runs for every property, including Visible.
            base.ExtenderPropertyChanged(sender, e);
        }

        [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
        public void CompanyMaskPresentation_BeforeCopyIndexData(object sender, DataEventArgs<IDictionary<string, string>> e)
        {
            // Collects the fields that are not sticky in the eight company program parts and
            // removes them from the data about to be copied, so only sticky fields carry over to
            // the next document.
            var doNotCopyFields = new List<string>();

            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyArchive", "26AA060A-5AAD-4FEE-B164-00D5A198FCFB", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyAccounting", "445F473F-26E8-4BAA-8BE4-77D72B67C7B0", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyHumanResources", "607044F6-C03D-40AA-B31D-A008BB1CFFB7", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyContracts", "72D22FEA-B169-464B-ACC3-7FC3CFA04D8F", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyProducts", "3FB12EB6-A82D-4F05-A7BE-4AEC9E43AE40", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyOrderRecords", "2B0C1659-0547-4CF1-9F09-13E0484FEC53", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyOrderManagement", "6B8AFEDF-E3AF-4E85-B4B5-ABBB63907843", ref doNotCopyFields);
            this.AddNotStickiesOfProgramPart("ProgramPart.CompanyOrderProcessing", "0A95A4A2-836C-4137-9982-43B6CFF40337", ref doNotCopyFields);

            // The loop runs over doNotCopyFields, not e.Data, so removing entries from e.Data does
            // not disturb its enumeration.
            foreach (var field in doNotCopyFields.Where(field => e.Data.ContainsKey(field)))
            {
                e.Data.Remove(field);
            }
        }

        private void AddNotStickiesOfProgramPart(string programPart, string key, ref List<string> doNotCopyFields)
        {
            var maskConfiguration =
                this.MaskConfigurationManager.GetConfiguration(programPart, key);

            // Program parts without a stored configuration contribute no fields.
            if (maskConfiguration != null && maskConfiguration.ControlConfiguration != null)
            {
                // Each non-sticky control adds the index data keys that PanelToIndexDataMapper
                // associates with it.
                foreach (var maskControlConfiguration in maskConfiguration.ControlConfiguration.Values.Where(control => !control.Sticky))
                {
                    doNotCopyFields.AddRange(PanelToIndexDataMapper.GetIndexDataItems(maskControlConfiguration.AssociatedControl));
                }
            }
        }

        [EventPublication("PeldeRel.Dokumentekorb.EventKey.AutomationHighlightingRequested", PublicationScope.Global)]
        public event EventHandler<EventArgs> AutomationHighlightingRequested;

        private void FireAutomationHighlightingRequested()
        {
            using (Tracer.TraceMethod(Level.Information, Namespace.TraceCategory, this))
            {
                EventHandler<EventArgs> retVal;

                // The delegate is copied to a local before the null check, so a subscriber removed
                // in between cannot cause a null call.
                if ((retVal = this.AutomationHighlightingRequested) != null)
                {
                    retVal(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// New full text for the active document runs automation with a forced restore;
        /// DoAutomation's early returns still apply, but the copy flag is not checked here.
        /// </summary>
        [EventSubscription("PeldeRel.Fred.ClientBase.FredEventKeys.NewFulltextForActiveDocument",
            ThreadOption.UserInterface)]
        public void NewFulltextForActiveDocument(object sender, EventArgs e)
        {
            this.DoAutomation(true);
        }

        #endregion
    }
}
