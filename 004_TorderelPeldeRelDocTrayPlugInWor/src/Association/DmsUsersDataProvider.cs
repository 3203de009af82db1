/*
 * Keeps the full DMS user list, read once from the data access on first use, and a bindable view
 * of it limited to the selected area. RefreshDmsUsersFiltered builds or updates that view, records
 * the area as the new filter key, then calls RefreshSelectedNoticeUsers to drop chosen notice
 * users who left the view and pass the rest to the mask presentation.
 * SetSelectedNoticeUsersFromString matches names against the full list and hands the result to
 * SetSelectedNoticeUsers, which rebuilds the sorted, semicolon-terminated name string and reports
 * whether it changed. Because the filter key starts as "not filtered", the first unsuspended
 * refresh with a real area rebuilds the view.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;

    using Framework.Diagnostics;

    using PeldeRel.DocTrayPlugIn.Data.Dms;

    #endregion

    /// <summary>
    /// Class to provide all DMS Users.
    /// </summary>
    public class DmsUsersDataProvider
    {
        #region Constants

        /// <summary> Separator for additional index data notice users</summary>
        private const char IndexDataSeparatorNoticeUsers = ';';

        #endregion

        #region Fields

        /// <summary>
        /// Stores the complete list of DMS users.
        /// </summary>
        private IList<IBenutzer> _dmsUsers;

        /// <summary>
        /// Stores the complete-list of DMS users filtered.
        /// </summary>
        private BindingList<IBenutzer> _dmsUsersFiltered;

        /// <summary>
        /// Stores the current filter.
        /// </summary>
        public string DmsUsersFilter { get; set; } = "not filtered";

        /// <summary>
        /// Stores the current selected NoticeUsers.
        /// </summary>
        private IList<IIdentifier> _selectedNoticeUsers;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsUsersDataProvider"/> class.
        /// </summary>
        private DmsUsersDataProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsUsersDataProvider"/> class.
        /// </summary>
        /// <param name="dmsDataAccess">
        /// The DMS data access.
        /// </param>
        public DmsUsersDataProvider(IDmsDataAccess dmsDataAccess)
        {
            // Users are not read here; the first access to DmsUsers calls ReadBoBenutzer.
            DmsDataAccess = dmsDataAccess;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the DMS data access.
        /// </summary>
        private IDmsDataAccess DmsDataAccess { get; }

        /// <summary>
        /// Gets or sets a value indicating whether suspend filter notice users.
        /// </summary>
        public bool SuspendFilterDmsUsers { get; set; }
        #endregion

        #region Members

        /// <summary>
        /// Refreshes the list of DMS users filtered for the specified DMS_area id.
        /// </summary>
        /// <param name="maskPresentation"> The mask presentation. </param>
        /// <param name="suspendWhileRefreshingIndexData">
        /// Indicates whether the fiter is to be suspendend.
        /// </param>
        /// <param name="selectedBereichId">Selected search target</param>
        public void RefreshDmsUsersFiltered(
            AssociationMaskPresentation maskPresentation,
            bool suspendWhileRefreshingIndexData,
            string selectedBereichId)
        {
            using (
                Tracer.TraceMethod(
                    Level.Verbose,
                    Namespace.TraceCategory,
                    this,
                    new object[] { maskPresentation, suspendWhileRefreshingIndexData, selectedBereichId }))
            {
                // Returns before anything is touched: the view, the filter key and the notice
                // users stay as they were, and the view may still be null.
                if (this.SuspendFilterDmsUsers)
                {
                    // prevent refresh, if this is not to be done.
                    return;
                }

                // In this mode the method only makes sure a view exists, filled with all users.
                // DmsUsersFilter is not updated, so the next normal call sees a changed key and
                // then filters this list in place through the update branch.
                if (suspendWhileRefreshingIndexData)
                {
                    // prevent refresh, if this is not to be done.
                    if (this._dmsUsersFiltered == null)
                    {
                        if (this.DmsUsers != null)
                        {
                            // Copied because a BindingList wraps the list it is given; without the
                            // copy, later Remove and Add calls on the view would change the cached
                            // full list.
                            IList<IBenutzer> filteredList = new List<IBenutzer>(this.DmsUsers);

                            this._dmsUsersFiltered = new BindingList<IBenutzer>(filteredList);
                        }
                        else
                        {
                            // An empty list instead of null, so bound controls always get a list.
                            this._dmsUsersFiltered = new BindingList<IBenutzer>();
                        }
                    }

                    // no changes
                    return;
                }

                // calculated filter value
                string calculatedFilter = $"{selectedBereichId}";

                // filter has not changed, all is fine here.
                if (string.Compare(this.DmsUsersFilter, calculatedFilter, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The key is selectedBereichId itself, and interpolation turns null into "",
                    // so null and "" count as the same filter. The comparison ignores case, so
                    // "a1" after "A1" is treated as unchanged.
                    Tracer.Verbose(Namespace.TraceCategory, "RefreshDmsUsersFiltered: not filtered filter:{0}", calculatedFilter);

                    // no changes
                    return;
                }

                // we have to recreate the list.
                IList<IBenutzer> unfiltered = this.DmsUsers ?? new List<IBenutzer>(0);

                // new entry for filtered values
                IList<IBenutzer> filteredEntries = new List<IBenutzer>(unfiltered.Count);

                // create data for filteredEntries
                foreach (IBenutzer newEntry in unfiltered)
                {
                    // Users without an ID are kept whatever area is selected.
                    if (String.IsNullOrWhiteSpace(newEntry.ID))
                    {
                        // don't filter Entries without ID
                        filteredEntries.Add(newEntry);
                        continue;
                    }

                    string entryAreaId = newEntry.AreaID;

                    // A user is kept when no area is selected, when the user has no area, or when
                    // the areas match ignoring case. With area "10" selected, users with area "10"
                    // or "" stay and a user with "20" is dropped.
                    if (string.IsNullOrWhiteSpace(selectedBereichId)
                        || string.IsNullOrWhiteSpace(entryAreaId)
                        || string.Compare(entryAreaId, selectedBereichId, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // only some entries are to be filtered
                        filteredEntries.Add(newEntry);
                    }
                }

                // remember selected item to find it later if put on top.
                string selectedDmsUser = this.SelectedDmsUser;

                // refresh or initialize packages
                if (this._dmsUsersFiltered == null)
                {
                    // fill datalist without data selectors, this is fastest!
                    this._dmsUsersFiltered = new BindingList<IBenutzer>(filteredEntries);
                    // Notifications are switched off while the selection is checked and then
                    // turned back on, so the ResetBindings call below sends bound controls a
                    // single reset.
                    this._dmsUsersFiltered.RaiseListChangedEvents = false;

                    // correct selected for new filter
                    if (maskPresentation != null
                        && selectedDmsUser != null
                        && this._dmsUsersFiltered.All(r => r.ID != selectedDmsUser))
                    {
                        // selected item is is not in the new list! remove selection!
                        maskPresentation.SelectedDmsUser = null;
                        Tracer.Verbose(Namespace.TraceCategory, "RefreshDmsUsersFiltered: selectedDmsUser not in filteredlist.");
                    }

                    this._dmsUsersFiltered.RaiseListChangedEvents = true;
                    this._dmsUsersFiltered.ResetBindings();

                    Tracer.Verbose(Namespace.TraceCategory, "RefreshDmsUsersFiltered: New list created.");
                }
                else
                {
                    // update is complex because all items will be removed and
                    // added again even if they are present in both lists (because they have not changed).
                    // => avoid!

                    this._dmsUsersFiltered.RaiseListChangedEvents = false;

                    // create entry lists starts with null to make all others faster.
                    // cleared and re-used for performance.
                    Hashtable filteredEntryHash = new Hashtable();
                    // Users without an ID are keyed by their instance; a repeated ID keeps the
                    // last entry.
                    foreach (IBenutzer filteredEntry in filteredEntries)
                    {
                        filteredEntryHash[(object)filteredEntry.ID ?? filteredEntry] = filteredEntry;
                    }

                    // remove all existing items not matching filter
                    foreach (IBenutzer existingItemToRemove in this._dmsUsersFiltered.Where(
                        existingItem => !filteredEntryHash.ContainsKey((object)existingItem.ID ?? existingItem)).ToList())
                    {
                        // The ToList snapshot taken before this loop allows removing from the view
                        // while iterating. Users that stay keep their instance and position in the
                        // view.
                        this._dmsUsersFiltered.Remove(existingItemToRemove);
                    }

                    // create entry lists starts with null to make all others faster.
                    // cleared and re-used for performance.
                    filteredEntryHash.Clear();
                    // The hash is rebuilt from the survivors so only missing users get added, and
                    // they go at the end. From {A, B, C} with new entries {B, C, D}, A is removed
                    // and D appended, giving {B, C, D} in that order rather than in the order of
                    // the full list.
                    foreach (IBenutzer existingItem in this._dmsUsersFiltered)
                    {
                        filteredEntryHash[(object)existingItem.ID ?? existingItem] = existingItem;
                    }

                    // add all new entries not fitting existing data
                    foreach (IBenutzer newEntry in filteredEntries.Where(
                        newEntry => !filteredEntryHash.ContainsKey((object)newEntry.ID ?? newEntry)))
                    {
                        // only add existing datatypes.
                        this._dmsUsersFiltered.Add(newEntry);
                    }

                    // correct selected for new filter
                    if (maskPresentation != null
                        && selectedDmsUser != null
                        && this._dmsUsersFiltered.All(r => r.ID != selectedDmsUser))
                    {
                        // selected item is is not in the new list! remove selection!
                        maskPresentation.SelectedDmsUser = null;
                        Tracer.Verbose(Namespace.TraceCategory, "RefreshDmsUsersFiltered: SelectedDmsUser not in filteredlist.");
                    }

                    this._dmsUsersFiltered.RaiseListChangedEvents = true;
                    // One reset notification replaces the separate removal and addition events
                    // suppressed above.
                    this._dmsUsersFiltered.ResetBindings();

                    Tracer.Verbose(Namespace.TraceCategory, "RefreshDmsUsersFiltered: Existing list filtered.");
                }

                // remember new filter
                this.DmsUsersFilter = calculatedFilter;
                // From here on an identical area makes the next call return early.
                Tracer.Verbose(Namespace.TraceCategory, "RefreshDmsUsersFiltered: Set new filter:{0}.", calculatedFilter);

                // Notice users are pruned only after a real rebuild; the suspended and
                // unchanged-filter paths return before this.
                this.RefreshSelectedNoticeUsers(maskPresentation, this._dmsUsersFiltered);
            }
        }

        /// <summary>
        /// Gets or sets the selected DmsUser.
        /// </summary>
        public string SelectedDmsUser { get; set; }

        /// <summary>
        /// Geht the selected NoticeUsers.
        /// </summary>
        /// <returns>
        /// The <see cref="IList{IIdentifier}"/>.
        /// </returns>
        public IList<IIdentifier> GetSelectedNoticeUsers()
        {
            // Created on demand so callers always get a list. The live field is returned, so
            // changes made through it alter the selection without updating
            // SelectedNoticeUsersAsString.
            if (this._selectedNoticeUsers == null)
            {
                this._selectedNoticeUsers = new List<IIdentifier>();
            }

            return this._selectedNoticeUsers;
        }

        /// <summary>
        /// Gets the selected NoticeUsers as List.
        /// </summary>
        /// <returns>
        /// The <see cref="IList{IBenutzer}"/>.
        /// </returns>
        public IList<IBenutzer> GetSelectedNoticeUsersAsList()
        {
            IList<IBenutzer> retVal = new List<IBenutzer>();

            foreach (IIdentifier identifier in this.GetSelectedNoticeUsers())
            {
                // Identifiers that are not IBenutzer are skipped.
                if (identifier is IBenutzer user)
                {
                    retVal.Add(user);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the selected NoticeUsers as String.
        /// </summary>
        public string SelectedNoticeUsersAsString { get; private set; }

        /// <summary>
        /// Sets the selected NoticeUsers depending on a String.
        /// </summary>
        /// <param name="selectedNoticeUsers">
        /// The selected NoticeUsers string.
        /// </param>
        /// <param name="hasChanged">
        /// Is <c>true</c> if the value has actually changed; <c>false</c> otherwise.
        /// </param>
        public void SetSelectedNoticeUsersFromString(string selectedNoticeUsers, out bool hasChanged)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { selectedNoticeUsers }))
            {
                var newSelection = new List<IIdentifier>();
                // Reading DmsUsers can trigger the first load of the full list.
                var allNoticeUsers = this.DmsUsers ?? new List<IBenutzer>(0);

                // to users, not in the loaded list are excluded.
                // the list of selected users might even be empty
                if (!string.IsNullOrEmpty(selectedNoticeUsers))
                {
                    // Strings built by SetSelectedNoticeUsers end in ';', so "A;B;" splits into
                    // "A", "B" and an empty last part, which the check below skips.
                    var noticeUserNames = selectedNoticeUsers.Split(IndexDataSeparatorNoticeUsers);

                    foreach (string noticeUserName in noticeUserNames)
                    {
                        // Trimmed so " B " matches a user whose trimmed Longname is "B".
                        string longName = noticeUserName.Trim();

                        if (!string.IsNullOrEmpty(longName) && (longName.Length > 0))
                        {
                            IBenutzer existingUser = null;

                            // Linear search where the first match ignoring case wins, so when two
                            // users have names differing only in case, the one earlier in the list
                            // is chosen.
                            foreach (var user in allNoticeUsers)
                            {
                                string userLongName = user.Longname;

                                if (!string.IsNullOrEmpty(userLongName))
                                {
                                    userLongName = userLongName.Trim();

                                    if (userLongName.Length > 0
                                        && string.Compare(longName, userLongName, StringComparison.OrdinalIgnoreCase)
                                        == 0)
                                    {
                                        existingUser = user;
                                        break;
                                    }
                                }
                            }

                            if (existingUser != null)
                            {
                                // user found => add as selected
                                newSelection.Add(existingUser);
                            }
                            else
                            {
                                // Unknown names are dropped from the new selection, so they do not
                                // survive into the rebuilt string.
                                Tracer.Warning(
                                    Namespace.TraceCategory,
                                    "SetSelectedNoticeUsersFromString: NoticeUsers: Name:{0} does not exist!",
                                    noticeUserName);
                            }
                        }
                    }
                }

                // A null or empty string ends here with an empty selection, which yields an empty
                // name string.
                this.SetSelectedNoticeUsers(newSelection, out hasChanged);
            }
        }

        /// <summary>
        /// Sets the selected NoticeUsers.
        /// </summary>
        /// <param name="value">
        /// The value to be set.
        /// </param>
        /// <param name="hasChanged">
        /// Is <c>true</c> if the value has actually changed; <c>false</c> otherwise.
        /// </param>
        public void SetSelectedNoticeUsers(IList<IIdentifier> value, out bool hasChanged)
        {
            hasChanged = false;
            // The list is stored as given, including null or entries that are not users; only the
            // string below is filtered.
            this._selectedNoticeUsers = value;

        // this always has to be recalculated
            StringBuilder noticeUsers = new StringBuilder();

            string newStringValue;
            if (this._selectedNoticeUsers != null && this._selectedNoticeUsers.Any())
            {
                var selectedNoticeUsers = new List<IBenutzer>(this._selectedNoticeUsers.Count);

                // check selected Users are actualle users DmsUsers entities(to avoid cached instances)
                foreach (var noticeUser in this._selectedNoticeUsers)
                {
                    IBenutzer noticeUserInstance = noticeUser as IBenutzer;

                    // Entries that are not IBenutzer or have no ID stay in the list but are left
                    // out of the string.
                    if (noticeUserInstance != null && !string.IsNullOrEmpty(noticeUserInstance.ID))
                    {
                        selectedNoticeUsers.Add(noticeUserInstance);
                    }
                }

                // ordering!
                foreach (IBenutzer selectedNoticeUser in
                    selectedNoticeUsers.OrderBy(selectedUser => selectedUser.Longname))
                {
                    // Names are ordered by Longname with the default comparer and each is followed
                    // by ';', so a selection of "B" and "A" becomes "A;B;".
                    noticeUsers.Append(selectedNoticeUser.Longname);
                    noticeUsers.Append(';');
                }
            }

            // An empty or null selection gives "".
            newStringValue = noticeUsers.ToString();

            // set value only if value has changed
            if (string.Compare(this.SelectedNoticeUsersAsString, newStringValue, StringComparison.OrdinalIgnoreCase) != 0)
            {
                // The comparison ignores case, so a string differing only in case keeps the old
                // value and reports no change. The property starts as null, so the first call,
                // even with an empty selection, sets "" and reports a change.
                this.SelectedNoticeUsersAsString = newStringValue;
                hasChanged = true;
            }
        }

        /// <summary>
        /// Returns the complete list of DMS users .
        /// </summary>
        /// <returns>
        /// The <see cref="IList{IBenutzer}"/>.
        /// </returns>
        public IList<IBenutzer> DmsUsers
        {
            // Loaded once and cached; if the read returns null, the next access reads again.
            get { return this._dmsUsers ?? (this._dmsUsers = this.DmsDataAccess.ReadBoBenutzer()); }
        }

        /// <summary>
        /// Returns the complete list of DMS users filtered.
        /// </summary>
        /// <returns>
        /// The <see cref="BindingList{IBenutzer}"/>.
        /// </returns>
        public BindingList<IBenutzer> DmsUsersFiltered => this._dmsUsersFiltered;

        /// <summary>
        /// Refreshes the selected notice users.
        /// </summary>
        /// <param name="maskPresentation">
        /// The mask presentation.
        /// </param>
        /// <param name="dmsUsersFiltered">
        /// The dms users filtered.
        /// </param>
        private void RefreshSelectedNoticeUsers(AssociationMaskPresentation maskPresentation, IList<IBenutzer> dmsUsersFiltered)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, new object[] { maskPresentation, dmsUsersFiltered }))
            {
                IList<IIdentifier> idenifiedUsers = this.GetSelectedNoticeUsers();

                if (idenifiedUsers == null || !idenifiedUsers.Any())
                {
                    // nothing to do
                    return;
                }

                // As in the refresh above, users without an ID are keyed by their instance and a
                // repeated ID keeps the last entry.
                Hashtable filteredEntryHash = new Hashtable();
                foreach (IIdentifier filteredEntry in dmsUsersFiltered)
                {
                    filteredEntryHash[(object)filteredEntry.ID ?? filteredEntry] = filteredEntry;
                }

                // remove all existing items not matching filter
                foreach (IIdentifier existingItemToRemove in idenifiedUsers.Where(
                    existingItem => !filteredEntryHash.ContainsKey((object)existingItem.ID ?? existingItem)).ToList())
                {
                    // idenifiedUsers is the same live list as the field, which is why the
                    // candidates were copied with ToList before removing.
                    // SelectedNoticeUsersAsString is not rebuilt here.
                    this._selectedNoticeUsers.Remove(existingItemToRemove);
                    Tracer.Verbose(Namespace.TraceCategory, "RefreshSelectedNoticeUsers: NoticeUsers: ID:{0} removed from list.", existingItemToRemove.ID);
                }

                if (maskPresentation != null)
                {
                    // The pruned list is passed on even when nothing was removed.
                    maskPresentation.SetSelectedNoticeUsers(this._selectedNoticeUsers);
                }
            }
        }

        #endregion
    }
}
