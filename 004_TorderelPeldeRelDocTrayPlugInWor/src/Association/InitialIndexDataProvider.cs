/*
 * Works out the start values of the filing mask and keeps each one once found. Author and area
 * come from the logged-in user, found through the access controller; client comes from a stored
 * preset or else from a two-entry client list. Document status and priority are picked by their
 * description text. Each getter caches its result in a field: null means not yet worked out and
 * String.Empty means nothing was found, so a failed lookup is not repeated. A null input list
 * leaves the field null, so a later call tries again. FilterAreaForCurrentUser narrows the
 * caller's area list in place, at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association
{
    /// <summary>
    /// Data provider for long term data. Provides the initial values for the fields of the mask.
    /// </summary>
    public class InitialIndexDataProvider
    {
        /// <summary>
        /// WorkItem property
        /// </summary>
        private WorkItem _workItem;


        #region ProviderVariables: Member
        /// <summary>
        /// InitialDmsAuthorId variable for InitialDmsAuthorId provider
        /// </summary>
        private String _initialDmsAuthorId;

        /// <summary>
        /// InitialAreaId variable for InitialAreaId provider
        /// </summary>
        private String _initialAreaId;

        /// <summary>
        /// InitialClientId variable for InitialClientId provider
        /// </summary>
        private String _initialClientId;

        /// <summary>
        /// InitialDocumentStatusId variable for InitialDocumentStatusId provider
        /// </summary>
        private String _initialDocumentStatusId;

        /// <summary>
        /// InitialPrioritaetId variable for InitialPrioritaetId provider
        /// </summary>
        private String _initialPrioritaetId;

        /// <summary>
        /// Flag indicates, that area list has been filtered.
        /// </summary>
        private Boolean _areaForCurrentUserFiltered;

        /// <summary>
        /// Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.IDmsDataAccess instance for DmsDataAccess provider
        /// </summary>
        private IDmsDataAccess _dmsDataAccess;

        /// <summary>
        /// ISaperionAccessController instance for saperionAccessController provider
        /// </summary>
        private ISaperionAccessController _saperionAccessController;

        /// <summary>
        /// IMessageManager instance for MessageManager provider
        /// </summary>
        private IMessageManager _messageManager;
        #endregion

        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="workItem">WorkItem of plug-in.</param>
        public InitialIndexDataProvider(WorkItem workItem)
        {
            // Services are not resolved here. Each is fetched from this work item on first use.
            WorkItem = workItem;
        }

        /// <summary>
        ///  WorkItem.
        /// </summary>
        private WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        /// <summary>
        /// Resolved lazily from the work item's services and kept for later calls. The two
        /// properties below follow the same pattern.
        /// </summary>
        private IMessageManager MessageManager => _messageManager ?? (_messageManager = WorkItem.Services.Get<IMessageManager>(true));

        private IDmsDataAccess DmsDataAccess => _dmsDataAccess ?? (_dmsDataAccess = WorkItem.Services.Get<IDmsDataAccess>(true));

        private ISaperionAccessController SaperionAccessController => _saperionAccessController ?? (_saperionAccessController = WorkItem.Services.Get<ISaperionAccessController>(true));

        /// <summary>
        /// Provides the initial value for the user to use in DMS database. Provides the user's id.
        /// </summary>
        /// <returns>Initial value as string.</returns>
        public String GetInitialDmsAuthorId()
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                // Null means not yet known. If no user is logged in, the lookup returns null and
                // the next call tries again.
                if (_initialDmsAuthorId == null)
                {
                    _initialDmsAuthorId = GetCurrentDmsUserId();
                }
                Tracer.SetMethodReturnValue(methodTrace, _initialDmsAuthorId);
                return _initialDmsAuthorId;
            }
        }
        /// <summary>
        /// Provides the initial value for the client to use in DMS database. Provides the client's id.
        /// </summary>
        /// <param name="clients">List of mandant objects.</param>
        /// <returns>Initial value as string.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Error accordingly handled.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        public String GetInitialClientId(IList<IMandant> clients)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                // A null list leaves the field null, so a later call with a list can still fill
                // it.
                if (_initialClientId == null && clients != null)
                {
                    // Set to empty first, so the result is cached even when neither source yields
                    // an ID.
                    _initialClientId = String.Empty;
                    IMandantBoVorbelegung mandatBo = DmsDataAccess.ReadMandantBoVorbelegung();
                    // A stored client preset that has an ID wins over the list.
                    if (mandatBo != null && !String.IsNullOrEmpty(mandatBo.ID))
                    {
                        _initialClientId = mandatBo.ID;
                    }
                    else
                    {
                        IMandant requestedClient = null;
                        // Only a list of exactly two entries is used, taking the first with both
                        // Number and ID set. Example: an entry with an empty ID and one with ID
                        // "5" and Number "001" give "5". Three clients leave the value empty.
                        if (clients.Count == 2)
                        {
                            foreach (IMandant client in clients)
                            {
                                if (!String.IsNullOrEmpty(client.Number) && !String.IsNullOrEmpty(client.ID))
                                {
                                    requestedClient = client;
                                    break;
                                }
                            }
                        }
                        if (requestedClient != null)
                        {
                            _initialClientId = requestedClient.ID;
                        }
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, _initialClientId);
                return _initialClientId;
            }
        }

        /// <summary>
        /// Provides the initial value for the document status. Provides the status id.
        /// </summary>
        /// <param name="documentStatus">List of document status objects.</param>
        /// <returns>Initial value as string.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        public String GetInitialDocumentStatusId(IList<IDocumentStatus> documentStatus)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                if (_initialDocumentStatusId == null && documentStatus != null)
                {
                    // Exact, case-sensitive match on the description, and the first match wins.
                    IDocumentStatus presetDocumentStatus = documentStatus.FirstOrDefault(d => d.Description == "offen");
                    if (presetDocumentStatus != null)
                    {
                        _initialDocumentStatusId = presetDocumentStatus.ID;
                    }
                    else
                    {
                        // No match is cached as empty, so the list is not searched again.
                        _initialDocumentStatusId = String.Empty;
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, _initialDocumentStatusId);
                return _initialDocumentStatusId;
            }
        }

        /// <summary>
        /// Provides the initial value for the document urgency. Provides the urgency id.
        /// </summary>
        /// <param name="priorities">List of urgency objects.</param>
        /// <returns>Initial value as string.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        public String GetInitialPrioritaetId(IList<IPrioritaet> priorities)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                if (_initialPrioritaetId == null && priorities != null)
                {
                    // Same rule as for the status: exact, case-sensitive description match, first
                    // match wins, and empty is cached when none matches.
                    IPrioritaet presetPrioritaet = priorities.FirstOrDefault(d => d.Description == "Normal");
                    if (presetPrioritaet != null)
                    {
                        _initialPrioritaetId = presetPrioritaet.ID;
                    }
                    else
                    {
                        _initialPrioritaetId = String.Empty;
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, _initialPrioritaetId);
                return _initialPrioritaetId;
            }
        }

        /// <summary>
        /// Provides the initial value for the area. Provides the area id.
        /// </summary>
        /// <param name="areas">List of area objects.</param>
        /// <param name="dmsUsers">List of user objects.</param>
        /// <returns>Initial value as string.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Error accordingly handled.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        public String GetInitialArea(IList<IBereich> areas, IList<IBenutzer> dmsUsers)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                if (_initialAreaId == null && areas != null)
                {
                    // The user's own area comes first. This lookup returns empty, never null, so
                    // after this call the value is cached either way.
                    _initialAreaId = GetInitialAreaIdFromCurrentUser(dmsUsers);
                    if (String.IsNullOrEmpty(_initialAreaId))
                    {
                        IBereich requestedArea = null;
                        // The fallback works as for clients: only a two-entry list is used, taking
                        // the first area that has both a DMS description and an ID.
                        if (areas.Count == 2)
                        {
                            foreach (IBereich area in areas)
                            {
                                if (!String.IsNullOrEmpty(area.Description_Dms) && !String.IsNullOrEmpty(area.ID))
                                {
                                    requestedArea = area;
                                    break;
                                }
                            }
                        }
                        if (requestedArea != null)
                        {
                            // Replaces the empty result from the user lookup, so the list area is
                            // what gets cached.
                            _initialAreaId = requestedArea.ID;
                            Tracer.Verbose(Namespace.TraceCategory, "GetInitialArea: From area: AreaID={0}", _initialAreaId);
                        }
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, _initialAreaId);
                return _initialAreaId;
            }
        }

        /// <summary>
        /// Provides the initial value for the area. Provides the area id.
        /// </summary>
        /// <param name="dmsUsers">List of user objects.</param>
        /// <returns>Initial value as string.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Error accordingly handled.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        public String GetInitialAreaIdFromCurrentUser(IList<IBenutzer> dmsUsers)
        {
            // Not cached, so every call asks for the current user again.
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                // Empty is the result for no user, no list, no matching user or a user without an
                // area.
                String areaId = String.Empty;
                String userid = GetCurrentDmsUserId();
                if (!String.IsNullOrEmpty(userid) && dmsUsers != null)
                {
                    // Exact, case-sensitive ID match, and the first match wins.
                    IBenutzer selectedUser = dmsUsers.FirstOrDefault(b => b.ID == userid);
                    if (selectedUser != null && !String.IsNullOrEmpty(selectedUser.ID))
                    {
                        if (!String.IsNullOrEmpty(selectedUser.AreaID))
                        {
                            areaId = selectedUser.AreaID;
                            Tracer.Verbose(Namespace.TraceCategory, "GetInitialAreaIdFromCurrentUser: UserID={0};AreaID={1}", userid, areaId);
                        }
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, areaId);
                return areaId;
            }
        }

        /// <summary>
        /// Filter out area list, that current user have no area.
        /// </summary>
        /// <param name="areaList">List of area objects.</param>
        /// <param name="dmsUsers">List of user objects.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Error accordingly handled.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        public void FilterAreaForCurrentUser(IList<IBereich> areaList, IList<IBenutzer> dmsUsers)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                // Runs at most once per instance after a list has been passed. Later calls only
                // trace.
                if (_areaForCurrentUserFiltered)
                {
                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                        Tracer.Verbose(Namespace.TraceCategory, "FilterAreaForCurrentUser: Areas already filtered for User.");
                    return;
                }

                if (areaList != null)
                {
                    String areaId = GetInitialAreaIdFromCurrentUser(dmsUsers);
                    // If the user has no area, the list is left untouched, but the flag is still
                    // set below.
                    if (!String.IsNullOrEmpty(areaId))
                    {
                        // Keeps entries with an empty ID plus those with the user's area.
                        IList<IBereich> filteredAreas = new List<IBereich>(2);
                        foreach (IBereich area in areaList)
                        {
                            if (String.IsNullOrEmpty(area.ID))
                            {
                                filteredAreas.Add(area);
                            }
                            else if (area.ID == areaId)
                            {
                                filteredAreas.Add(area);
                                Tracer.Verbose(Namespace.TraceCategory, "FilterAreaForCurrentUser: Area found. AreaID={0}", areaId);
                            }
                        }
                        // The caller's list is replaced only when exactly two entries remain.
                        // Example: areas "", "1", "2", "3" with user area "2" leave "", "2", and
                        // the list becomes those two. With no empty-ID entry only one remains and
                        // the list stays unchanged.
                        if (filteredAreas.Count == 2)
                        {    // If only two top areas, show it without selection...
                            // Clear and re-add change the caller's list object itself, so anything
                            // holding it sees the narrowed list.
                            areaList.Clear();
                            foreach (IBereich area in filteredAreas)
                            {
                                areaList.Add(area);
                            }
                            Tracer.Verbose(Namespace.TraceCategory, "FilterAreaForCurrentUser: Areas filtered for User.");
                        }
                    }
                    else
                    {
                        Tracer.Verbose(Namespace.TraceCategory, "FilterAreaForCurrentUser: No Area found for User.");
                    }
                    // Set even when nothing was filtered, so a later call won't retry. A null list
                    // leaves it unset.
                    _areaForCurrentUserFiltered = true;
                }
            }
        }

        /// <summary>
        /// Provides the initial value for the document date.
        /// </summary>
        /// <returns>Initial value as date.</returns>
        public DateTime GetInitialDocumentDate()
        {
            // Local date with the time part at midnight. It is not cached, so it follows the
            // clock.
            return DateTime.Now.Date;
        }

        /// <summary>
        /// First calls the controller's wait-for-login helper, then returns the current user's ID
        /// as text, or null when IsUserLogged is false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Appropriate exception type thrown.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Data.DataException.#ctor(System.String)", Justification = "Localized.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Error accordingly handled.")]
        private String GetCurrentDmsUserId()
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory))
            {
                // The work item is passed only if it is a UIWorkItem; otherwise null is passed.
                ISaperionAccessControllerExtension.WaitForLogInAndShowMessage(SaperionAccessController, MessageManager, WorkItem as UIWorkItem);
                String result = null;
                if (SaperionAccessController.IsUserLogged)
                {
                    result = SaperionAccessController.CurrentUserID.ToString();
                }
                Tracer.SetMethodReturnValue(methodTrace, result);
                return result;
            }
        }
    }
}
