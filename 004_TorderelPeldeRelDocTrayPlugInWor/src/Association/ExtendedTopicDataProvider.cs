/*
 * Keeps a narrowed, bindable copy of the subject rule list in step with the area, folder and
 * register picked in the mask. The full list is read once through the DMS data access and cached.
 * RefreshTopicRulesFiltered builds the selection from it and merges the result into the one
 * BindingList instance that TopicRulesFiltered hands out. It remembers the last filter key in
 * TopicRulesFilter, so a repeat call with the same ids does nothing. Setting SelectedTopicRule
 * puts that rule back into the filtered list if a filter dropped it, and every refresh keeps the
 * current selection. SuspendFilterTopicRules turns the refresh off entirely.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association
{
    /// <summary>
    /// Data provider for short term data from the DMS module. Providing the data for some fields of the extended topic mask.
    /// </summary>
    public class ExtendedTopicDataProvider
    {
        /// <summary>
        /// FilteredDataList containing the values for the list field in the  extended topic mask.
        /// </summary>
        private BindingList<IBetreffKnigge> _topicRulesFiltered;
        /// <summary>
        /// DataList containing the values for the list field in the  extended topic mask.
        /// </summary>
        private IList<IBetreffKnigge> _topicRules;

        /// <summary>
        /// Holds the ID of the chosen rule. It is written only through SelectedTopicRule, so the
        /// filtered list is checked on each change.
        /// </summary>
        private string _selectedTopicRule;

        /// <summary>
        /// Key of the last applied filter, in the form "area|folder|register". The start value has
        /// no '|', so it never equals a real key and the first unsuspended refresh always filters.
        /// Setting any other value forces the next refresh to run.
        /// </summary>
        public string TopicRulesFilter { get; set; } = "not filtered";

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks><para>This constructor is only needed for the binding in forms designer of Visual Studio.</para></remarks>
        private ExtendedTopicDataProvider()
        { }
        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="dmsDataAccess">Interface to query data from DMS module.</param>
        public ExtendedTopicDataProvider(IDmsDataAccess dmsDataAccess)
        {
            // Only this constructor sets the data access, and TopicRules reads through it on first
            // use.
            DmsDataAccess = dmsDataAccess;
        }
        /// <summary>
        /// Interface to query data from DMS module.
        /// </summary>
        private IDmsDataAccess DmsDataAccess { get; }

        /// <summary>
        /// While true, RefreshTopicRulesFiltered returns at once and leaves both the list and
        /// TopicRulesFilter untouched.
        /// </summary>
        public Boolean SuspendFilterTopicRules { get; set; }

        /// <summary>
        /// Null until RefreshTopicRulesFiltered has run once. After that the same instance is kept
        /// and changed in place.
        /// </summary>
        public BindingList<IBetreffKnigge> TopicRulesFiltered => _topicRulesFiltered;

        /// <summary>
        /// Property for selected entry.
        /// </summary>
        public String SelectedTopicRule
        {
            get { return _selectedTopicRule; }
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Guard method errors.")]
            set
            {
                // Only a real change triggers the check, so setting the same ID again does
                // nothing.
                if (_selectedTopicRule != value)
                {
                    _selectedTopicRule = value;
                    // Puts the rule back into the filtered list if the current filter had dropped
                    // it. Before the list exists this does nothing.
                    EnsureSelectedTopicRuleInFilteredList(_selectedTopicRule);
                }
            }
        }

        /// <summary>
        /// List of known book article. Die Property gibt ein Liste mit bekannten Buchungspositionen zurück.
        /// </summary>
        public IList<IBetreffKnigge> TopicRules => _topicRules ?? (_topicRules = DmsDataAccess.ReadBetreffKnigge());

        /// <summary>
        /// Aktualisiert die Liste von Buchungspositionen, welche zu den aktuell selektierten Bereich, Ordner und Register passt.
        /// </summary>
        /// <param name="maskPresentation">Liste, welche den Buchungspositionen anzeigt.</param>
        /// <param name="suspendWhileRefreshingIndexData">Soll das aktuallisieren der Buchungspositionen unterdrückt werden?</param>
        /// <param name="selectedBereichId">Selektierte Bereich.</param>
        /// <param name="selectedOrdnerId">Selektierte Ordner.</param>
        /// <param name="selectedRegisterId">Selektierte Register.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Error accordingly handled.")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Torderel.Framework.Diagnostics.Tracer.Warning(System.String,System.String,System.Object[])", Justification = "Must not be localized.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object,System.Object)", Justification = "Must not be localized.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "Must not be localized.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ArgumentMayBeNull")]
        public void RefreshTopicRulesFiltered(AssociationMaskPresentation maskPresentation, bool suspendWhileRefreshingIndexData, String selectedBereichId, String selectedOrdnerId, String selectedRegisterId)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, maskPresentation, suspendWhileRefreshingIndexData, selectedBereichId, selectedOrdnerId, selectedRegisterId))
            {
                if (SuspendFilterTopicRules)
                {
                    return;
                }

                // During an index data refresh the list is only created, unfiltered, if it doesn't
                // exist yet. TopicRulesFilter stays unchanged, so the next normal call still
                // filters.
                if (suspendWhileRefreshingIndexData)
                {
                    if (_topicRulesFiltered == null)
                    {
                        // TopicRules caches only a non-null read, so a null result means the data
                        // access is asked again on each access.
                        if (TopicRules == null)
                        {
                            // With no source data an empty list is still created, so
                            // TopicRulesFiltered is no longer null.
                            _topicRulesFiltered = new BindingList<IBetreffKnigge>();
                            return;
                        }
                        // The copy is needed because a BindingList wraps the list it is given.
                        // Without it, later removals and additions on the bound list would change
                        // TopicRules itself.
                        IList<IBetreffKnigge> entryListOpenFiles = new List<IBetreffKnigge>(TopicRules);
                        _topicRulesFiltered = new BindingList<IBetreffKnigge>(entryListOpenFiles);
                    }
                    return;
                }

                // Remember filter so we can see if only selection changed.
                String filter = string.Format("{0}|{1}|{2}", selectedBereichId, selectedOrdnerId, selectedRegisterId);
                // Same area, folder and register as last time (compared ignoring case), so there
                // is nothing to do. Null ids are formatted as empty text: area "10", folder "3"
                // and no register give "10|3|".
                if (String.Compare(TopicRulesFilter, filter, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    Tracer.Verbose(Namespace.TraceCategory, "RefreshTopicRulesFiltered: not filtered filter:{0}", new String[] { filter });
                    return;
                }

                // A null source gives an empty array, so the loop adds nothing and the filtered
                // list ends up empty.
                Object[] objArr = TopicRules?.ToArray() ?? new Object[0];
                // Selected fields of current files.
                String selectedTopic = SelectedTopicRule;

                List<IBetreffKnigge> newEntryList = new List<IBetreffKnigge>(objArr.Length);
                // Set when the selected rule is found by an exact, case-sensitive match. Later it
                // decides whether the mask is told to refresh its selection.
                IBetreffKnigge selObj = null;
                // Each rule is checked from area down to register. At any level, an empty
                // selection or a rule value that is empty or "0" keeps the rule without looking
                // further. Example with selection 10|3|7: area 0 is kept, area 12 is dropped, area
                // 10 with no folder is kept, 10/3/8 is dropped and 10/3/7 is kept.
                foreach (IBetreffKnigge obj in objArr)
                {
                    if (String.IsNullOrWhiteSpace(obj.ID))
                    {    // Always add first empty dummy entry.
                        newEntryList.Add(obj);
                    }
                    else if (String.CompareOrdinal(obj.ID, selectedTopic) == 0)
                    {    // Always add selected topic rule.
                        newEntryList.Add(obj);
                        selObj = obj;
                    }
                    else
                    {
                        String finArea = obj.Area_ID;
                        // Always add entry with no area.
                        if (String.IsNullOrWhiteSpace(selectedBereichId) || String.IsNullOrWhiteSpace(finArea) || String.Compare(finArea, "0", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            newEntryList.Add(obj);
                            continue;
                        }

                        if (String.Compare(finArea, selectedBereichId, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            continue;
                        }

                        String finFolder = obj.Folder_ID;
                        if (String.IsNullOrWhiteSpace(selectedOrdnerId) || String.IsNullOrWhiteSpace(finFolder) || String.Compare(finFolder, "0", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            newEntryList.Add(obj);
                            continue;
                        }

                        if (String.Compare(finFolder, selectedOrdnerId, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            continue;
                        }

                        String finRegister = obj.Register_ID;
                        // At the last level a matching register also keeps the rule, so there is
                        // no further step.
                        if (String.IsNullOrWhiteSpace(selectedRegisterId) || String.IsNullOrWhiteSpace(finRegister) || String.Compare(finRegister, "0", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(finRegister, selectedRegisterId, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            newEntryList.Add(obj);
                        }
                    }
                }

                // On the first run the filtered list is built from scratch.
                if (_topicRulesFiltered == null)
                {
                    _topicRulesFiltered = new BindingList<IBetreffKnigge>(newEntryList);
                    // Events are off while the selection is checked and turned back on before one
                    // ResetBindings, so listeners see a single reset.
                    _topicRulesFiltered.RaiseListChangedEvents = false;
                    // If the selected ID is not in the new list, the mask's selection is cleared.
                    // On this path selObj is not used.
                    if (maskPresentation != null && selectedTopic != null && _topicRulesFiltered.All(r => r.ID != selectedTopic))
                    {
                        maskPresentation.SelectedTopicRule = null;
                        Tracer.Warning(Namespace.TraceCategory, "RefreshTopicRulesFiltered: selectedTopic not in filtered list.");
                    }
                    _topicRulesFiltered.RaiseListChangedEvents = true;
                    _topicRulesFiltered.ResetBindings();
                    Tracer.Verbose(Namespace.TraceCategory, "RefreshTopicRulesFiltered: New list created.");
                }
                else
                {
                    Hashtable filteredEntryHash;
                    // For an existing list the result is merged in place rather than replaced, so
                    // anything holding TopicRulesFiltered keeps the same instance. Events are held
                    // back until the single ResetBindings below.
                    _topicRulesFiltered.RaiseListChangedEvents = false;
                    // Make cache of new entry list.
                    filteredEntryHash = new Hashtable();
                    // Hashtable.Add throws on a duplicate or null key, so each ID in the new list
                    // must be unique and non-null here.
                    foreach (IBetreffKnigge newEntry in newEntryList)
                    {
                        filteredEntryHash.Add(newEntry.ID, newEntry);
                    }
                    // Delete all entries from existing entry list, that not match filters.
                    foreach (IBetreffKnigge existingItem in _topicRulesFiltered.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.ID)).ToList())
                    {
                        _topicRulesFiltered.Remove(existingItem);
                    }
                    // Add all new entries to existing entry list.
                    filteredEntryHash.Clear();
                    // Removal runs first and then additions, so surviving rules keep their order
                    // and new rules go to the end. Example: existing A,B,C with new A,C,D gives
                    // A,C after removal, then A,C,D. New D,A gives A, then A,D.
                    foreach (IBetreffKnigge selectedItem in _topicRulesFiltered)
                    {
                        filteredEntryHash.Add(selectedItem.ID, selectedItem);
                    }
                    foreach (IBetreffKnigge newEntry in newEntryList.Where(newEntry => !filteredEntryHash.ContainsKey(newEntry.ID)))
                    {
                        _topicRulesFiltered.Add(newEntry);
                    }
                    // Clears the mask's selection when the selected ID did not survive. The
                    // comparison is case-sensitive.
                    if (maskPresentation != null && selectedTopic != null && _topicRulesFiltered.All(r => r.ID != selectedTopic))
                    {
                        maskPresentation.SelectedTopicRule = null;
                        Tracer.Warning(Namespace.TraceCategory, "RefreshTopicRulesFiltered: selectedTopic not in filtered list.");
                    }

                    _topicRulesFiltered.RaiseListChangedEvents = true;
                    _topicRulesFiltered.ResetBindings();
                    // The mask re-raises its selection change only when the selected rule was
                    // found in the source list.
                    if (selObj != null && maskPresentation != null)
                    {
                        maskPresentation.RefreshSelectedTopicRuleFirePropertyChanged();
                    }
                    Tracer.Verbose(Namespace.TraceCategory, "RefreshTopicRulesFiltered: Existing list filtered.");
                }
                // Remember filter so we can see if only selection changed.
                TopicRulesFilter = filter;
                // The key is stored only after a full filter pass. The early exits above never
                // change it.
                Tracer.Verbose(Namespace.TraceCategory, "RefreshTopicRulesFiltered: Set new filter:{0}.", filter);
            }
        }

        /// <summary>
        /// Stellt sicher, dass in der Liste mit gefilterten Buchungspositionen die übergebene Bucheungsposition enthalten ist.
        /// </summary>
         /// <param name="selectedTopicRule">Selektierter Eintrag.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Guard method errors.")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Torderel.Framework.Diagnostics.Tracer.Warning(System.String,System.String,System.Object[])")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object,System.Object)", Justification = "Must not be localized.")]
        private void EnsureSelectedTopicRuleInFilteredList(String selectedTopicRule)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, selectedTopicRule))
            {
                // With no selection there is nothing to ensure.
                if (String.IsNullOrEmpty(selectedTopicRule))
                {
                    return;
                }
                if (TopicRules == null)
                {
                    return;
                }
                // Before the first refresh there is no list. The refresh itself always keeps the
                // selected rule, so nothing is lost.
                if (_topicRulesFiltered == null)
                {
                    return;
                }
                Boolean found = false;
                // The match here ignores case, unlike the exact match used when filtering.
                foreach (IBetreffKnigge entry in _topicRulesFiltered)
                {
                    if (String.Compare(entry.ID, selectedTopicRule, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    Boolean found2 = false;
                    foreach (IBetreffKnigge entry in TopicRules)
                    {
                        if (String.Compare(entry.ID, selectedTopicRule, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // The rule is appended at the end with list events on, so bound
                            // controls get an item-added notice.
                            _topicRulesFiltered.Add(entry);
                            Tracer.Verbose(Namespace.TraceCategory, $"EnsureSelectedTopicRuleInFilteredList: Add selectedTopicRule to filtered list: {selectedTopicRule}.");
                            found2 = true;
                            break;
                        }
                    }
                    if (!found2)
                    {
                        // For an unknown ID the list is left as it is and only a warning is
                        // written.
                        Tracer.Warning(Namespace.TraceCategory, $"EnsureSelectedTopicRuleInFilteredList: SelectedTopicRule not found in list of all topics: {selectedTopicRule}.");
                    }
                }
            }
        }
    }
}
