/*
 * Presentation object behind the association index mask: the form binds to its properties, and it
 * turns the filing fields of a tray document or container into a serialized list of key/value
 * index data items and back again. Lookup lists are read once from DmsDataAccess and cached. The
 * area-dependent user and topic-rule lists live in two provider objects that are refreshed
 * whenever area, folder or register changes. Most field setters fire a property change and then
 * call UpdateTopic, which hands the whole presentation to BetreffKniggeManager. CreateNewIndexData
 * resets and optionally restores every field; the constructor runs it first.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association
{
    using global::PeldeRel.Dokumentekorb.Data;
    using global::PeldeRel.Dokumentekorb.Public;
    using Torderel.PeldeRel.DocTrayPlugIn.Business;
    using Torderel.PeldeRel.DocTrayPlugIn.Common;
    using Torderel.PeldeRel.DocTrayPlugIn.Data;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
    using Torderel.PeldeRel.DocTrayPlugIn.Resources;
    using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData;
    using AssociationComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.AssociationComponent;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.Framework.Collections;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.Diagnostics.RealTimeTracing;
    using Torderel.Framework.EventModel;
    using Torderel.Framework.Extenders;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Presentation logic for index mask
    /// </summary>
    public sealed class AssociationMaskPresentation : PresentationBase, IAssociationMaskPresentation, IBetreffKniggeInformation, Business.IRuleAreaFolderRegisterDataProvider, Business.IRuleDataProvider
    {
        /// <summary>
        /// Service references are resolved on first use by the private properties below, not in the
        /// constructor, so a presentation can be built before these services are needed. After the
        /// first read, the cached instance is reused for the life of this object.
        /// </summary>
        private IWorkItemManager _workItemManager;
        private IBetreffKniggeManager _betreffKniggeManager;

        #region Members

        /// <summary>
        /// Helper objects are created lazily. DmsUsersDataProvider holds the responsible user, the
        /// notice users and the area-filtered user list. ExtendedTopicDataProvider holds the
        /// selected topic rule and the topic rules filtered by area, folder and register. Several
        /// properties of this class only forward to them.
        /// </summary>
        private InitialIndexDataProvider _initialIndexDataProvider;
        private ExtendedTopicDataProvider _extendedTopicDataProvider;
        private DmsUsersDataProvider _dmsUsersDataProvider;

        #region Item list properties

        /// <summary>
        /// Each lookup list (_documentStatus, _clients, _dmsAuthors, _occasionList,
        /// _coursesOfLectureList, _personList, _priorityList, _placesOfFindingList) stays null
        /// until its property is first read, and then holds that result. Nothing in this class sets
        /// them back to null, so later documents shown in the same mask reuse the lists read the
        /// first time.
        /// </summary>
        private IList<IDocumentStatus> _documentStatus;
        /// <summary>
        /// The selections below hold identifiers as strings, not the looked-up objects. They are
        /// compared with the C# string operator, so "a" and "A" count as different values and both
        /// trigger a change.
        /// </summary>
        private String _selectedDocumentStatus;
        private IList<IMandant> _clients;
        private string _selectedClient;
        private string _selectedClientId;
        private string _selectedClientName;
        private DateTime? _documentDate;
        private string _selectedDmsAuthor;
        private IList<IBenutzer> _dmsAuthors;
        private string _selectedReferenceNumber;
        private bool _hasSelectedReferenceNumbers;
        /// <summary>
        /// The record read for the current reference number. Assigning it through its property
        /// rebuilds SelectedReferenceNumberToolTip, and UpdateReferenceNumber uses its defaults to
        /// pre-fill area, folder, register, person and responsible user.
        /// </summary>
        private IAktenzeichen _selectedReferenceNumberObject;
        private string _selectedReferenceNumberToolTip;
        private string _selectedOccasion;
        private IList<IEreignis> _occasionList;
        private IList<ILehrgang> _coursesOfLectureList;
        private string _selectedCourseOfLecture;
        private IList<IPerson> _personList;
        private string _selectedPerson;
        private IList<IPrioritaet> _priorityList;
        private string _selectedPriority;
        private IList<IFundstelle> _placesOfFindingList;
        private string _selectedPlaceOfFinding;
        private string _topicExtension;
        private DateTime? _dateOfInboundCommunication;
        private DateTime? _dateOfOutboundCommunication;
        private DateTime? _documentDeleteDate;
        /// <summary>
        /// StoreIndexData writes this flag with the invariant culture as "True" or "False", and
        /// RestoreIndexData reads it back with bool.TryParse.
        /// </summary>
        private bool _templateCheck;

        #endregion

        /// <summary>
        /// The rules engine is created and prepared only through the RulesEngine property, so code
        /// must read the property, never this field, to be sure InitRuleSetAssosication has been
        /// called.
        /// </summary>
        private IRulesEngine _rulesEngine;

        #endregion

        #region Properties

        /// <summary>
        /// Used only by the three Dfl browse methods, which ask it for a browsing work item.
        /// </summary>
        private IWorkItemManager WorkItemManager
        {
            get { return _workItemManager ?? (_workItemManager = WorkItem.Services.Get<IWorkItemManager>(true)); }
        }

        private IBetreffKniggeManager BetreffKniggeManager
        {
            get { return _betreffKniggeManager ?? (_betreffKniggeManager = WorkItem.Services.Get<IBetreffKniggeManager>(true)); }
        }

        /// <summary>
        /// InitRuleSetAssosication runs exactly once, right after the engine is first fetched. The
        /// null check in CreateNewIndexData reads this property, so that first check is what
        /// creates and prepares the engine.
        /// </summary>
        private IRulesEngine RulesEngine
        {
            get
            {
                if (_rulesEngine == null)
                {
                    _rulesEngine = WorkItem.Services.Get<IRulesEngine>(true);
                    this._rulesEngine.InitRuleSetAssosication();
                }

                return _rulesEngine;
            }
        }

        /// <summary>
        /// The initial-value provider takes the whole WorkItem, while the two providers below take
        /// DmsDataAccess. DmsDataAccess must therefore be usable by the time users or topic rules
        /// are first touched.
        /// </summary>
        private InitialIndexDataProvider InitialIndexDataProvider
        {
            get
            {
                if (_initialIndexDataProvider == null)
                {
                    _initialIndexDataProvider = new InitialIndexDataProvider(this.WorkItem);
                }

                return _initialIndexDataProvider;
            }
        }

        private ExtendedTopicDataProvider ExtendedTopicDataProvider
        {
            get
            {
                if (_extendedTopicDataProvider == null)
                {
                    _extendedTopicDataProvider = new ExtendedTopicDataProvider(this.DmsDataAccess);
                }

                return _extendedTopicDataProvider;
            }
        }

        private DmsUsersDataProvider DmsUsersDataProvider
        {
            get
            {
                if (_dmsUsersDataProvider == null)
                {
                    _dmsUsersDataProvider = new DmsUsersDataProvider(this.DmsDataAccess);
                }

                return _dmsUsersDataProvider;
            }
        }

        /// <summary>
        /// Gets a list of allowed values for the area identifier
        /// </summary>
        public override IList<IBereich> Bereich
        {
            // The list returned is the same instance handed to FilterAreaForCurrentUser together
            // with all DMS users. Any filtering therefore reaches callers only through changes
            // made to that list. The getter runs the filter on every read.
            get
            {
                var bereich = base.Bereich;
                this.InitialIndexDataProvider.FilterAreaForCurrentUser(bereich, this.DmsUsers);
                return bereich;
            }
        }

        /// <summary>
        /// Gets or sets the AreaIdentifier
        /// </summary>
        /// <value>FEF13D32-DB08-429E-AFFC-234E6F0CBA75</value>
        public override string SelectedBereich
        {
            get
            {
                return base.SelectedBereich;
            }

            set
            {
                // Compared against the base value, so assigning the current area again triggers no
                // refresh. On a change, the responsible-user list is filtered for the new area and
                // the topic rules are filtered by area alone, with empty folder and register.
                // Example: switching from area A1 to A2 refreshes topic rules with (A2, "", "").
                if (base.SelectedBereich != value)
                {
                    base.SelectedBereich = value;
                    this.DmsUsersDataProvider.RefreshDmsUsersFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich);

                    this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, string.Empty, string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FolderIdentifier
        /// </summary>
        public override string SelectedOrdner
        {
            get
            {
                return base.SelectedOrdner;
            }

            set
            {
                // A new folder refreshes topic rules with the current area and the new folder,
                // with register still passed as empty. The user list is not refreshed here,
                // because it depends only on the area.
                if (this.SelectedOrdner != value)
                {
                    base.SelectedOrdner = value;
                    this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, this.SelectedOrdner, string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RegisterIdentifier
        /// </summary>
        /// <value>F86A9B5F-F090-4432-9F12-94A2286E0422</value>
        public override string SelectedRegister
        {
            get
            {
                return base.SelectedRegister;
            }
            set
            {
                // Only a register change refreshes topic rules with all three levels, so the
                // filter narrows step by step from area to folder to register.
                if (base.SelectedRegister != value)
                {
                    base.SelectedRegister = value;
                    this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, this.SelectedOrdner, this.SelectedRegister);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="IList{IMandant}"/> associated with this index mask.<br/>
        /// </summary>
        public IList<IMandant> Clients
        {
            get
            {
                // Read once from DmsDataAccess. CreateNewIndexData passes it to GetInitialClientId
                // to choose the default client.
                return _clients ?? (_clients = this.DmsDataAccess.ReadAlleMandanten());
            }
        }

        #region 9E0EDD49-C174-40DE-BBF8-28ACC0767A1D

        /// <summary>
        /// Gets the <see cref="DmsUser"/> associated with this index mask.<br/>
        /// </summary>
        public IList<IBenutzer> DmsUsers
        {
            // The full, unfiltered user list owned by the provider. UpdateReferenceNumber searches
            // it by Longname and Bereich filters areas against it.
            get
            {
                return this.DmsUsersDataProvider.DmsUsers;
            }
        }

        /// <summary>
        /// Gets the filtered<see cref="IDmsUser"/> entries
        /// </summary>
        /// <value>9E0EDD49-C174-40DE-BBF8-28ACC0767A1D</value>
        public BindingList<IBenutzer> DmsUsersFiltered
        {
            get
            {
                // Built on demand. If no filtered list exists yet, it is created for the current
                // area before it is returned, so the first binding never gets null from this
                // property.
                if (this.DmsUsersDataProvider.DmsUsersFiltered == null)
                {
                    this.DmsUsersDataProvider.RefreshDmsUsersFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich);
                }

                return this.DmsUsersDataProvider.DmsUsersFiltered;
            }
        }

        /// <summary>
        /// Gets or sets the selected <see cref="IDmsUser"/> id.<br/>
        /// </summary>
        public string SelectedDmsUser
        {
            get
            {
                return this.DmsUsersDataProvider.SelectedDmsUser;
            }

            set
            {
                // The selection is stored in the provider, not in this class, so the value
                // restored, stored and used by UpdateReferenceNumber is always the provider's. A
                // change rebuilds the topic.
                if (this.DmsUsersDataProvider.SelectedDmsUser != value)
                {
                    this.DmsUsersDataProvider.SelectedDmsUser = value;
                    this.FirePropertyChanged("SelectedDmsUser");

                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected dmsUser.
        /// </summary>
        public IList<IBenutzer> DmsAuthors
        {
            get
            {
                // Read through ReadBoBenutzer, which is separate from the DmsUsers list the
                // provider supplies. Authors and responsible users can therefore come from
                // different lists.
                return _dmsAuthors ?? (_dmsAuthors = this.DmsDataAccess.ReadBoBenutzer());
            }
        }

        /// <summary>
        /// Gets or sets the selected dmsUser.
        /// </summary>
        public string SelectedDmsAuthor
        {
            get
            {
                return _selectedDmsAuthor;
            }
            set
            {
                // Unlike most selection setters, a new author only raises its own change event and
                // does not call UpdateTopic.
                if (_selectedDmsAuthor != value)
                {
                    _selectedDmsAuthor = value;
                    this.FirePropertyChanged("SelectedDmsAuthor");
                }
            }
        }
#endregion

        #region 279433A6-7C82-4B92-9474-23F810F449CC

        /// <summary>
        /// Joins the Longname of every selected notice user, each followed by ";". Users with an
        /// empty ID or an empty Longname are skipped. Example: users (1, "Alpha") and (2, "Beta")
        /// give "Alpha;Beta;". No selection gives an empty string.
        /// </summary>
        private IndexDataItem StoreIndexDataNoticeUsers()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var retVal = new StringBuilder();
                foreach (var notifyMe in this.DmsUsersDataProvider.GetSelectedNoticeUsersAsList())
                {
                    if (!String.IsNullOrEmpty(notifyMe.ID) && !String.IsNullOrEmpty(notifyMe.Longname))
                    {
                        retVal.Append(notifyMe.Longname).Append(";");
                    }
                }

                return new IndexDataItem("IndexMask.NoticeUsers", retVal.ToString());
            }
        }

        /// <summary>
        /// The provider parses the string and reports through the out flag whether the selection
        /// really changed. Only then is SelectedNoticeUsersAsString announced, so restoring an
        /// equal value raises no event.
        /// </summary>
        private void RestoreIndexDataNoticeUsers(string selectedNoticeUsers)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, selectedNoticeUsers))
            {
                bool firePropertyChanged;
                this.DmsUsersDataProvider.SetSelectedNoticeUsersFromString(selectedNoticeUsers, out firePropertyChanged);

                if (firePropertyChanged)
                {
                    this.FirePropertyChanged("SelectedNoticeUsersAsString");
                }
            }
        }

        /// <summary>
        /// Sets the selected notice users.
        /// </summary>
        /// <param name="noticeUsers">The notice users.</param>
        public void SetSelectedNoticeUsers(IList<IIdentifier> noticeUsers)
        {
            // CreateNewIndexData calls this with null to clear the selection. Like the string
            // form, it fires the change only when the provider reports a real change.
            bool selectedNoticeUsersChanged;
            this.DmsUsersDataProvider.SetSelectedNoticeUsers(noticeUsers, out selectedNoticeUsersChanged);

            if (selectedNoticeUsersChanged)
            {
                this.FirePropertyChanged("SelectedNoticeUsersAsString");
            }
        }

        /// <summary>
        /// Gets or sets the selected notice users as string with ";" as separator.
        /// </summary>
        public string SelectedNoticeUsersAsString
        {
            get
            {
                return this.DmsUsersDataProvider.SelectedNoticeUsersAsString;
            }

            set
            {
                // Compared without regard to case, so assigning "alpha;" while "Alpha;" is held
                // does nothing. Any other difference is handed to RestoreIndexDataNoticeUsers for
                // parsing.
                if (String.Compare(this.DmsUsersDataProvider.SelectedNoticeUsersAsString, value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    this.RestoreIndexDataNoticeUsers(value);
                }
            }
        }
        #endregion

        /// <summary>
        /// A30029A0-07F8-454D-AEBB-81A5ADD536B0
        /// </summary>
        public override string IndexDataFormConfigurationKey
        {
            // The getter always returns this constant. StoreIndexData and GetBaselineIndexData
            // write it as IndexMask.FormConfiguration, and the same string is the key used for
            // ProgramPart.AssociationArchive when non-sticky fields are collected, so those places
            // must change together.
            get { return "2253C8D1-5D34-4D60-8B7D-E2E1FEB7F358"; } //HardCoded-Wert, um Eingabemaske für Register/Association zu finden
        }

        /// <summary>
        /// if this is set to true the caption and the index data form will be visible
        /// </summary>
        public bool IndexDataVisible
        {
            // Always true in this mask, so the caption and the index data form are always shown.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the selected client package.
        /// </summary>
        public string SelectedClient
        {
            get
            {
                return _selectedClient;
            }
            set
            {
                // Unlike SelectedClientId, this value is neither stored nor restored by this
                // class. A change still rebuilds the topic.
                if (_selectedClient != value)
                {
                    _selectedClient = value;
                    FirePropertyChanged("SelectedClient");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets the id of the selected client.
        /// <para>379C19FF-9B4F-4079-80FF-50FA33937932</para>
        /// </summary>
        public string SelectedClientId
        {
            get
            {
                return _selectedClientId;
            }
            set
            {
                // This is the client value that StoreIndexData writes and RestoreIndexData reads
                // back, either from saved data or from the first analyzer alternative. Any real
                // change rebuilds the topic.
                if (_selectedClientId != value)
                {
                    _selectedClientId = value;
                    this.FirePropertyChanged("SelectedClientId");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets the reference number tooltip.
        /// </summary>
        public string SelectedReferenceNumberToolTip
        {
            get
            {
                return _selectedReferenceNumberToolTip;
            }
            set
            {
                // Set only from the SelectedReferenceNumberObject setter in this class. It raises
                // its own change so the bound control updates its tooltip.
                if (_selectedReferenceNumberToolTip != value)
                {
                    _selectedReferenceNumberToolTip = value;
                    this.FirePropertyChanged("SelectedReferenceNumberToolTip");
                }
            }
        }

        /// <summary>
        /// Gets the result of the reasd reference number
        /// </summary>
        public IAktenzeichen SelectedReferenceNumberObject
        {
            get
            {
                return _selectedReferenceNumberObject;
            }

            private set
            {
                // Reference comparison: assigning a newly read record with equal content still
                // counts as a change and rebuilds the tooltip. Assigning null yields an empty
                // tooltip.
                if (_selectedReferenceNumberObject != value)
                {
                    this._selectedReferenceNumberObject = value;
                    var tooltip = this.CreateTooltippForReferenceNumber(_selectedReferenceNumberObject);
                    this.SelectedReferenceNumberToolTip = tooltip;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected reference number.
        /// <para>FAD61AFD-4830-40D6-9FDF-02006D48566C</para>
        /// </summary>
        public string SelectedReferenceNumber
        {
            get
            {
                return _selectedReferenceNumber;
            }
            set
            {
                // Order matters. Store the value, update the flag, read the matching record,
                // announce the change, then apply that record's defaults.
                // ReadSelectedReferenceNumber assigns the record's own ReferenceNumber back to
                // this property. If that differs from the value just set, this setter runs again
                // inside the first call. Example: setting an ID with no record re-enters with
                // null, which clears the flag and the record before the outer call finishes.
                if (_selectedReferenceNumber != value)
                {
                    _selectedReferenceNumber = value;
                    // Only null counts as no selection here. An empty string sets the flag to
                    // true, while ReadSelectedReferenceNumber treats that same empty string as
                    // nothing to read.
                    this.HasSelectedReferenceNumber = _selectedReferenceNumber != null;

                    this.ReadSelectedReferenceNumber();
                    this.FirePropertyChanged("SelectedReferenceNumber");
                    this.UpdateReferenceNumber();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has selected reference number.
        /// </summary>
        public bool HasSelectedReferenceNumber
        {
            get
            {
                return _hasSelectedReferenceNumbers;
            }
            private set
            {
                // The private setter fires only on a real change. It is updated solely by
                // SelectedReferenceNumber.
                if (_hasSelectedReferenceNumbers != value)
                {
                    _hasSelectedReferenceNumbers = value;
                    this.FirePropertyChanged("HasSelectedReferenceNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected occasion lis.
        /// <para>Id: CC4D2FBA-4005-43D3-9D70-C94FF9DC1FE2-</para>
        /// </summary>
        public string SelectedOccasion
        {
            get
            {
                return _selectedOccasion;
            }
            set
            {
                // A new occasion rebuilds the topic. The same setter is used by restore, by the
                // single-choice dialog and by the Dfl dialog.
                if (_selectedOccasion != value)
                {
                    _selectedOccasion = value;
                    this.FirePropertyChanged("SelectedOccasion");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected course of lecture list.
        /// <para>Id: 4B8AD956-F11B-432D-A89E-AF47EB854F0B</para>
        /// </summary>
        public string SelectedCourseOfLecture
        {
            get
            {
                return _selectedCourseOfLecture;
            }
            set
            {
                // Holds one course-of-lecture ID. BrowseCourseOfLectureMulti returns a string of
                // IDs but never assigns it here.
                if (_selectedCourseOfLecture != value)
                {
                    _selectedCourseOfLecture = value;
                    this.FirePropertyChanged("SelectedCourseOfLecture");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [suspend update topic].
        /// </summary>
        public bool SuspendUpdateTopic { get; private set; }

        /// <summary>
        /// Gets or sets the selected topic rule.
        /// <para>Id: 423DFC43-4691-4E22-87F7-4717A5486D2A</para>
        /// </summary>
        public string SelectedTopicRule
        {
            get
            {
                return this.ExtendedTopicDataProvider.SelectedTopicRule;
            }
            set
            {
                // Passes refreshTopic as false, so assigning the current rule skips all change
                // work. SetSelectedTopicRule still calls RemoveDocumentTypeHints on every
                // assignment.
                this.SetSelectedTopicRule(value, false);
            }
        }

        /// <summary>
        /// Gets a list of allowed document status values
        /// </summary>
        public override IList<IDocumentStatus> DocumentStatus
        {
            get
            {
                // Read once through ReadBoDocumentStatus. CreateNewIndexData picks the initial
                // status from this list.
                return _documentStatus ?? (_documentStatus = this.DmsDataAccess.ReadBoDocumentStatus());
            }
        }

        /// <summary>
        /// ID=2B758510-FB39-4F09-BA1F-050244F524DC</para>
        /// </summary>
        public override string SelectedDocumentStatus
        {
            get
            {
                return _selectedDocumentStatus;
            }
            set
            {
                // Overrides the base property but keeps its own field, so the base value is never
                // consulted here. A change rebuilds the topic.
                if (_selectedDocumentStatus != value)
                {
                    _selectedDocumentStatus = value;
                    this.FirePropertyChanged("SelectedDocumentStatus");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// ID=3F04F75E-0600-48D7-A14B-A51F75CDDF20</para>
        /// </summary>
        public string SelectedPerson
        {
            get
            {
                return _selectedPerson;
            }
            set
            {
                if (_selectedPerson != value)
                {
                    // Holds a person ID. UpdateReferenceNumber fills it from a reference number's
                    // DefaultPersonId only while it is empty.
                    _selectedPerson = value;
                    this.FirePropertyChanged("SelectedPerson");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected priority.
        /// <para>Id: 328CE48C-4C84-47A0-A7B8-2AE56C04A26B</para>
        /// </summary>
        public string SelectedPriority
        {
            get
            {
                return _selectedPriority;
            }
            set
            {
                // CreateNewIndexData sets the initial priority from the Priorities list, or null
                // when the provider returns an empty ID.
                if (_selectedPriority != value)
                {
                    _selectedPriority = value;
                    this.FirePropertyChanged("SelectedPriority");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected place of finding.
        /// </summary>
        public string SelectedPlaceOfFinding
        {
            get
            {
                return _selectedPlaceOfFinding;
            }
            set
            {
                // A new place of finding rebuilds the topic like the other selections.
                if (_selectedPlaceOfFinding != value)
                {
                    _selectedPlaceOfFinding = value;
                    this.FirePropertyChanged("SelectedPlaceOfFinding");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected client package.
        /// </summary>
        public string SelectedClientName
        {
            get
            {
                return _selectedClientName;
            }
            set
            {
                // Not written by StoreIndexData. A change still rebuilds the topic.
                if (_selectedClientName != value)
                {
                    _selectedClientName = value;
                    this.FirePropertyChanged("SelectedClientName");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets a list of occasions.
        /// </summary>
        public IList<IEreignis> Occasions
        {
            get
            {
                // All occasions, used as the full list for the occasion Dfl dialog.
                return _occasionList ?? (_occasionList = this.DmsDataAccess.ReadAllOccasions());
            }
        }

        /// <summary>
        /// Gets a list of active persons.
        /// </summary>
        public IList<ILehrgang> CoursesOfLectures
        {
            get
            {
                // Only active courses are read, so a saved course that is no longer active will
                // not be found by GetSelectedCourseOfLecture and the Dfl dialog opens with nothing
                // preselected.
                return _coursesOfLectureList ?? (_coursesOfLectureList = this.DmsDataAccess.ReadAllActiveCoursesOfLecture());
            }
        }

        /// <summary>
        /// Gets a list of active persons.
        /// </summary>
        public IList<IPerson> Persons
        {
            get
            {
                // Only active persons are read. UpdateReferenceNumber looks up a reference
                // number's default person in this list, so an inactive default person is reported
                // as not found.
                return _personList ?? (_personList = this.DmsDataAccess.ReadAllActivePersons());
            }
        }

        /// <summary>
        /// Gets the priority list
        /// </summary>
        public IList<IPrioritaet> Priorities
        {
            get
            {
                // Cached priority list, used for the initial priority.
                return _priorityList ?? (_priorityList = this.DmsDataAccess.ReadAllPriorities());
            }
        }

        /// <summary>
        /// Gets the priority list
        /// </summary>
        public IList<IFundstelle> PlacesOfFindings
        {
            get
            {
                // Cached places-of-finding list. Nothing in this class selects from it; it is
                // exposed for binding.
                return _placesOfFindingList ?? (_placesOfFindingList = this.DmsDataAccess.ReadAllPlacesOfFinding());
            }
        }

        /// <summary>
        /// Gets or sets the date of inbound communication.
        /// </summary>
        public DateTime? DateOfInboundCommunication
        {
            get
            {
                return _dateOfInboundCommunication;
            }
            set
            {
                // The document date is derived before this property's own change fires, so
                // listeners see DocumentDate change first. Under SuspendWhileRefreshingIndexData
                // the derivation is skipped.
                if (_dateOfInboundCommunication != value)
                {
                    this._dateOfInboundCommunication = value;
                    this.CheckDocumentDateBecauseOfInboundOutboundDateChange(true);
                    this.FirePropertyChanged("DateOfInboundCommunication");
                }
            }
        }

        /// <summary>
        /// Gets or sets the date of outbound communication.
        /// </summary>
        public DateTime? DateOfOutboundCommunication
        {
            get
            {
                return _dateOfOutboundCommunication;
            }
            set
            {
                // Passes false so the outbound date takes precedence when both dates are set.
                if (_dateOfOutboundCommunication != value)
                {
                    _dateOfOutboundCommunication = value;
                    this.CheckDocumentDateBecauseOfInboundOutboundDateChange(false);
                    this.FirePropertyChanged("DateOfOutboundCommunication");
                }
            }
        }

        /// <summary>
        /// Gets or sets the document delete date.
        /// </summary>
        public DateTime? DocumentDeleteDate
        {
            get
            {
                return _documentDeleteDate;
            }
            set
            {
                // Only stored and restored; it takes no part in the topic or the document date.
                if (_documentDeleteDate != value)
                {
                    _documentDeleteDate = value;
                    this.FirePropertyChanged("DocumentDeleteDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the template check.
        /// </summary>
        public bool TemplateCheck
        {
            get
            {
                return _templateCheck;
            }
            set
            {
                if (_templateCheck != value)
                {
                    _templateCheck = value;
                    this.FirePropertyChanged("TemplateCheck");
                }
            }
        }

        /// <summary>
        /// Checks if the topic should be enabled or not
        /// </summary>
        /// <returns></returns>
        private bool IsTopicEnabledSetting()
        {
            // Example: with no topic rule the topic is always enabled. With rule "T1" and
            // BetreffKniggeManager reporting disable, it is disabled. SelectedIndexDataType is
            // fixed at "ASSOCIATION", so the "RECORD" exception never applies in this class. The
            // manager is queried on every call, even when its answer is not used.
            bool retVal = true;
            bool disableTopic = BetreffKniggeManager.CheckKzDisableBetreff();

            if (!string.IsNullOrEmpty(this.SelectedTopicRule) && this.SelectedIndexDataType != "RECORD")
                retVal = !disableTopic;

            return retVal;
        }

        /// <summary>
        /// Gets se TopicEnabled
        /// </summary>
        public bool TopicEnabled
        {
            // Computed on each read rather than stored. SetSelectedTopicRule therefore fires
            // TopicEnabled and TopicDisabled itself after a rule change so bound controls re-read
            // them.
            get { return this.IsTopicEnabledSetting(); }
        }

        /// <summary>
        /// Gets se TopicDisabled
        /// </summary>
        public bool TopicDisabled
        {
            get { return !this.TopicEnabled; }
        }

        /// <summary>
        /// Gets a value if the topic extension should be enabled or not
        /// </summary>
        public bool TopicExtensionEnabled
        {
            // The extension can only be edited while a topic rule is selected.
            // SetSelectedTopicRule clears it when the rule becomes empty, which keeps the two
            // consistent.
            get
            {
                return !string.IsNullOrEmpty(this.SelectedTopicRule);
            }
        }

        /// <summary>
        /// Gets or sets the topic extension.
        /// </summary>
        public string TopicExtension
        {
            get
            {
                return _topicExtension;
            }
            set
            {
                // CreateNewIndexData resets this to an empty string, not null. Any change rebuilds
                // the topic.
                if (_topicExtension != value)
                {
                    _topicExtension = value;
                    this.FirePropertyChanged("TopicExtension");
                    this.UpdateTopic();
                }
            }
        }

        /// <summary>
        /// Gets the topic rules filtered
        /// </summary>
        public BindingList<IBetreffKnigge> TopicRulesFiltered
        {
            get
            {
                // Built on demand with the current area, folder and register when the provider has
                // no filtered list yet.
                if (this.ExtendedTopicDataProvider.TopicRulesFiltered == null)
                {
                    this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, this.SelectedOrdner, this.SelectedRegister);
                }

                return this.ExtendedTopicDataProvider.TopicRulesFiltered;
            }
        }

        /// <summary>
        /// Gets the topic rules
        /// </summary>
        public IList<IBetreffKnigge> TopicRules
        {
            get
            {
                // The unfiltered topic rules, taken straight from the provider.
                return this.ExtendedTopicDataProvider.TopicRules;
            }
        }

        /// <summary>
        /// Gets or sets the selected document type.
        /// </summary>
        public string SelectedIndexDataType
        {
            get
            {
                // Always "ASSOCIATION", and the setter discards whatever is assigned.
                // IsTopicEnabledSetting compares against this value.
                return "ASSOCIATION";
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the mail action.
        /// </summary>
        public MailType MailAction
        {
            get
            {
                // Fixed at MailType.Index, and assignments are discarded.
                return MailType.Index;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the document date.
        /// </summary>
        public DateTime? DocumentDate
        {
            get
            {
                return _documentDate;
            }

            set
            {
                // An equal value returns early, so re-deriving the same date from communication
                // dates raises no event and no topic rebuild.
                if (_documentDate == value)
                {
                    return;
                }

                this._documentDate = value;
                this.FirePropertyChanged("DocumentDate");
                this.UpdateTopic();
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Only registered types whose simple Name is exactly in this list are added as mask
        /// extenders. The field initializer runs before the constructor body, so the list is ready
        /// when the constructor filters the type catalog.
        /// </summary>
        private readonly string[] _extenderWhiteList = new[] { "MultiIndexingDataExtender" };
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationMaskPresentation"/> class.
        /// </summary>
        /// <param name="workItem"></param>
        public AssociationMaskPresentation([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            // Object construction also resets the mask, because the constructor performs the first
            // reset itself.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workItem))
            {
                // Runs before any extender is added by this constructor. This first reset reaches
                // only extenders that already exist, and with false nothing is restored from a
                // document.
                this.CreateNewIndexData(false);
                var typeCatalog = workItem.Services.Get<ITypeCatalog>();
                // A type must pass the name whitelist and implement
                // IIndexMaskPresentationExtender. The candidates are then ordered by the Priority
                // of their IndexMaskExtenderAttribute, lowest first. First() throws if a matching
                // type lacks that attribute, so each whitelisted extender must carry it.
                var indexMaskExtenders = typeCatalog.GetRegisteredTypes().Where(
                    t => _extenderWhiteList.Contains(t.Name) && t.GetInterfaces().Contains(typeof(IIndexMaskPresentationExtender)))
                    .OrderBy(t => ((IndexMaskExtenderAttribute)(t.GetCustomAttributes(typeof(IndexMaskExtenderAttribute), false)).Cast<IndexMaskExtenderAttribute>().First()).Priority).ToList();
                // Validator extenders have no whitelist. Every registered type implementing
                // ICustomIndexDataValidatorExtender is taken.
                var listValidatorExtenders = typeCatalog.GetRegisteredTypes().Where(t => t.GetInterfaces().Contains(typeof(ICustomIndexDataValidatorExtender))).ToList();

                // With no mask extender found, the constructor stops here, and the validator
                // extenders are not added either.
                if (indexMaskExtenders.Count <= 0)
                {
                    return;
                }

                // This presentation is registered in WorkItem.Items under a fixed locator name
                // only while the extenders are built. The finally block removes the registration
                // even if building an extender throws.
                DependencyResolutionLocatorKey key = workItem.Items.RegisterDependency(
                    typeof(AssociationMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.AssociatioMaskPresentation", this);
                try
                {
                    this.AddExtenders(indexMaskExtenders);
                    this.AddExtenders(listValidatorExtenders);
                }
                finally
                {
                    workItem.Items.UnregisterDependency(key);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Stores the current index state to the StoredIndexData property.
        /// Uses the serialized indexData to create a <see cref="SerializedIndexData"/>
        /// object and stores it to the <see cref="IndexMaskPresentation.StoredIndexData"/> property.
        /// </summary>
        public override string StoreIndexData()
        {
            // Rebuilds StoredIndexData from the current fields and returns it serialized.
            // CreateNewIndexData and RestoreIndexData both call it, so it also replaces whatever
            // StoredIndexData held before.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // The base call fills StoredIndexData with the shared items, and the items below
                // are appended to it. Its returned string is ignored because serialization is done
                // again at the end. Null dates are written as DateTime.MinValue in the current UI
                // culture, for example 01.01.0001 00:00:00 under de-DE. RestoreIndexData skips
                // such values with its "> DateTime.MinValue" test.
                base.StoreIndexData();

                // Action form configuration
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.FormConfiguration", this.IndexDataFormConfigurationKey));

                // Client
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Client", this.SelectedClientId));

                // Responsible user
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ResponsibleUser", this.SelectedDmsUser));

                // Notice user
                StoredIndexData.IndexDataItems.Add(this.StoreIndexDataNoticeUsers());

                // Reference Number
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.ReferenceNumber", this.SelectedReferenceNumber));

                // Occasion
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Occasion", this.SelectedOccasion));

                // Course of Lecture
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.CourseOfLecture", this.SelectedCourseOfLecture));

                // Person
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Person", this.SelectedPerson));

                // Mail/Association Author
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Author", this.SelectedDmsAuthor));

                // Priority
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.Priority", this.SelectedPriority));

                // Place of Finding
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.PlaceOfFinding", this.SelectedPlaceOfFinding));

                // Date of inbound communication
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DateOfInboundCommunication", this.DateOfInboundCommunication.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)));

                // Date of outbound communication
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DateOfOutboundCommunication", this.DateOfOutboundCommunication.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)));

                // Document delete date
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentDeleteDate", this.DocumentDeleteDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)));

                // Templatecheck
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.CheckTemplate", this.TemplateCheck.ToString(CultureInfo.InvariantCulture)));

                // IndexMaskPresentationExtenders (Handle annotationfields)
                foreach (var keyValuePair in this.GetActiveExtenders<IIndexMaskPresentationExtender>().SelectMany((IIndexMaskPresentationExtender presentationExtender) => presentationExtender.StoreIndexData()))
                {
                    // Extender key/value pairs go between the template check and the topic items.
                    // Because RestoreIndexData applies items in list order, the topic rule is
                    // restored before the topic extension and the document date comes after the
                    // communication dates, so the saved document date wins over any date derived
                    // from them.
                    StoredIndexData.IndexDataItems.Add(new IndexDataItem(keyValuePair.Key, keyValuePair.Value));
                }

                // Topic rule
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.TopicRules", this.SelectedTopicRule));

                // Topic extension
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.TopicExtension", this.TopicExtension));

                // Document date
                StoredIndexData.IndexDataItems.Add(new IndexDataItem("IndexMask.DocumentDate", this.DocumentDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)));

                // The serialized string is both traced as the return value and returned, so
                // CreateNewIndexData can keep it as PreviousIndexData.
                var serializedIndexData = this.SerializeIndexData(this.StoredIndexData);
                Tracer.SetMethodReturnValue(methodTrace, serializedIndexData);

                return serializedIndexData;
            }
        }

        /// <summary>
        /// Creates a new IndexData object. All label and datafields are empty.
        /// </summary>
        /// <param name="withRestore">if set to <c>true</c> [with restore] this meeans that the old values are restored.</param>
        public override void CreateNewIndexData(bool withRestore)
        {
            // Overall order: suspend, reset base and extenders, apply initial values, choose
            // whether the rules engine may run, optionally restore the document's data, run
            // FormLoad rules, then in finally lift the suspension, replay queued changes and take
            // snapshots.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { withRestore }))
            {
                // Set before anything is reset. While it is true, the communication-date setters
                // do not derive a document date, SetSelectedTopicRule does not call SetFields, and
                // the filter refreshes receive true. Property changes gathered in
                // QueuedPropertyChanges are fired in the finally block.
                this.SuspendWhileRefreshingIndexData = true;
                base.CreateNewIndexData(withRestore);
                // The topic is cleared after the base reset so no topic from the previous document
                // survives.
                Topic = null;
                // Each mask extender clears its own fields, including annotation fields that are
                // stored under extender keys.
                foreach (var extender in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
                {
                    ((IIndexMaskPresentationExtender)extender).CreateNewIndexData();
                }

                try
                {
                    // An empty or null initial client ID leaves the client unset, because both
                    // branches normalize to null.
                    string initialValue = this.InitialIndexDataProvider.GetInitialClientId(this.Clients);
                    if (!String.IsNullOrEmpty(initialValue))
                    {
                        this.SelectedClientId = initialValue;
                    }
                    else
                    {
                        this.SelectedClientId = null;
                    }

                    // Responsible and notice users are cleared before the area is chosen, because
                    // the area setter refreshes the user list they come from.
                    this.SelectedDmsUser = null;
                    this.SetSelectedNoticeUsers(null);

                    // The suspension is lifted only around clearing the topic rule. If the rule
                    // really changes, SetSelectedTopicRule then runs
                    // BetreffKniggeManager.SetFields and one filtered refresh, and clears the
                    // topic extension.
                    this.SuspendWhileRefreshingIndexData = false;
                    this.SelectedTopicRule = null;
                    this.SuspendWhileRefreshingIndexData = true;
                    // The topic is cleared a second time because the topic-rule step just above
                    // can hand the presentation to BetreffKniggeManager.
                    Topic = null;
                    this.TopicExtension = String.Empty;
                    this.SelectedCourseOfLecture = null;
                    this.SelectedOccasion = null;
                    this.SelectedPerson = null;
                    this.SelectedPlaceOfFinding = null;
                    // Goes through the reference-number setter. With null, no record is read and
                    // UpdateReferenceNumber only calls UpdateTopic.
                    this.SelectedReferenceNumber = null;
                    // These date setters call the document-date derivation, which returns early
                    // while suspended, so clearing them does not overwrite the document date set
                    // next.
                    this.DateOfInboundCommunication = null;
                    this.DateOfOutboundCommunication = null;
                    this.DocumentDeleteDate = null;
                    this.TemplateCheck = false;

                    // The default document date is applied after the communication dates are
                    // cleared, so it is the value that stays.
                    this.DocumentDate = this.InitialIndexDataProvider.GetInitialDocumentDate();
                    // Status, priority and author all follow the same pattern: an empty initial ID
                    // becomes null.
                    initialValue = this.InitialIndexDataProvider.GetInitialDocumentStatusId(this.DocumentStatus);
                    if (!String.IsNullOrEmpty(initialValue))
                    {
                        this.SelectedDocumentStatus = initialValue;
                    }
                    else
                    {
                        this.SelectedDocumentStatus = null;
                    }

                    initialValue = this.InitialIndexDataProvider.GetInitialPrioritaetId(this.Priorities);
                    if (!String.IsNullOrEmpty(initialValue))
                    {
                        this.SelectedPriority = initialValue;
                    }
                    else
                    {
                        this.SelectedPriority = null;
                    }

                    initialValue = this.InitialIndexDataProvider.GetInitialDmsAuthorId();
                    if (!String.IsNullOrEmpty(initialValue))
                    {
                        this.SelectedDmsAuthor = initialValue;
                    }
                    else
                    {
                        this.SelectedDmsAuthor = null;
                    }

                    // The area is chosen from the filtered area list and the DMS users. It is set
                    // last among the defaults because its setter refreshes both the user list and
                    // the topic rules for that area.
                    string area = this.InitialIndexDataProvider.GetInitialArea(this.Bereich, this.DmsUsers);
                    if (!String.IsNullOrEmpty(area))
                    {
                        this.SelectedBereich = area;
                    }
                    else
                    {
                        this.SelectedBereich = null;
                    }

                    // Reading RulesEngine here creates and initializes the engine on first use.
                    // The IsEnabled value chosen in these three cases (single document without
                    // index data, container without index data, or anything already holding index
                    // data) is the one in force when ExecuteRules(FormLoad) runs below. The
                    // finally block always sets it back to true.
                    if (this.RulesEngine != null && this.Document != null)
                    {
                        // Probleme bei Einzelbelegen
                        // Bei der ersten Prüfung, werden die Indexdaten am Document abgefragt
                        // und der Regelmechanismus nicht mehr ausgeführt.
                        if (Document.Container == null && string.IsNullOrEmpty(Document.IndexData))
                        {
                            // Document einzeln
                            this.RulesEngine.IsEnabled = true;
                        }
                        else if (Document.Container != null && string.IsNullOrEmpty(Document.Container.IndexData))
                        {
                            // Document im Container mit ersten Beleg
                            this.RulesEngine.IsEnabled = true;
                        }
                        else
                        {
                            // Document im Container mit weiterem Beleg
                            this.RulesEngine.IsEnabled = false;
                        }
                    }

                    // Index data comes from the container when there is one, otherwise from the
                    // document. Analyzer data comes only from the container's first document, or
                    // stays empty when the container holds none.
                    if (withRestore && this.Document != null)
                    {
                        string indexData;
                        // Starts empty so that RestoreIndexData skips analysis when no analyzer
                        // data is found.
                        string analyserData = string.Empty;

                        // Multidokument mit mehreren Einzelbelege
                        if (Document.Container != null)
                        {
                            indexData = Document.Container.IndexData;
                            // Guards against a null or empty document list before reading index 0.
                            if (Document.Container.Documents != null && Document.Container.Documents.Count > 0)
                            {
                                // Es reicht der erste Beleg
                                analyserData = Document.Container.Documents[0].AnalyzerData;
                            }
                        }
                        else
                        {
                            // Einzelbeleg
                            indexData = Document.IndexData;
                            analyserData = Document.AnalyzerData;
                        }

                        // Restoring runs while the suspension flag is still true, so restored
                        // values do not trigger document-date derivation or SetFields, except
                        // where RestoreIndexData lifts the flag itself.
                        this.RestoreIndexData(indexData, analyserData);
                    }

                    if (null != this.RulesEngine)
                    {
                        // FormLoad rules run after the restore, so they see restored values rather
                        // than only the defaults.
                        this.RulesEngine.ExecuteRules(this, RuleTrigger.FormLoad);
                    }
                }
                finally
                {
                    // Runs even if an earlier step throws, so the mask never stays suspended and
                    // the rules engine is always re-enabled.
                    this.SuspendWhileRefreshingIndexData = false;
                    foreach (var propertyName in this.QueuedPropertyChanges)
                    {
                        this.FirePropertyChanged(propertyName);
                    }

                    // Cleared only after every queued name has been fired once, so the next reset
                    // starts with an empty queue.
                    this.QueuedPropertyChanges.Clear();
                    if (null != this.RulesEngine)
                    {
                        this.RulesEngine.IsEnabled = true;
                    }

                    // Snapshots the state just established in serialized form and sets a baseline
                    // holding only the form configuration item. Because StoreIndexData runs here,
                    // StoredIndexData is also rebuilt as a side effect.
                    this.PreviousIndexData = this.StoreIndexData();
                    this.BaselineIndexData = this.GetBaselineIndexData();

                    // Both filtered lists are refreshed once more, now with the suspension flag
                    // false and the final area, folder and register.
                    this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, this.SelectedOrdner, this.SelectedRegister);
                    this.DmsUsersDataProvider.RefreshDmsUsersFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich);
                }
            }
        }

        /// <summary>
        /// Sets the selected topic rule without any double set stuff.
        /// <para>Id: 423DFC43-4691-4E22-87F7-4717A5486D2A</para>
        /// </summary>
        /// <param name="topicRule">The topic rule.</param>
        /// <param name="refreshTopic">if set to <c>true</c> [refresh topic].</param>
        private void SetSelectedTopicRule(string topicRule, bool refreshTopic)
        {
            // Sets the topic rule, announces it together with TopicEnabled and TopicDisabled, and
            // outside a refresh lets BetreffKniggeManager apply the rule's field values.
            using (var traceScope = new TraceScope(AssociationComponent.WorkflowModule.SetSelectedTopicRule, "SetSelectedTopicRule"))
            {
                // refreshTopic forces the update even when the rule is unchanged. The
                // SelectedTopicRule setter passes false, so an equal rule skips this block.
                if (refreshTopic || this.ExtendedTopicDataProvider.SelectedTopicRule != topicRule)
                {
                    this.ExtendedTopicDataProvider.SelectedTopicRule = topicRule;
                    this.FirePropertyChanged("SelectedTopicRule");
                    this.FirePropertyChanged("TopicEnabled");
                    this.FirePropertyChanged("TopicDisabled");
                    // SuspendFilterTopicRules is raised around SetFields, so area, folder or
                    // register changes made there need not refilter the rules each time. A single
                    // refresh with the final three values follows.
                    if (!this.SuspendWhileRefreshingIndexData)
                    {
                        this.ExtendedTopicDataProvider.SuspendFilterTopicRules = true;
                        this.BetreffKniggeManager.SetFields(this);
                        this.ExtendedTopicDataProvider.SuspendFilterTopicRules = false;
                        this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, this.SelectedOrdner, this.SelectedRegister);
                    }

                    // With no rule selected the extension cannot be edited
                    // (TopicExtensionEnabled), so it is emptied to match.
                    if (string.IsNullOrEmpty(this.ExtendedTopicDataProvider.SelectedTopicRule))
                    {
                        this.TopicExtension = string.Empty;
                    }
                }

                // Runs on every call, even when the rule did not change, so the document-type
                // hints are dropped whenever a rule is assigned.
                this.RemoveDocumentTypeHints();

                traceScope.Done();
            }
        }

        /// <summary>
        /// Causes updates of the view after some changed dependent properties
        /// </summary>
        public void RefreshSelectedTopicRuleFirePropertyChanged()
        {
            // Lets other code force bound controls to re-read SelectedTopicRule without changing
            // its value.
            this.FirePropertyChanged("SelectedTopicRule");
        }

        /// <summary>
        /// Updates the <see cref="IndexMaskPresentation.Topic"/> with the values of <see cref="BetreffKonfiguration"/>.
        /// </summary>
        /// <remarks>
        /// Uses the settings stored in the <see cref="BetreffKonfiguration"/> to create a topic.
        /// The generated topic is stored to the <see cref="IndexMaskPresentation.Topic"/> property.
        /// </remarks>
        protected override void UpdateTopic()
        {
            // UpdateReferenceNumber raises SuspendUpdateTopic while it applies defaults, so the
            // many setter calls do not each rebuild the topic. It calls this method once at the
            // end.
            if (this.SuspendUpdateTopic)
            {
                return;
            }

            this.BetreffKniggeManager.UpdateRules(this);
        }

        /// <summary>
        /// Confirms a configured value of a property.
        /// The base implementation allows all configurations.
        /// </summary>
        /// <param name="key">The key configuration value provided by a configuration</param>
        /// <param name="configuredProperty">The configured property</param>
        /// <param name="preferredValue">The preferred value configured</param>
        /// <returns>true, if the configuration should be accepted, else false</returns>
        public override bool ConfirmConfigurationValue(string key, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            // Accepts every configured value exactly as preferred, so configuration alone decides.
            return preferredValue;
        }

        #endregion

        #region Events

        /// <summary>
        /// EventCOnstants => RemoveMessagesInQualityWindow
        /// </summary>
        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.RemoveMessagesInQualityWindow", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RemoveMessagesInQualityWindow;

        /// <summary>
        /// Called before we copy the indexdata to back to the clients dok directory.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
        public void AssociationMaskPresentation_BeforeCopyIndexData(object sender, DataEventArgs<IDictionary<string, string>> e)
        {
            // Handles the BeforeCopyIndexData event on the user-interface thread. It edits the
            // dictionary of the event arguments in place, so the publisher sees the reduced set.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
            {
                // A null argument is ignored, so neither step below runs.
                if (e == null)
                    return;

                // BeforeCopyIndexDataForZugferdInvoice runs first on the same arguments, and only
                // then are the non-sticky fields removed from e.Data.
                BeforeCopyIndexDataForZugferdInvoice(e);

                // Keys are removed from the publisher's own dictionary, not from a copy.
                this.RemoveNotStickyIndexDataBeforeCopyIndexData(e.Data);
            }
        }

        #endregion

        #region addextenders

        /// <summary>
        /// Each type is created through WorkItem.Items.AddNew. Only results that implement
        /// IExtender are passed to AddExtender, because OfType drops the rest. A null or empty list
        /// does nothing.
        /// </summary>
        private void AddExtenders(IList<Type> extendersToAdd)
        {
            if (null != extendersToAdd
                && extendersToAdd.Count > 0)
            {
                foreach (var extender in extendersToAdd.Select(indexMaskExtender => this.WorkItem.Items.AddNew(indexMaskExtender)).OfType<IExtender>())
                {
                    this.AddExtender(extender);
                }
            }
        }

        #endregion

        #region RestoreIndexData
        /// <summary>
        /// Restores the indexData to the fields. The indexData is deserialized
        /// using the <see cref="IndexMaskPresentation.DeserializeIndexData"/> method.
        /// </summary>
        public void RestoreIndexData(string serializedIndexData, string serializedAnalyzerData)
        {
            // Applies serialized index data to the mask fields. Where a field has no saved value,
            // it falls back to the first analyzer alternative for the client and the document
            // date. Extenders restore last, from the full key/value dictionary.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, serializedIndexData))
            {
                Tracer.Information(Namespace.TraceCategory, "XML-Indexdaten werden an die Oberfläche gebunden (RestoreIndexData)");

                // May yield null, for example for an empty document; that case is handled after
                // the analyzer step.
                var indexData = this.DeserializeIndexData(serializedIndexData);
                // Cleared first so analyzer results from an earlier document are never used for
                // this one.
                this._analyzerData = null;
                try
                {
                    // The two fixed strings mark analysis as pending or failed, and are treated
                    // like having no analyzer data.
                    if (!string.IsNullOrEmpty(serializedAnalyzerData)
                        && serializedAnalyzerData != "waitforanalysis"
                        && serializedAnalyzerData != "analysiserroroccurred" // "waitforanalysis", "analysiserroroccurred"
                        )
                    {
                        this._analyzerData = this.DeserializeAnalyserData(serializedAnalyzerData);

                        // Falls die Indexdaten (noch) null sind, aber ein Analysergebnis vorhanden ist,
                        // könnte das Analyseergebnis nachher nie gebunden werden.
                        // Deshalb ziehen wir den Initialwert aus der Maske.
                        if (null == indexData)
                        {
                            // Round trip through StoreIndexData: the current mask values are
                            // serialized and read back, so the switch below runs over a full item
                            // list and empty fields can take analyzer alternatives. This also
                            // rebuilds StoredIndexData.
                            indexData = this.DeserializeIndexData(this.StoreIndexData());
                        }
                    }
                }
                catch (Exception e)
                {
                    // System exceptions propagate. Any other failure is logged and only the
                    // analyzer data is dropped, so the saved index data is still applied.
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DocTrayExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    // die exception hier zu fangen ist eine Entscheidung von der Konfiguration
                    // -> das XML enthält bei alternativen richtiges XML, was hier gebunden wird
                    // qualityDocument wurde nicht korrekt gesetzt!!!!
                    this._analyzerData = null;
                }

                // Without items nothing is restored, and the extenders are not called either.
                if (indexData == null || indexData.IndexDataItems == null)
                {
                    return;
                }

                // ToDictionary throws an ArgumentException when two items share a key, so stored
                // data with a duplicate key makes the whole restore fail before any field is set.
                var indexDict = indexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);

                // Items are applied in their stored order, which matters because several setters
                // read fields restored earlier. Unknown keys fall through the switch and are left
                // to the extenders.
                foreach (var indexDataItem in indexData.IndexDataItems)
                {
                    bool boolValue;
                    DateTime dateValue;
                    // Declared inside the loop, so an outbound date parsed in this iteration is
                    // applied at the end of the same iteration.
                    DateTime? dateValueOutbound = null;

                    switch (indexDataItem.Key)
                    {
                        // An empty saved value leaves the current configuration key untouched.
                        case "IndexMask.FormConfiguration":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.IndexDataFormConfigurationKey = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.Client":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                // The suspension is lifted only while the client is set and is
                                // then set back to true regardless of its earlier value, which
                                // fits the CreateNewIndexData caller, where it is true.
                                this.SuspendWhileRefreshingIndexData = false;
                                this.SelectedClientId = indexDataItem.Value;
                                this.SuspendWhileRefreshingIndexData = true;
                            }
                            else if (null != this._analyzerData && null != this._analyzerData.Item) // Falls Mandant aus Analyse setzen, wenn keine Restaurierungswert vorhanden
                            {
                                // Only the first alternative is used. Example: analyzer
                                // alternatives "C7" then "C9" for IndexMask.Client select C7.
                                // Extenders are told first through
                                // ChangeTargetObjectStatesOfPfbPresentations(true).
                                var alternativeData = this._analyzerData.Item.FirstOrDefault(d => d.Key == "IndexMask.Client");

                                if (alternativeData != null && alternativeData.Alternative != null && alternativeData.Alternative.Count > 0)
                                {
                                    if (!String.IsNullOrEmpty(alternativeData.Alternative[0].Value))
                                    {
                                        this.ChangeTargetObjectStatesOfPfbPresentations(true);
                                        this.SelectedClientId = alternativeData.Alternative[0].Value;
                                        this.SuspendWhileRefreshingIndexData = true;
                                    }
                                }
                            }

                            break;

                        // Each of area, folder and register triggers a topic-rule refresh using
                        // the values set so far, so the order of these items decides which filter
                        // is applied.
                        case "IndexMask.Area":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedBereich = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.Folder":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedOrdner = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.Register":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedRegister = indexDataItem.Value;
                            }

                            break;

                        // Assigned directly, so the saved topic is used as stored rather than
                        // rebuilt through UpdateTopic.
                        case "IndexMask.Topic":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.Topic = indexDataItem.Value;
                            }

                            break;

                        // Goes through SetSelectedTopicRule. While CreateNewIndexData's suspension
                        // is active, SetFields is not called here.
                        case "IndexMask.TopicRules":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedTopicRule = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.TopicExtension":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.TopicExtension = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.DocumentState":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedDocumentStatus = indexDataItem.Value;
                            }

                            break;

                        // The MinValue test rejects the placeholder StoreIndexData writes for a
                        // null date. Only when parsing fails or gives MinValue is the first
                        // analyzer alternative tried, with the suspension briefly lifted.
                        case "IndexMask.DocumentDate":
                            if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                            {
                                this.DocumentDate = dateValue;
                            }
                            else if (null != this._analyzerData && null != this._analyzerData.Item) // Falls Belegdatum aus Analyse setzen, wenn keine Restaurierungswert vorhanden
                            {
                                var alternativeData = this._analyzerData.Item.FirstOrDefault(d => d.Key == "IndexMask.DocumentDate");

                                if (alternativeData != null && alternativeData.Alternative != null && alternativeData.Alternative.Count > 0)
                                {
                                    if (DateTime.TryParse(alternativeData.Alternative[0].Value, out dateValue) && dateValue > DateTime.MinValue)
                                    {
                                        this.SuspendWhileRefreshingIndexData = false;
                                        this.DocumentDate = dateValue;
                                        this.SuspendWhileRefreshingIndexData = true;
                                    }
                                }
                            }

                            break;

                        // Reminder date, note and similar keys are applied to base-class
                        // properties that this class does not store itself.
                        case "IndexMask.ReminderDate":
                            if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                            {
                                this.ReminderDate = dateValue;
                            }

                            break;

                        // Both this key and IndexMask.NoticeUsers go to the same restore.
                        // StoreIndexData writes only IndexMask.NoticeUsers.
                        case "IndexMask.NoticeEmployees":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.RestoreIndexDataNoticeUsers(indexDataItem.Value);
                            }

                            break;

                        case "IndexMask.Note":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.Note = indexDataItem.Value;
                            }

                            break;

                        // The setter reads the record and fills empty area, folder, register,
                        // person and responsible fields. In StoreIndexData order the responsible
                        // user is restored before this item and the person after it. A restored
                        // responsible user is therefore kept, and a saved person overwrites the
                        // record's default person.
                        case "IndexMask.ReferenceNumber":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedReferenceNumber = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.CourseOfLecture":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedCourseOfLecture = indexDataItem.Value;
                            }

                            break;
                        // Sets the person ID as stored. An ID that is no longer active is still
                        // assigned here.
                        case "IndexMask.Person":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedPerson = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.PlaceOfFinding":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedPlaceOfFinding = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.Priority":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedPriority = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.Occasion":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedOccasion = indexDataItem.Value;
                            }

                            break;

                        case "IndexMask.Author":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedDmsAuthor = indexDataItem.Value;
                            }

                            break;

                        #region 741E8A98-B9D1-4B1F-B3ED-6055D697CBE0

                        // The responsible user is stored in DmsUsersDataProvider through
                        // SelectedDmsUser.
                        case "IndexMask.ResponsibleUser":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.SelectedDmsUser = indexDataItem.Value;
                            }

                            break;
                        case "IndexMask.NoticeUsers":
                            if (!string.IsNullOrEmpty(indexDataItem.Value))
                            {
                                this.RestoreIndexDataNoticeUsers(indexDataItem.Value);
                            }

                            break;
                        #endregion

                        // The derived document date is skipped here while suspended, and the saved
                        // document date comes later in the list anyway.
                        case "IndexMask.DateOfInboundCommunication":
                            if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                            {
                                this.DateOfInboundCommunication = dateValue;
                            }

                            break;

                        // Held in the local and assigned after the switch, still within this same
                        // item.
                        case "IndexMask.DateOfOutboundCommunication":
                            if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                            {
                                dateValueOutbound = dateValue;
                            }

                            break;

                        case "IndexMask.DocumentDeleteDate":
                            if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                            {
                                this.DocumentDeleteDate = dateValue;
                            }

                            break;

                        // bool.TryParse accepts "True" or "False" in any case. Any other text
                        // leaves the flag unchanged.
                        case "IndexMask.CheckTemplate":
                            if (bool.TryParse(indexDataItem.Value, out boolValue))
                            {
                                this.TemplateCheck = boolValue;
                            }

                            break;
                    }

                    // Assigning through the property derives the document date, with the outbound
                    // date taking precedence, when no suspension is active.
                    if (dateValueOutbound != null)
                    {
                        this.DateOfOutboundCommunication = dateValueOutbound.Value;
                    }
                }

                // Extenders restore after all built-in fields, from the dictionary of every key,
                // including the ones handled above.
                foreach (var ext in this.GetActiveExtenders<IIndexMaskPresentationExtender>())
                {
                    ext.RestoreIndexData(indexDict);
                }
            }
            #endregion
        }

        /// <summary>
        /// true calls FinishRestoreIndexData and false calls PrepareRestoreIndexData on every mask
        /// extender. In this class it is only called with true, just before a client taken from
        /// analysis is applied.
        /// </summary>
        private void ChangeTargetObjectStatesOfPfbPresentations(bool activate)
        {
            foreach (var ext in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
            {
                if (activate)
                {
                    ((IIndexMaskPresentationExtender)ext).FinishRestoreIndexData();
                }
                else
                {
                    ((IIndexMaskPresentationExtender)ext).PrepareRestoreIndexData();
                }
            }
        }

        /// <summary>
        /// 4AC92989-955A-4FD2-9FBE-607AC32CBD96
        /// </summary>
        private SerializedIndexData GetBaselineIndexData()
        {
            // The baseline holds a single item: the form configuration key. Every other field
            // counts as unset in it.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var baseLineIndexData = new SerializedIndexData() { IndexDataItems = { new IndexDataItem("IndexMask.FormConfiguration", this.IndexDataFormConfigurationKey) } };
                return baseLineIndexData;
            }
        }

        /// <summary>
        /// Opens a selection dialog for the ReferenceNumber
        /// </summary>
        public void BrowseReferenceNumber()
        {
            // Opens the reference-number dialog preselected with the current value. An empty
            // result keeps the current selection, while any other value goes through the setter,
            // which reads the record and applies its defaults.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                try
                {
                    var selectedId = this.SelectedReferenceNumber;
                    var selectedKey = SaperionAccessController.RunBoAktenzeichenAuswahl(selectedId);
                    if (!string.IsNullOrEmpty(selectedKey))
                    {
                        this.SelectedReferenceNumber = selectedKey;
                    }
                }
                catch (Exception e)
                {
                    // Same error handling as the other browse methods: log, rethrow system
                    // exceptions, otherwise show the error. The work item is passed with "as
                    // UIWorkItem", so a non-UI work item arrives as null.
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the TopicRule
        /// </summary>
        public void BrowseTopicRule()
        {
            // The dialog gets the current rule together with area, folder and register as its
            // scope. A non-empty choice goes through the SelectedTopicRule setter.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                try
                {
                    var selectedKey = this.SelectedTopicRule;
                    var area = this.SelectedBereich;
                    var folder = this.SelectedOrdner;
                    var register = this.SelectedRegister;
                    var chosenBetreff = SaperionAccessController.RunBoBeschreibungAuswahl(selectedKey, area, folder, register);
                    if (!string.IsNullOrEmpty(chosenBetreff))
                    {
                        this.SelectedTopicRule = chosenBetreff;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the AblageRahmen.
        /// </summary>
        public void BrowseAblageRahmenInfo()
        {
            // Only opens the dialog; nothing it returns is used or stored.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                try
                {
                    SaperionAccessController.RunBoAblageRahmenInfo();
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }
            }
        }

        /// <summary>
        /// Deletes the ReferenceNumber
        /// </summary>
        public void DeleteReferenceNumber()
        {
            // Clearing through the setter also sets HasSelectedReferenceNumber to false, empties
            // the tooltip and rebuilds the topic through UpdateReferenceNumber. Fields that were
            // pre-filled from the old reference number keep their values.
            try
            {
                this.SelectedReferenceNumber = null;
            }
            catch (Exception e)
            {
                Tracer.ErrorException(Namespace.TraceCategory, e);
                if (DocTrayExceptionHelper.IsSystemException(e))
                {
                    throw;
                }

                ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", e);
            }
        }

        /// <summary>
        /// Opens a selection dialog for the Person
        /// </summary>
        public void BrowsePerson()
        {
            // An empty dialog result keeps the current person.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                try
                {
                    string currentSelectedId = this.SelectedPerson;
                    string newSelectedId = SaperionAccessController.RunBoPersonAuswahl(currentSelectedId);
                    if (!string.IsNullOrEmpty(newSelectedId))
                    {
                        SelectedPerson = newSelectedId;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the PersonDfl
        /// </summary>
        public void BrowsePersonDfl()
        {
            // Fills a browsing work item with the active persons, preselects the current one when
            // it is still in that list, and runs the dialog. Only a DialogResult.OK with a
            // non-empty ID changes SelectedPerson.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                var masterDataDfl = WorkItemManager.GetWorkItem<IDataItemsBrowsingWorkItem>(this.WorkItem);
                try
                {
                    var entries = Persons;

                    var currentSelectedId = this.SelectedPerson;
                    
                    // A saved ID that is no longer active returns null here, so the dialog opens
                    // without a preselection.
                    var currentSelectedEntry = GetSelectedPerson(currentSelectedId, entries);

                    // Set the master data items and the selected item.
                    masterDataDfl.SetPersonDataItems(entries);
                    masterDataDfl.SelectedItem = currentSelectedEntry;

                    // Show dialog of selection window
                    var dialogResult = masterDataDfl.RunDialog();

                    // Get the selected item.
                    var selectedIdentifier = masterDataDfl.SelectedItem;

                    // The work item is terminated as soon as the dialog returns, before the
                    // selection is applied.
                    var dflWorkItem = masterDataDfl as WorkItem;
                    if (dflWorkItem != null)
                    {
                        dflWorkItem.Terminate();
                    }

                    // If the user selected an entry in the window take it.
                    if (dialogResult == DialogResult.OK)
                    {
                        // A selection that is not an IPerson or has an empty ID is ignored even
                        // after OK.
                        currentSelectedEntry = selectedIdentifier as IPerson;
                        if (null != currentSelectedEntry && !String.IsNullOrEmpty(currentSelectedEntry.ID))
                        {
                            this.SelectedPerson = currentSelectedEntry.ID;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    // Errors are shown using the caller's work item, not the browsing one.
                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
                finally
                {
                    // Terminate and cleanup the master data dfl work item.
                    if (masterDataDfl != null)
                    {
                        // Also runs when an exception was thrown before the termination inside the
                        // try, so the browsing work item is terminated on that path too.
                        var dflWorkItem = masterDataDfl as WorkItem;
                        if (dflWorkItem != null)
                        {
                            dflWorkItem.Terminate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the user to select a number of persons
        /// </summary>
        /// <param name="selectedPersonIds">The currently selected person items</param>
        /// <returns>A new set of person ids</returns>
        public string BrowsePersonsMulti(string selectedPersonIds)
        {
            // Returns the dialog's string of person IDs without assigning it to any property.
            // After a handled error the result is an empty string.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                var retVal = string.Empty;
                try
                {
                    retVal = SaperionAccessController.RunBoPersonAuswahlMulti(selectedPersonIds);
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }

                return retVal;
            }
        }

        /// <summary>
        /// Opens a selection dialog for the CourseOfLecture
        /// </summary>
        public void BrowseCourseOfLecture()
        {
            // An empty dialog result keeps the current course.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                try
                {
                    var selectedKey = this.SelectedCourseOfLecture;
                    var chosenValue = SaperionAccessController.RunBoLehrgangAuswahl(selectedKey);
                    if (!string.IsNullOrEmpty(chosenValue))
                    {
                        this.SelectedCourseOfLecture = chosenValue;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the CourseOfLectureDfl
        /// </summary>
        public void BrowseCourseOfLectureDfl()
        {
            // Same flow as BrowsePersonDfl, using active courses: preselect, run the dialog,
            // terminate the work item, and accept only OK with a non-empty ID.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                var masterDataDfl = WorkItemManager.GetWorkItem<IDataItemsBrowsingWorkItem>(this.WorkItem);

                try
                {
                    var entries = this.CoursesOfLectures;

                    var currentSelectedId = this.SelectedCourseOfLecture;

                    // A course that is no longer active yields no preselection.
                    var currentSelectedEntry = GetSelectedCourseOfLecture(currentSelectedId, entries);

                    // Set the master data items and the selected item.
                    masterDataDfl.SetCourseOfLectureDataItems(entries);
                    masterDataDfl.SelectedItem = currentSelectedEntry;

                    // Show dialog of selection window
                    var dialogResult = masterDataDfl.RunDialog();

                    // Get the selected item.
                    var selectedIdentifier = masterDataDfl.SelectedItem;

                    var dflWorkItem = masterDataDfl as WorkItem;
                    if (dflWorkItem != null)
                    {
                        dflWorkItem.Terminate();
                    }

                    // If the user selected an entry in the window take it.
                    if (dialogResult == DialogResult.OK)
                    {
                        // The cast to ILehrgang must succeed and carry an ID, otherwise the
                        // selection is left unchanged.
                        currentSelectedEntry = selectedIdentifier as ILehrgang;
                        if (null != currentSelectedEntry && !String.IsNullOrEmpty(currentSelectedEntry.ID))
                        {
                            this.SelectedCourseOfLecture = currentSelectedEntry.ID;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
                finally
                {
                    // Terminate and cleanup the master data dfl work item.
                    if (masterDataDfl != null)
                    {
                        // Terminates the browsing work item on the exception path as well.
                        var dflWorkItem = masterDataDfl as WorkItem;
                        if (dflWorkItem != null)
                        {
                            dflWorkItem.Terminate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the user to select a number of courses of lecture
        /// </summary>
        /// <param name="selectedCourseOfLectureIds">The currently selected course of lecture items</param>
        /// <returns>A new set of course of lecture ids</returns>
        public string BrowseCourseOfLectureMulti(string selectedCourseOfLectureIds)
        {
            // Returns the chosen IDs to the caller. SelectedCourseOfLecture is not changed here.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                var retVal = string.Empty;
                try
                {
                    retVal = SaperionAccessController.RunBoLehrgangAuswahlMulti(selectedCourseOfLectureIds);
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }

                return retVal;
            }
        }

        /// <summary>
        /// Opens a selection dialog for the Occassion
        /// </summary>
        public void BrowseOccassion()
        {
            // An empty dialog result keeps the current occasion.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                try
                {
                    var selectedKey = this.SelectedOccasion;
                    var chosenValue = SaperionAccessController.RunBoEreignisAuswahl(selectedKey);
                    if (!string.IsNullOrEmpty(chosenValue))
                    {
                        this.SelectedOccasion = chosenValue;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Error(Namespace.TraceCategory, e);
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", e);
                }
            }
        }

        /// <summary>
        /// Opens a selection dialog for the OccassionDfl
        /// </summary>
        public void BrowseOccassionDfl()
        {
            // Same flow as the other Dfl methods, but over all occasions rather than only active
            // ones.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                var masterDataDfl = WorkItemManager.GetWorkItem<IDataItemsBrowsingWorkItem>(this.WorkItem);

                try
                {
                    var entries = Occasions;

                    var currentSelectedId = this.SelectedOccasion;

                    var currentSelectedEntry = GetSelectedOccasion(currentSelectedId, entries);

                    // Set the master data items and the selected item.
                    masterDataDfl.SetOccassionDataItems(entries);
                    masterDataDfl.SelectedItem = currentSelectedEntry;

                    // Show dialog of selection window
                    var dialogResult = masterDataDfl.RunDialog();

                    // Get the selected item.
                    var selectedIdentifier = masterDataDfl.SelectedItem;

                    var dflWorkItem = masterDataDfl as WorkItem;
                    if (dflWorkItem != null)
                    {
                        dflWorkItem.Terminate();
                    }

                    // If the user selected an entry in the window take it.
                    if (dialogResult == DialogResult.OK)
                    {
                        // Only an IEreignis with a non-empty ID becomes the new occasion.
                        currentSelectedEntry = selectedIdentifier as IEreignis;
                        if (null != currentSelectedEntry && !String.IsNullOrEmpty(currentSelectedEntry.ID))
                        {
                            this.SelectedOccasion = currentSelectedEntry.ID;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    ExceptionInfo.ShowException(this.WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
                finally
                {
                    // Terminate and cleanup the master data dfl work item.
                    if (masterDataDfl != null)
                    {
                        // Terminates the browsing work item on the exception path as well.
                        var dflWorkItem = masterDataDfl as WorkItem;
                        if (dflWorkItem != null)
                        {
                            dflWorkItem.Terminate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Browses through all users available and creates a filtered list
        /// </summary>
        public void BrowseMultipleUsers()
        {
            // The user picker is offered the users filtered for the current area and opens with
            // the current notice users selected. Its result goes through SetSelectedNoticeUsers,
            // which fires a change only when the selection differs.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var allUsers = this.DmsUsersDataProvider.DmsUsersFiltered;
                var selectedNoticeUsers = this.DmsUsersDataProvider.GetSelectedNoticeUsers();

                // Create the item selector manager to manage the selection validation
                var itemSelectorManager = new ItemSelectorManager();

                // Create context info for dmsUser
                var contextInfo = new ItemSelectorContextInfo();

                // The filtered users are copied into a new list as IIdentifier so the generic
                // selector can show them, and the data type is set to IBenutzer.
                IList<IIdentifier> dataList = allUsers.ToList<IIdentifier>();
                contextInfo.DataType = typeof(IBenutzer);
                contextInfo.SetDataList(dataList);
                contextInfo.SetCurrentSelection(selectedNoticeUsers);
                contextInfo.Title = ResourceDataManager.Get<string>("IndexMask.UserBrowsing.Title_Text");
                contextInfo.ExistingDataTitle = ResourceDataManager.Get<string>("IndexMask.UserBrowsing.AvailableUsers_Text");
                contextInfo.SelectedDataTitle = ResourceDataManager.Get<string>("IndexMask.UserBrowsing.SelectedUsers_Text");

                // Open dialog
                IList<IIdentifier> sel = itemSelectorManager.BrowseMultiple(this.WorkItem as UIWorkItem, contextInfo);

                // Save dialog results
                this.SetSelectedNoticeUsers(sel);
            }
        }

        #region 42A26DDC-7E90-4CA3-820B-169DBB002BC5
        /// <summary>
        /// Removes not sticky values (when the IndentifierChangedException occurs) from the indexdata wich where configured as not sticky in the configuration files.
        /// </summary>
        /// <param name="data">The <see cref="IndexData"/> from GetCopyIndexdata Event</param>
        private void RemoveNotStickyIndexDataBeforeCopyIndexData(IDictionary<string, string> data)
        {
            // Gathers every field marked non-sticky in the two mask configurations and removes
            // those keys from the index data about to be copied. Example: if a non-sticky control
            // maps to "IndexMask.Person", that key disappears, so the person is not carried to the
            // next document.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, data))
            {
                var doNotCopyFields = new List<string>();

                // Vorgang
                this.AddNotStickiesOfProgramPart("ProgramPart.AssociationArchive", "2253C8D1-5D34-4D60-8B7D-E2E1FEB7F358", ref doNotCopyFields);

                // Einzeldokumentbearbeitung
                this.AddNotStickiesOfProgramPart("ProgramPart.AssociationMultiIndexingData", "77A76C7B-1BDF-4C1C-AB0A-68E288BD3FB2", ref doNotCopyFields);

                // The list is only joined for tracing when verbose tracing is active, so the
                // normal path builds no string.
                if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                {
                    var temp = new StringBuilder();
                    foreach (var fieldToSkip in doNotCopyFields)
                    {
                        temp.Append(fieldToSkip).Append(";");
                    }

                    Tracer.Verbose(Namespace.TraceCategory, "BeforeCopyIndexData: ExcludedFields: {0}", temp);
                }

                // Keys that are not in the data are skipped. The same key listed by both
                // configurations is removed once, and the second attempt finds nothing.
                foreach (var field in doNotCopyFields)
                {
                    if (data.ContainsKey(field))
                    {
                        data.Remove(field);

                        if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                        {
                            Tracer.Verbose(Namespace.TraceCategory, "BeforeCopyIndexData: Remove data for field: {0}", field);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the programPart and programPartKey 'the not sticky' index data entries to the 'doNotCopyFields' list
        /// <para>A6518DFC-92A8-438A-B51E-78241083F5B7 - Methode</para>
        /// </summary>
        /// <param name="programPart">Name of the program part.</param>
        /// <param name="key">The key.</param>
        /// <param name="doNotCopyFields">The do not copy fields.</param>
        private void AddNotStickiesOfProgramPart(string programPart, string key, ref List<string> doNotCopyFields)
        {
            // Appends to the caller's list the index-data keys of every control whose
            // configuration is not sticky. A missing configuration or a missing control map adds
            // nothing and is only traced.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, programPart, key, doNotCopyFields))
            {
                var config = this.MaskConfigurationManager.GetConfiguration(programPart, key);
                if (null != config && config.ControlConfiguration != null)
                {
                    foreach (var maskControlConfiguration in config.ControlConfiguration.Values)
                    {
                        if (!maskControlConfiguration.Sticky)
                        {
                            // One control can map to several index-data keys, so AddRange is used.
                            doNotCopyFields.AddRange(PanelToIndexDataMapper.GetIndexDataItems(maskControlConfiguration.AssociatedControl));
                        }
                    }
                }
                else
                {
                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                    {
                        Tracer.Verbose(Namespace.TraceCategory, "AddNotStickiesOfProgramPart: No configuration for programmPart: {0} and key: {1}!", programPart, key);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Updates the values that depend on the reference number object
        /// </summary>
        private void UpdateReferenceNumber()
        {
            // Applies the defaults of the selected reference-number record to the area, folder and
            // register chain and to the person and responsible user, without overwriting values
            // the user already set.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var selectedAktenzeichen = this.SelectedReferenceNumberObject;
                // With no record there are no defaults, so only the topic is rebuilt.
                if (null == selectedAktenzeichen)
                {
                    this.UpdateTopic();
                    return;
                }

                // Each flag is lifted in finally only if this call raised it, so when this runs
                // inside a caller that already suspended, that suspension stays in place.
                var firstSuspendUpdateTopic = !this.SuspendUpdateTopic;
                this.SuspendUpdateTopic = true;

                var firstSuspendFilterTopicRules = !this.ExtendedTopicDataProvider.SuspendFilterTopicRules;
                this.ExtendedTopicDataProvider.SuspendFilterTopicRules = true;

                bool somethingChanged = false;

                try
                {
                    // Bereich daten holen
                    if (!String.IsNullOrEmpty(selectedAktenzeichen.DefaultBereich))
                    {
                        // The area is matched by Description_Dms against the record's
                        // DefaultBereich text, while folder and register below are matched by
                        // Description.
                        var bereichIdentifier = this.Bereich.FirstOrDefault(v => v.Description_Dms == selectedAktenzeichen.DefaultBereich);
                        if (bereichIdentifier != null)
                        {
                            var aktenzeichenBereich = SelectedBereich;
                            // The area is applied when none is set, or when the same ID is already
                            // set; IDs are compared without regard to case. Example: with
                            // SelectedBereich "a1" and a default resolving to "A1", the defaults
                            // continue. With "B2", the whole chain stops.
                            if (string.IsNullOrEmpty(aktenzeichenBereich) || string.Compare(aktenzeichenBereich, bereichIdentifier.ID, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Check Defaultvalues for default 'Bereich' -- Values has to be selectable.
                                // Die Daten sollen nur gesetzt werden, wenn kein anderer Bereich aktuell gesetzt ist,
                                // ansonsten würde der "Filter" auf dem Aktenzeichen die bereits gesetzten Werte wieder überschriben.
                                somethingChanged = true;
                                this.SelectedBereich = bereichIdentifier.ID;

                                if (!string.IsNullOrEmpty(selectedAktenzeichen.DefaultOrdner))
                                {
                                    // Searched after the area was set, in the Ordner list as the
                                    // base class supplies it at that moment.
                                    var ordnerIdentifier = this.Ordner.FirstOrDefault(v => v.Description == selectedAktenzeichen.DefaultOrdner);
                                    if (ordnerIdentifier != null)
                                    {
                                        var aktenzeichenOrdner = SelectedOrdner;
                                        if (string.IsNullOrEmpty(aktenzeichenOrdner) || string.Compare(aktenzeichenOrdner, ordnerIdentifier.ID, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            // Check Defaultvalues for default 'Ordner' in selected 'Bereich' -- Values has to be selectable.
                                            // Die Daten sollen nur gesetzt werden, wenn kein anderer Ordner aktuell gesetzt ist,
                                            // ansonsten würde der "Filter" auf dem Aktenzeichen die bereits gesetzten Werte wieder überschriben.
                                            this.SelectedOrdner = ordnerIdentifier.ID;

                                            if (!string.IsNullOrEmpty(selectedAktenzeichen.DefaultRegister))
                                            {
                                                var registerIdentifier = this.Register.FirstOrDefault(v => v.Description == selectedAktenzeichen.DefaultRegister);
                                                if (registerIdentifier != null)
                                                {
                                                    var aktenzeichenRigester = SelectedRegister;
                                                    // Unlike area and folder, the register is filled
                                                    // only when empty. An equal register already set
                                                    // also leads to the verbose trace.
                                                    if (string.IsNullOrEmpty(aktenzeichenRigester))
                                                    {
                                                        // Check Defaultvalues for default 'Register' in selected 'Bereich/Ordner' -- Values has to be selectable.
                                                        // Die Daten sollen nur gesetzt werden, wenn kein Register aktuell gesetzt ist,
                                                        // ansonsten würde der "Filter" auf dem Aktenzeichen die bereits gesetzten Werte wieder überschriben.
                                                        this.SelectedRegister = registerIdentifier.ID;
                                                    }
                                                    else
                                                    {
                                                        Tracer.Verbose(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' SelectedBereich:'{1}' not null! -> defaultRegister: {2} not used!", selectedAktenzeichen.Description, aktenzeichenRigester, selectedAktenzeichen.DefaultRegister);
                                                    }
                                                }
                                                else
                                                {
                                                    Tracer.Error(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' DefaultRegister '{1}' not found in registertable!", selectedAktenzeichen.Description, selectedAktenzeichen.DefaultRegister);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Tracer.Verbose(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' SelectedOrdner: '{1}' not null! -> defaultOrdner: {2} not used!", selectedAktenzeichen.Description, aktenzeichenOrdner, selectedAktenzeichen.DefaultOrdner);
                                        }
                                    }
                                    else
                                    {
                                        Tracer.Error(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' DefaultOrdner '{1}' not found in Foldertable!", selectedAktenzeichen.Description, selectedAktenzeichen.DefaultOrdner);
                                    }
                                }
                            }
                            else
                            {
                                Tracer.Verbose(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' SelectedBereich: '{1}' not null! -> defaultBereich: {2} not used!", selectedAktenzeichen.Description, aktenzeichenBereich, selectedAktenzeichen.DefaultBereich);
                            }
                        }
                        else
                        {
                            Tracer.Error(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' DefaultBereich: '{1}' was not found in bereichtable!", selectedAktenzeichen.Description, selectedAktenzeichen.DefaultBereich);
                        }
                    }

                    // Person daten holen
                    if (!String.IsNullOrEmpty(selectedAktenzeichen.DefaultPersonId))
                    {
                        // The default person must be in the active person list, and it is set only
                        // when no person is selected.
                        var entries = this.Persons;
                        var person = this.GetSelectedPerson(selectedAktenzeichen.DefaultPersonId, entries);
                        if (null != person)
                        {
                            var personData = this.SelectedPerson;
                            if (string.IsNullOrEmpty(personData))
                            {
                                somethingChanged = true;
                                this.SelectedPerson = person.ID;
                            }
                            else
                            {
                                Tracer.Verbose(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' SelectedPerson: '{1}' not null! -> defaultPersonId: {2} not used!", selectedAktenzeichen.Description, personData, selectedAktenzeichen.DefaultPersonId);
                            }
                        }
                        else
                        {
                            Tracer.Error(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' DefaultPersonId '{1}' was not found as person!", selectedAktenzeichen.Description, selectedAktenzeichen.DefaultPersonId);
                        }
                    }

                    // Erlediger daten holen
                    if (!String.IsNullOrEmpty(selectedAktenzeichen.Responsible))
                    {
                        // The responsible user is matched by Longname in the full, unfiltered user
                        // list, and only an empty selection is filled.
                        var person = this.DmsUsers.FirstOrDefault(u => u.Longname == selectedAktenzeichen.Responsible);
                        if (null != person)
                        {
                            var responsibleIdentifier = this.SelectedDmsUser;
                            if (string.IsNullOrEmpty(responsibleIdentifier))
                            {
                                somethingChanged = true;
                                SelectedDmsUser = person.ID;
                            }
                            else
                            {
                                Tracer.Verbose(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' SelectedDmsUser: '{1}' not null! -> Responsible: {2} not used!", selectedAktenzeichen.Description, responsibleIdentifier, selectedAktenzeichen.Responsible);
                            }

                            // The finally block still runs, so suspension is lifted and a refresh
                            // follows when something changed.
                            return;
                        }
                        else
                        {
                            Tracer.Error(Namespace.TraceCategory, "UpdateReferenceNumber: Aktenzeichen: '{0}' Responsible '{1}' was not found as DmsUser!", selectedAktenzeichen.Description, selectedAktenzeichen.Responsible);
                        }
                    }
                }
                finally
                {
                    // Suspension is lifted before the refresh, so the single UpdateTopic below is
                    // not skipped.
                    if (firstSuspendUpdateTopic)
                    {
                        this.SuspendUpdateTopic = false;
                    }

                    if (firstSuspendFilterTopicRules)
                    {
                        this.ExtendedTopicDataProvider.SuspendFilterTopicRules = false;
                    }

                    // Only one filtered-topic refresh and one topic rebuild are done for all the
                    // defaults applied above. With nothing applied, neither runs.
                    if (somethingChanged)
                    {
                        this.ExtendedTopicDataProvider.RefreshTopicRulesFiltered(this, this.SuspendWhileRefreshingIndexData, this.SelectedBereich, this.SelectedOrdner, this.SelectedRegister);
                        this.UpdateTopic();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the document date because of inbound outbound date change.
        /// </summary>
        /// <param name="inboundChanged">if set to <c>true</c> [inbound changed].</param>
        private void CheckDocumentDateBecauseOfInboundOutboundDateChange(bool inboundChanged)
        {
            // Derives DocumentDate from the communication dates. The date that was just changed
            // has priority, then the other one, then the initial document date. Example: with
            // inbound 3 March and outbound 5 March, changing inbound gives 3 March and changing
            // outbound gives 5 March. Clearing inbound while outbound is set gives the outbound
            // date.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, inboundChanged))
            {
                // Skipped while suspended, so resetting or restoring the dates does not overwrite
                // the document date set separately.
                if (this.SuspendWhileRefreshingIndexData)
                {
                    // Nur im ersten Schritt (vom IndexMaskExtender)
                    return;
                }

                DateTime? date;
                if (inboundChanged)
                {
                    if (this.DateOfInboundCommunication.HasValue)
                    {
                        // use inbound date if existing
                        date = this.DateOfInboundCommunication;
                        Tracer.Verbose(Namespace.TraceCategory, "CheckDocumentDateBecauseOfInboundOutboundDateChange: Use DateOfInboundCommunication={0}", date);
                    }
                    else if (this.DateOfOutboundCommunication.HasValue)
                    {
                        // use outbound date if inbound does not exist
                        date = this.DateOfOutboundCommunication;
                        Tracer.Verbose(Namespace.TraceCategory, "CheckDocumentDateBecauseOfInboundOutboundDateChange: Use DateOfOutboundCommunication={0}", date);
                    }
                    else
                    {
                        // use document date default value if inbound and outbound does not exist
                        date = this.InitialIndexDataProvider.GetInitialDocumentDate();
                        Tracer.Verbose(Namespace.TraceCategory, "CheckDocumentDateBecauseOfInboundOutboundDateChange: Use InitialDocumentDate={0}", date);
                    }
                }
                else if (this.DateOfOutboundCommunication.HasValue)
                {
                    // use outbound date if existing
                    date = this.DateOfOutboundCommunication;
                    Tracer.Verbose(Namespace.TraceCategory, "CheckDocumentDateBecauseOfInboundOutboundDateChange: Use DateOfOutboundCommunication={0}", date);
                }
                else if (this.DateOfInboundCommunication.HasValue)
                {
                    // use inbound date if outbound does not exist
                    date = this.DateOfInboundCommunication;
                    Tracer.Verbose(Namespace.TraceCategory, "CheckDocumentDateBecauseOfInboundOutboundDateChange: Use DateOfInboundCommunication={0}", date);
                }
                else
                {
                    // use document date default value if inbound and outbound does not exist
                    date = this.InitialIndexDataProvider.GetInitialDocumentDate();
                    Tracer.Verbose(Namespace.TraceCategory, "CheckDocumentDateBecauseOfInboundOutboundDateChange: Use InitialDocumentDate={0}", date);
                }

                // Goes through the setter, so an unchanged date raises no event and a new one
                // rebuilds the topic.
                this.DocumentDate = date;
            }
        }

        /// <summary>
        /// Fire RemoveMessagesInQualityWindow event.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        private void FireRemoveMessagesInQualityWindow(string messageId)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var handler = this.RemoveMessagesInQualityWindow;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<string>(messageId));
                }
            }
        }

        /// <summary>
        /// Removes messages and data relating to document type hints.
        /// <para>Contended mask-specific code. Would have to move to same mask -> IndexMask_197, IndexMask_192</para>
        /// </summary>
        private void RemoveDocumentTypeHints()
        {
            // Removes the quality-window messages published under this ID, then clears the stored
            // validation results and the flag for showing a missing document-type mapping in the
            // work item's state.
            this.FireRemoveMessagesInQualityWindow("DKO10046");
            this.WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
            this.WorkItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping"] = false;
        }

        /// <summary>
        /// Creates a tooltipp for the reference number
        /// </summary>
        /// <param name="referenceNumber">the reference number</param>
        /// <returns>the tooltip</returns>
        private string CreateTooltippForReferenceNumber(IAktenzeichen referenceNumber)
        {
            // Builds "number, label: value, …" from the non-empty fields of the record. A null
            // record gives an empty string. The final step removes the comma before the last
            // trailing space. Example: number "R-1", Description "Invoices", Responsible "Team A"
            // gives "R-1, Bezeichnung: Invoices, Erlediger: Team A " with one trailing space.
            var retVal = new StringBuilder();
            if (referenceNumber != null)
            {
                retVal.Append(referenceNumber.ReferenceNumber);
                retVal.Append(", ");
                if (!String.IsNullOrEmpty(referenceNumber.Description))
                {
                    retVal.Append("Bezeichnung: ");
                    retVal.Append(referenceNumber.Description);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.Responsible))
                {
                    retVal.Append("Erlediger: ");
                    retVal.Append(referenceNumber.Responsible);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.DefaultOrdner))
                {
                    retVal.Append("Vorbel.: Ordner: ");
                    retVal.Append(referenceNumber.DefaultOrdner);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.DefaultRegister))
                {
                    retVal.Append("Vorbel.: Register: ");
                    retVal.Append(referenceNumber.DefaultRegister);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.DefaultPersonNumber))
                {
                    retVal.Append("Vorbel.: Person (Kennnummer): ");
                    retVal.Append(referenceNumber.DefaultPersonNumber);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.DefaultPersonShortname))
                {
                    retVal.Append("Vorbel.: Person (Kurzname): ");
                    retVal.Append(referenceNumber.DefaultPersonShortname);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.Area))
                {
                    retVal.Append("Bereich: ");
                    retVal.Append(referenceNumber.Area);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.AreaNumber))
                {
                    retVal.Append("Bereich-Nr.: ");
                    retVal.Append(referenceNumber.AreaNumber);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.Year))
                {
                    retVal.Append("Jahr: ");
                    retVal.Append(referenceNumber.Year);
                    retVal.Append(", ");
                }

                if (!String.IsNullOrEmpty(referenceNumber.AdditionalInformation))
                {
                    retVal.Append("Zusatz: ");
                    retVal.Append(referenceNumber.AdditionalInformation);
                }

                if (retVal.Length > 1 && retVal[retVal.Length - 2] == ',')
                {
                    retVal.Remove(retVal.Length - 2, 1);
                }
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Reads the selected reference number.
        /// </summary>
        private void ReadSelectedReferenceNumber()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // An empty ID reads nothing and leaves the record null. The property is then given
                // the record's own ReferenceNumber, or null when no record was found, which can
                // re-enter the SelectedReferenceNumber setter.
                var aktenzeichenId = SelectedReferenceNumber;
                IAktenzeichen aktenzeichen = null;
                if (!string.IsNullOrEmpty(aktenzeichenId))
                {
                    aktenzeichen = this.DmsDataAccess.ReadReferenceNumberById(aktenzeichenId);
                }

                if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                {
                    Tracer.Verbose(Namespace.TraceCategory, "ReadSelectedReferenceNumber {0}", aktenzeichen != null ? aktenzeichen.ReferenceNumber : string.Empty);
                }

                this.SelectedReferenceNumberObject = aktenzeichen;
                this.SelectedReferenceNumber = aktenzeichen != null ? aktenzeichen.ReferenceNumber : null;
            }
        }

        /// <summary>
        /// Reads selected reference number from the given full list.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="list">The list.</param>
        /// <returns>the reference number</returns>
        private IAktenzeichen GetSelectedReferenceNumber(string selectedItem, IList<IAktenzeichen> list)
        {
            // Matches by the ReferenceNumber text with exact, case-sensitive equality and returns
            // the first hit, or null for an empty key or a null list.
            IAktenzeichen retVal = null;
            if (!string.IsNullOrEmpty(selectedItem) && list != null)
            {
                retVal = list.FirstOrDefault(r => r.ReferenceNumber == selectedItem);
            }

            return retVal;
        }

        /// <summary>
        /// Reads the selected person from the given full list.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="list">The list.</param>
        /// <returns>the selected person</returns>
        private IPerson GetSelectedPerson(string selectedItem, IList<IPerson> list)
        {
            // Matches by exact ID and returns the first hit. An empty ID or a null list gives
            // null, which the Dfl dialog receives as no preselection.
            IPerson retVal = null;
            if (!string.IsNullOrEmpty(selectedItem) && list != null)
            {
                retVal = list.FirstOrDefault(p => selectedItem == p.ID);
            }

            return retVal;
        }

        /// <summary>
        /// Reads the selected person from the given full list.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="list">The list.</param>
        /// <returns>the selected person</returns>
        private IEreignis GetSelectedOccasion(string selectedItem, IList<IEreignis> list)
        {
            // Same exact-ID lookup, over occasions.
            IEreignis retVal = null;
            if (!string.IsNullOrEmpty(selectedItem) && list != null)
            {
                retVal = list.FirstOrDefault(p => selectedItem == p.ID);
            }

            return retVal;
        }

        /// <summary>
        /// Reads the selected person from the given full list.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="list">The list.</param>
        /// <returns>the selected person</returns>
        private ILehrgang GetSelectedCourseOfLecture(string selectedItem, IList<ILehrgang> list)
        {
            // Same exact-ID lookup, over the active courses.
            ILehrgang retVal = null;
            if (!string.IsNullOrEmpty(selectedItem) && list != null)
            {
                retVal = list.FirstOrDefault(p => selectedItem == p.ID);
            }

            return retVal;
        }
    }
}
