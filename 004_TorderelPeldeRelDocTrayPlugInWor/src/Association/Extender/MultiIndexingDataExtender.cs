/*
 * Lets the user pick several persons and courses of lecture beside the single ones on the
 * association mask, and on saving files a copy of the document, or a link to it, for each entry
 * picked. A picker returns the new selection, either as a semicolon-joined ID string or as an
 * identifier list. The selection is kept as that list plus a sorted display text, and whether the
 * text is empty drives the HasSelected flags. Index data round-trips through three dictionary keys
 * and is rebuilt only from entries the presentation currently offers. Save runs persons first,
 * then courses, asks the user to confirm each list, then makes one DMS call per entry. Picking
 * more entries needs a single person or course on the main mask first, and Validate reports the
 * reverse case.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.MasterData;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.Extender
{
    /// <summary>
    /// Controller for the multi indexing data extender in the association process
    /// </summary>
    [IndexMaskExtender(typeof(MultiIndexingDataExtender), 1)]
    public sealed class MultiIndexingDataExtender : AssociationExtenderBase, IMultiIndexingDataExtender
    {
        #region private const fields
        /// <summary>
        /// Seperates the course of lecture or person ids from each other, when saving the index data
        /// </summary>
        private const char IndexDataSeparator = ';';
        #endregion
        #region private fields
        /// <summary>
        /// Filled on first use by the MessageManager property and cached there; it stays null until
        /// then, so code reads it through the property.
        /// </summary>
        private Torderel.Framework.Messages.IMessageManager _messageManager;
        private Torderel.Framework.ResourceDataModel.IResourceDataManager _resourceDataManager;
        /// <summary>
        /// Current course selection, holding the very list passed to SetSelectedCourseOfLectures.
        /// It is null until set, or until GetSelectedCourseOfLectures swaps in an empty list.
        /// Entries that are not ILehrgang stay in the list but are skipped by the display text and
        /// by saving.
        /// </summary>
        private IList<IIdentifier> _selectedCourseOfLectures;
        /// <summary>
        /// Current person selection, holding the very list passed to SetSelectedPersons. It is null
        /// until set, or until GetSelectedPersons swaps in an empty list. Entries that are not
        /// IPerson stay in the list but are skipped by the display text and by saving.
        /// </summary>
        private IList<IIdentifier> _selectedPersons;
        #endregion
        #region private properties

        /// <summary>
        /// Looks up the message service in the work item's services on the first call and returns
        /// the cached instance on every later call, so the lookup happens once per extender
        /// instance.
        /// </summary>
        internal Torderel.Framework.Messages.IMessageManager MessageManager
        {
            get
            {
                if (_messageManager == null)
                {
                    _messageManager = WorkItem.Services.Get<Torderel.Framework.Messages.IMessageManager>(true);
                }
                return _messageManager;
            }
        }

        /// <summary>
        /// Same lazy lookup and caching as MessageManager, for the resource service that supplies
        /// the item selector captions.
        /// </summary>
        internal Torderel.Framework.ResourceDataModel.IResourceDataManager ResourceDataManager
        {
            get
            {
                if (_resourceDataManager == null)
                {
                    _resourceDataManager = WorkItem.Services.Get<Torderel.Framework.ResourceDataModel.IResourceDataManager>(true);
                }
                return _resourceDataManager;
            }
        }
        #endregion


        #region constructors
        /// <summary>Initializes a new instance of the <see cref="MultiIndexingDataExtender"/> class.</summary>
        /// <param name="workItem">
        /// The work Item.
        /// </param>
        /// <param name="associationMaskPresentation">
        /// The Association Mask Presentation.
        /// </param>
        public MultiIndexingDataExtender([ServiceDependency] WorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.AssociatioMaskPresentation")] AssociationMaskPresentation associationMaskPresentation)
            : base(workItem, associationMaskPresentation) { }
        #endregion

        #region IMultiIndexingDataExtender Members
        /// <summary>
        /// None means the type was never chosen. The getter turns it into Copy, so a fresh extender
        /// reports Copy although the user chose nothing.
        /// </summary>
        MultiIndexArchiveType _multiIndexArchiveType = MultiIndexArchiveType.None;
        public MultiIndexArchiveType MultiIndexArchiveType
        {
            get
            {
                // The replacement is written straight to the field, so no change notification is
                // raised for it. Because of this step the property never reads as None.
                if (_multiIndexArchiveType == MultiIndexArchiveType.None)
                {
                    _multiIndexArchiveType = MultiIndexArchiveType.Copy;
                }
                return _multiIndexArchiveType;
            }

            set
            {
                // Notification is raised only on a real change, so setting Link twice in a row
                // fires a single event.
                if (_multiIndexArchiveType != value)
                {
                    _multiIndexArchiveType = value;
                    FirePropertyChanged("MultiIndexArchiveType");
                }
            }
        }

        string _selectedPersonsAsString = string.Empty;
        public string SelectedPersonsAsString
        {
            get { return _selectedPersonsAsString; }
            set
            {
                // The comparison is ordinal and ignores case, so a new text that differs only in
                // letter case is dropped: the old text stays and no event fires. On a real change
                // the flag is updated before the text's own notification, so listeners on the text
                // already see the current flag.
                if (string.Compare(_selectedPersonsAsString, value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    _selectedPersonsAsString = value;
                    // The flag follows the display text, not the list. A selection whose entries
                    // are all non-IPerson builds an empty text, so the flag reads false.
                    HasSelectedPersons = !string.IsNullOrEmpty(value);
                    FirePropertyChanged("SelectedPersonsAsString");
                }
            }
        }

        bool _hasSelectedPersons;
        public bool HasSelectedPersons
        {
            get { return _hasSelectedPersons; }
            // Only the SelectedPersonsAsString setter changes this flag, which keeps it in step
            // with the display text.
            private set
            {
                if (_hasSelectedPersons != value)
                {
                    _hasSelectedPersons = value;
                    FirePropertyChanged("HasSelectedPersons");
                }
            }
        }

        string _selectedCourseOfLecturesAsString = string.Empty;
        public string SelectedCourseOfLecturesAsString
        {
            get { return _selectedCourseOfLecturesAsString; }
            set
            {
                // Same ordinal, case-insensitive change check as for persons.
                // HasSelectedCourseOfLectures is set before the text notification fires.
                if (string.Compare(_selectedCourseOfLecturesAsString, value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    _selectedCourseOfLecturesAsString = value;
                    HasSelectedCourseOfLectures = !string.IsNullOrEmpty(value);
                    FirePropertyChanged("SelectedCourseOfLecturesAsString");
                }
            }
        }

        bool _hasSelectedCourseOfLectures;
        public bool HasSelectedCourseOfLectures
        {
            get { return _hasSelectedCourseOfLectures; }
            private set
            {
                if (_hasSelectedCourseOfLectures != value)
                {
                    _hasSelectedCourseOfLectures = value;
                    FirePropertyChanged("HasSelectedCourseOfLectures");
                }
            }
        }

        /// <summary>
        /// Lets the user edit the course selection in the presentation's multi browser, which takes
        /// and returns the ID string. A single course must already be chosen on the main mask;
        /// otherwise message DKO10067 is shown and the selection is left alone.
        /// </summary>
        public void MultiSelectedCourseOfLectures()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                try
                {
                    if (string.IsNullOrEmpty(AssociationMaskPresentation.SelectedCourseOfLecture))
                    {
                        MessageManager.Show(WorkItem as UIWorkItem, "DKO10067");
                        return;
                    }
                    string courseOfLectures = GetSelectedCourseOfLecturesIdString();
                    // The browser gets the current IDs joined with the separator, for example
                    // "A1;B2;", and returns the chosen ones in the same form. That form is parsed
                    // back below.
                    string courseOfLecturesSelected = AssociationMaskPresentation.BrowseCourseOfLectureMulti(courseOfLectures);
                    // only set lehrgang to null base classes in DKO, if selection has changed
                    if (string.CompareOrdinal(courseOfLectures, courseOfLecturesSelected) != 0)
                    {
                        // Reached only when the strings differ ordinally. "A1;B2;" against
                        // "B2;A1;" counts as a change although only the order moved. The new
                        // string is then matched against the courses the presentation offers.
                        SetSelectedCourseOfLecturesFromIdString(courseOfLecturesSelected);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure is logged first. Exceptions that DocTrayExceptionHelper
                    // classes as system exceptions go to the caller; all others end here in an
                    // error dialog with a fixed caption.
                    Tracer.ErrorException(Namespace.TraceCategory, ex);
                    if (DocTrayExceptionHelper.IsSystemException(ex))
                        throw;
                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
            }
        }

        /// <summary>
        /// Same precondition and error handling as MultiSelectedCourseOfLectures, but it opens the
        /// generic item selector. The selector offers the presentation's full course list,
        /// preselects the current selection and takes its three captions from the default resource
        /// set.
        /// </summary>
        public void MultiSelectedCourseOfLecturesDfl()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                try
                {
                    if (string.IsNullOrEmpty(AssociationMaskPresentation.SelectedCourseOfLecture))
                    {
                        MessageManager.Show(WorkItem as UIWorkItem, "DKO10067");
                        return;
                    }
                    IList<IIdentifier> courseOfLectures = GetSelectedCourseOfLectures();
                    // ToList builds a separate list, so the selector works on a snapshot of the
                    // presentation's courses rather than on the list itself.
                    IList<IIdentifier> coursesOfLecturesPossible = AssociationMaskPresentation.CoursesOfLectures.ToList<IIdentifier>();
                    ItemSelectorManager itemSelectorManager = new ItemSelectorManager();
                    ItemSelectorContextInfo itemSelectorContextInfo = new ItemSelectorContextInfo();
                    // Data
                    itemSelectorContextInfo.DataType = typeof(ILehrgang);
                    // The full list and the current selection are handed over separately; the
                    // selector returns the new selection as a list of identifiers.
                    itemSelectorContextInfo.SetDataList(coursesOfLecturesPossible);
                    itemSelectorContextInfo.SetCurrentSelection(courseOfLectures);
                    itemSelectorContextInfo.Title = ResourceDataManager.Get<string>("MultiIndexingDataView.CourseOfLectureBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    itemSelectorContextInfo.ExistingDataTitle = ResourceDataManager.Get<string>("MultiIndexingDataView.CourseOfLectureBrowsing.AvailableCourseOfLectures_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    itemSelectorContextInfo.SelectedDataTitle = ResourceDataManager.Get<string>("MultiIndexingDataView.CourseOfLectureBrowsing.SelectedCourseOfLecture_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    // show brower Dialog
                    IList<IIdentifier> courseOfLecturesSelected = itemSelectorManager.BrowseMultiple(WorkItem as UIWorkItem, itemSelectorContextInfo);
                    // Unlike the ID-string variant there is no change check. The returned list
                    // always becomes the stored selection, and the display text and flag are
                    // rebuilt from it.
                    SetSelectedCourseOfLectures(courseOfLecturesSelected);
                }
                catch (Exception ex)
                {
                    Tracer.ErrorException(Namespace.TraceCategory, ex);
                    if (DocTrayExceptionHelper.IsSystemException(ex))
                        throw;
                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
            }
        }

        /// <summary>
        /// Passing null clears the selection: the display text becomes empty,
        /// HasSelectedCourseOfLectures drops to false, and the next read of the list creates a
        /// fresh empty one.
        /// </summary>
        public void DeleteSelectedCourseOfLectures()
        {
            try
            {
                SetSelectedCourseOfLectures(null);
            }
            catch (Exception ex)
            {
                Tracer.ErrorException(Namespace.TraceCategory, ex);
                if (DocTrayExceptionHelper.IsSystemException(ex))
                    throw;
                ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", ex);
            }
        }

        /// <summary>
        /// Person counterpart of MultiSelectedCourseOfLectures. A single person must be chosen on
        /// the main mask, otherwise message DKO10069 is shown. The presentation's browser exchanges
        /// the semicolon-joined person IDs.
        /// </summary>
        public void MultiSelectedPersons()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                try
                {
                    if (string.IsNullOrEmpty(AssociationMaskPresentation.SelectedPerson))
                    {
                        MessageManager.Show(WorkItem as UIWorkItem, "DKO10069");
                        return;
                    }
                    var persons = GetSelectedPersonsAsIdString();
                    // Returns the chosen person IDs in the same trailing-separator form that was
                    // passed in.
                    var personsSelected = AssociationMaskPresentation.BrowsePersonsMulti(persons);
                    // only set person to null base classes in DKO, if selection has changed
                    if (string.CompareOrdinal(persons, personsSelected) != 0)
                    {
                        // Runs only on an ordinal difference, so a change in order alone, such as
                        // "P1;P2;" to "P2;P1;", still reparses the selection.
                        SetSelectedPersonsFromIdString(personsSelected);
                    }
                }
                catch (Exception ex)
                {
                    Tracer.ErrorException(Namespace.TraceCategory, ex);
                    if (DocTrayExceptionHelper.IsSystemException(ex))
                        throw;
                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
            }
        }

        /// <summary>
        /// Person counterpart of MultiSelectedCourseOfLecturesDfl: the presentation's full person
        /// list is offered in the item selector, the current selection is preselected, and the
        /// captions come from resources.
        /// </summary>
        public void MultiSelectedPersonsDfl()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                try
                {
                    if (string.IsNullOrEmpty(AssociationMaskPresentation.SelectedPerson))
                    {
                        MessageManager.Show(WorkItem as UIWorkItem, "DKO10069");
                        return;
                    }
                    ItemSelectorManager itemSelectorManager = new ItemSelectorManager();
                    IList<IIdentifier> persons = GetSelectedPersons();
                    // A separate list built by ToList, so the selector does not work on the
                    // presentation's own person list.
                    IList<IIdentifier> personsPossible = AssociationMaskPresentation.Persons.ToList<IIdentifier>();
                    // Data
                    ItemSelectorContextInfo itemSelectorContextInfo = new ItemSelectorContextInfo();
                    itemSelectorContextInfo.DataType = typeof(IPerson);
                    itemSelectorContextInfo.SetDataList(personsPossible);
                    itemSelectorContextInfo.SetCurrentSelection(persons);
                    itemSelectorContextInfo.Title = ResourceDataManager.Get<string>("MultiIndexingDataView.PersonBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    itemSelectorContextInfo.ExistingDataTitle = ResourceDataManager.Get<string>("MultiIndexingDataView.PersonBrowsing.AvailablePersons_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    itemSelectorContextInfo.SelectedDataTitle = ResourceDataManager.Get<string>("MultiIndexingDataView.PersonBrowsing.SelectedPersons_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    // show brower Dialog
                    IList<IIdentifier> personsSelected = itemSelectorManager.BrowseMultiple(WorkItem as UIWorkItem, itemSelectorContextInfo);
                    // The selector's list replaces the stored selection without comparison, and
                    // the display text and HasSelectedPersons are rebuilt from it.
                    SetSelectedPersons(personsSelected);
                }
                catch (Exception ex)
                {
                    Tracer.ErrorException(Namespace.TraceCategory, ex);
                    if (DocTrayExceptionHelper.IsSystemException(ex))
                        throw;
                    ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", ex);
                }
            }
        }

        /// <summary>
        /// Clears the person selection through SetSelectedPersons(null), which empties the display
        /// text and sets HasSelectedPersons to false.
        /// </summary>
        public void DeletePersons()
        {
            try
            {
                SetSelectedPersons(null);
            }
            catch (Exception ex)
            {
                Tracer.ErrorException(Namespace.TraceCategory, ex);
                if (DocTrayExceptionHelper.IsSystemException(ex))
                    throw;
                ExceptionInfo.ShowException(WorkItem as UIWorkItem, "Dokumentenkorb", ex);
            }
        }
        #endregion

        #region IExtender Members

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            // Fixed key, also handed to the base Validate as this extender's key.
            get { return "ProgramPart.AssociationMultiIndexingData"; }
        }

        /// <summary>
        /// Gets the type of the smart part.
        /// </summary>
        /// <value>The type of the smart part.</value>
        public Type SmartPartType
        {
            get
            {
                // Resolves the view type from its registered full name at run time. The result is
                // whatever TypeCatalog holds under that name.
                return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender.MultiIndexingDataView");
            }
        }

        /// <summary>
        /// Gets or sets the key of the configuration of the mask which is defined in the administration plugin.
        /// </summary>
        /// <value>The mask configuration key.</value>
        public string MaskConfigurationKey
        {
            get
            {
                // Constant configuration key, also used by Validate. Values given to the setter
                // are discarded, so the getter always returns this same key.
                return "77A76C7B-1BDF-4C1C-AB0A-68E288BD3FB2";
            }

            set { }
        }

        /// <summary>
        /// Sets the value of a property by a rule of the mask configuration.
        /// </summary>
        /// <param name="property">The name of the property which is to be set.</param>
        /// <param name="value">The value which is to be set.</param>
        /// <returns>
        /// true, if the value is to be set, otherwise false.
        /// </returns>
        public bool SetValueByRule(string property, object value)
        {
            // Accepts every rule-driven value for any property.
            return true;
        }

        #endregion IExtender Members

        #region IIndexMaskPresentationExtender Members

        /// <summary>
        /// Called to create a new index data filling.
        /// </summary>
        public void CreateNewIndexData()
        {
            // Resets everything for a new document: archive type Copy and both selections cleared.
            // Each step fires change events only where a value actually changes.
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                MultiIndexArchiveType = MultiIndexArchiveType.Copy;
                SetSelectedCourseOfLectures(null);
                SetSelectedPersons(null);
            }
        }

        /// <summary>
        /// Called to get the index data from the presentation which is to be stored.
        /// </summary>
        /// <returns>
        /// Dictionary with the index data to store.
        /// </returns>
        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                // Capacity three matches the three keys written below. Each helper uses Add, so
                // the dictionary must be fresh. Example result: type "Link", courses "A1;B2;",
                // persons "".
                var indexDataItems = new Dictionary<string, string>(3);
                // Writes the archive type, then the courses, then the persons. Each key is always
                // present, even when its selection is empty.
                StoreIndexDataMultiIndexArchiveType(indexDataItems);
                StoreIndexDataCourseOfLectures(indexDataItems);
                StoreIndexDataPersons(indexDataItems);
                return indexDataItems;
            }
        }

        /// <summary>
        /// Called to prepare for restoring the index data into the presentation.
        /// </summary>
        public void PrepareRestoreIndexData()
        {

        }

        /// <summary>
        /// Called to restore the index data into the presentation.
        /// </summary>
        /// <param name="indexData">Dictionary with the index data.</param>
        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, indexData))
            {
                // Keys are handled in the order the dictionary yields them. Unknown keys are
                // ignored, and a missing key leaves that part of the state unchanged.
                foreach (string key in indexData.Keys)
                {
                    switch (key)
                    {
                        case "MultiIndexingDataView.MultiIndexArchiveType":
                            // Invalid type text keeps the current type and only logs a warning.
                            RestoreIndexDataMultiIndexArchiveType(indexData[key]);
                            break;
                        case "MultiIndexingDataView.CourseOfLectures":
                            // Only IDs found in the presentation's CoursesOfLectures at this
                            // moment survive, so the course list must be loaded before restoring.
                            // Unknown IDs are dropped with a warning.
                            SetSelectedCourseOfLecturesFromIdString(indexData[key]);
                            break;
                        case "MultiIndexingDataView.Persons":
                            // Persons are matched against the presentation's Persons list under
                            // the same rule as courses.
                            SetSelectedPersonsFromIdString(indexData[key]);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Called to finish the restoring of the index data into the presentation.
        /// </summary>
        public void FinishRestoreIndexData()
        {
            //nothing to do
        }

        /// <summary>
        /// Provides the index data from the presentation to the workflow and to store it
        /// in the user defaults on a later time.
        /// </summary>
        /// <returns>
        /// Dictionary with the index data.
        /// </returns>
        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                // A new, empty dictionary on every call, so the workflow and user defaults get no
                // values from this extender.
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Called to validate the index data which are in the UI.
        /// </summary>
        /// <returns>
        /// Collection with the results of all checked rules.
        /// </returns>
        public IValidationResultCollection Validate()
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                // Runs the configured mask rules first, with ConfirmConfigurationValue as the
                // callback that keeps each preferred value. The two checks below add their results
                // to this same collection.
                IValidationResultCollection validationResultCollection = Validate(Key, MaskConfigurationKey, new ConfirmConfigurationValue(ConfirmConfigurationValue), "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.Extender.MultiIndexingData");
                #region check SelectedPerson
                // if a person is selected in AssociationMaskView.PersonEntryViewEditable, this selection does not notifiy the this 
                // MultiIndexingDataExtender!!!
                if (string.IsNullOrEmpty(AssociationMaskPresentation.SelectedPerson) && HasSelectedPersons)
                {
                    //No entry DKO10070 User should select a single person
                    IValidationResult validationResult = ValidationManager.CreateNewValidationResult("DKO10070");
                    // The result names the presentation and its SelectedPerson property as its
                    // item, so it refers to the main mask field rather than to this extender's
                    // view.
                    validationResult.ParentItem = AssociationMaskPresentation;
                    validationResult.ValidationItemName = "SelectedPerson";
                    validationResult.ValidationItemDisplayName = "SelectedPerson";
                    validationResultCollection.Add(validationResult);
                }
                #endregion
                #region check SelectedCourseOfLecture
                // if a course of lecture is selected in AssociationMaskView.EnterCourseOfLectureNumberView, this selection does not notifiy the this 
                // MultiIndexingDataExtender!!!
                if (string.IsNullOrEmpty(AssociationMaskPresentation.SelectedCourseOfLecture) && HasSelectedCourseOfLectures)
                {
                    //No entry DKO10068 User should select a single course of lecture
                    IValidationResult validationResult = ValidationManager.CreateNewValidationResult("DKO10068");
                    // Points the course result at the presentation's SelectedCourseOfLecture
                    // property, in the same way as the person check. Both results can be added
                    // together.
                    validationResult.ParentItem = AssociationMaskPresentation;
                    validationResult.ValidationItemName = "SelectedCourseOfLecture";
                    validationResult.ValidationItemDisplayName = "SelectedCourseOfLecture";
                    validationResultCollection.Add(validationResult);
                }
                #endregion
                return validationResultCollection;
            }
        }

        /// <summary>
        /// Called to save any data of the presentation extender which are missed in the sapStore->BO base classes.
        /// Called for every archived document after ALL BO base classes are saved.
        /// </summary>
        /// <param name="documentGuid">GUID of document.</param>
        /// <returns>
        /// true for correct saving.
        /// </returns>
        public bool Save(Guid documentGuid)
        {
            // Returns true when it does nothing: no presentation, a work item that is not an
            // AssociationMaskProvider, an empty list, or a declined prompt. False means at least
            // one copy or link call failed or threw. Later entries are still processed, except
            // that a system exception ends the whole save.
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, documentGuid))
            {
                bool resultOk = true;
                if (AssociationMaskPresentation == null)
                {
                    Tracer.SetMethodReturnValue(methodTrace, resultOk);
                    return resultOk;
                }
                // The provider supplies both the tag builders and the DMS access controller used
                // for each extra filing.
                AssociationMaskProvider associationMaskProvider = WorkItem as AssociationMaskProvider;
                if (associationMaskProvider == null)
                {
                    Tracer.SetMethodReturnValue(methodTrace, resultOk);
                    return resultOk;
                }
                if (MultiIndexArchiveType == MultiIndexArchiveType.None)
                {
                    Tracer.SetMethodReturnValue(methodTrace, resultOk);
                    return resultOk;
                }
                // Read once, so the confirmation prompt and the filing loop for both lists use the
                // same value.
                MultiIndexArchiveType currentMultiIndexArchiveType = MultiIndexArchiveType;
                // Persons are handled before courses, and each list gets its own confirmation, so
                // the user can accept one and decline the other. Save runs per archived document,
                // so the prompts appear again for each document.
                IList<IPerson> selectedPersons = GetSelectedPersonsAsList();
                // The && stops early: with no persons no prompt is shown and nothing is filed.
                if (selectedPersons.Count > 0 && 
                    ShowMessageMultiPersons(currentMultiIndexArchiveType, selectedPersons))
                {
                    if (!SaveMultiPersons(documentGuid, selectedPersons, associationMaskProvider, currentMultiIndexArchiveType))
                        resultOk = false;
                }
                // Only ILehrgang entries of the stored course selection take part.
                IList<ILehrgang> selectedCourseOfLectures = GetSelectedCourseOfLecturesAsList();
                if (selectedCourseOfLectures.Count > 0 &&
                    ShowMessageMultiCourseOfLectures(currentMultiIndexArchiveType, selectedCourseOfLectures))
                {
                    if (!SaveMultiCourseOfLectures(documentGuid, selectedCourseOfLectures, associationMaskProvider, currentMultiIndexArchiveType))
                        resultOk = false;
                }
                // Records the combined outcome of both lists in the trace before returning it.
                Tracer.SetMethodReturnValue(methodTrace, resultOk);
                return resultOk;
            }
        }

        /// <summary>
        /// Called to determine if there is a mask configuration for this extender.
        /// </summary>
        public void DetermineConfigurationAndVisibility()
        {

        }

        /// <summary>
        /// Callback function to confirm the controlling of a typed value.
        /// </summary>
        /// <param name="controlName">The field name of the control.</param>
        /// <param name="configuredProperty">Dictionary of configured properties specific for this control.</param>
        /// <param name="preferredValue">(Hint!) Original value of the control..</param>
        /// <returns>
        /// true for the value is conform or updated by rule, otherwise false.
        /// </returns>
        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            // Hands back the preferred value unchanged, so no configured property overrides a
            // control here.
            return preferredValue;
        }

        /// <summary>
        /// Called to confirm the display of a message.
        /// </summary>
        /// <returns>
        /// Allways true.
        /// </returns>
        public bool ConfirmMessageDisplay(Torderel.Framework.Messages.IMessageObject messageObject)
        {
            return true;
        }
        #endregion IIndexMaskPresentationExtender Members

        #region IExtender Members (IMaskConfigurationProvider)



        /// <summary>
        /// Determines whether this instance , based on an <see cref="T:System.ComponentModel.IExtenderProvider"/> instance can extend the specified extendee object that also has been provided. The base class always returns true. For further specialized governing, look at WorkItemExtendeeTypeBased, WorkItemSiteBased and WorkItemTypeBased implementations.
        /// </summary>
        /// <param name="extendee">The extendee object.</param>
        /// <param name="extenderContext">The extender context.</param>
        /// <returns>
        /// always returns true.
        /// </returns>
        public bool CanExtend(object extendee, Torderel.Framework.Extenders.IExtenderContext extenderContext)
        {
            // Accepts every extendee and context.
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [active].
        /// </summary>
        /// <value>
        ///   <c>true</c> if Extender is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            get
            {
                // Activity mirrors the base class's Visible flag; assigning IsActive changes
                // nothing.
                return Visible;
            }

            set
            {
            }
        }

        #endregion

        #region internal functions

        /// <summary>
        /// Stores the index data persons.
        /// </summary>
        /// <param name="indexDataItems">The index data items.</param>
        private void StoreIndexDataPersons(Dictionary<string, string> indexDataItems)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                // Stored as, for example, "P7;P12;" with a trailing separator. An empty selection
                // stores an empty string under the key rather than leaving the key out.
                string selectedPersonsAsIndexData = GetSelectedPersonsAsIdString();
                indexDataItems.Add("MultiIndexingDataView.Persons", selectedPersonsAsIndexData);
            }
        }

        /// <summary>
        /// Stores the index data course of lectures.
        /// </summary>
        /// <param name="indexDataItems">The index data items.</param>
        private void StoreIndexDataCourseOfLectures(Dictionary<string, string> indexDataItems)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                // Same format as for persons: course IDs in list order, each followed by the
                // separator.
                string SelectedCourseOfLecturesAsIndexData = GetSelectedCourseOfLecturesIdString();
                indexDataItems.Add("MultiIndexingDataView.CourseOfLectures", SelectedCourseOfLecturesAsIndexData);
            }
        }

        /// <summary>
        /// Stores the index data multi index archive type.
        /// </summary>
        /// <param name="indexDataItems">The index data items.</param>
        private void StoreIndexDataMultiIndexArchiveType(Dictionary<string, string> indexDataItems)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this))
            {
                // Convert.ToString writes the enum member's name, for example "Link". The property
                // never reads as None, so a new extender stores "Copy".
                indexDataItems.Add("MultiIndexingDataView.MultiIndexArchiveType", Convert.ToString(MultiIndexArchiveType));
            }
        }

        /// <summary>
        /// Restores the index data multi index archive type.
        /// </summary>
        /// <param name="selectedMultiIndexArchiveType">Type of the selected multi index archive.</param>
        private void RestoreIndexDataMultiIndexArchiveType(string selectedMultiIndexArchiveType)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, selectedMultiIndexArchiveType))
            {
                MultiIndexArchiveType multiIndexArchiveType;
                // Enum.TryParse as called here matches case-sensitively. It also accepts numeric
                // text such as "2" and sets that value even if no named member has it.
                if (Enum.TryParse<MultiIndexArchiveType>(selectedMultiIndexArchiveType, out multiIndexArchiveType))
                {
                    MultiIndexArchiveType = multiIndexArchiveType;
                }
                else
                {
                    Tracer.Warning(Namespace.TraceCategory, "RestoreIndexDataMultiIndexArchiveType: MultiIndexArchiveType: {0} is invalid enum!", selectedMultiIndexArchiveType);
                }
            }
        }

        /// <summary>
        /// Shows the confirmation message for multi persons.
        /// </summary>
        /// <param name="multiIndexArchiveType">Type of the multi index archive.</param>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        private bool ShowMessageMultiPersons(MultiIndexArchiveType multiIndexArchiveType, IList<IPerson> persons)
        {
            // Builds one "ShortID:Description" line per person, each preceded by a line break, so
            // the list starts on a new line in the message. Copy uses DKO10056 for one person and
            // DKO10055 with the count for more; Link uses DKO10058 and DKO10057. Returns true only
            // when the user answers Yes.
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, multiIndexArchiveType, persons))
            {
                bool resultOk = false;
                // Guard for direct calls; an empty list gives false and no prompt.
                if (persons.Count <= 0)
                {
                    Tracer.SetMethodReturnValue(methodTrace, resultOk);
                    return resultOk;
                }
                var personInfo = new StringBuilder();
                foreach (IPerson person in persons)
                {
                    personInfo.AppendLine();
                    personInfo.Append(person.ShortID);
                    personInfo.Append(":");
                    personInfo.Append(person.Description);
                }
                Torderel.Framework.Messages.IMessageObject msgObj = null;
                // Any type other than Copy or Link leaves msgObj null, so no prompt is shown and
                // the result is false, which means nothing is filed.
                if (multiIndexArchiveType == MultiIndexArchiveType.Copy)
                {
                    if (persons.Count == 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10056");
                        msgObj.SetTextParams(personInfo);
                    }
                    else if (persons.Count > 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10055");
                        // For several entries the message gets two parameters, the count and the
                        // list text; for one entry only the list text.
                        msgObj.SetTextParams(persons.Count, personInfo);
                    }
                }
                else if (multiIndexArchiveType == MultiIndexArchiveType.Link)
                {
                    if (persons.Count == 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10058");
                        msgObj.SetTextParams(personInfo);
                    }
                    else if (persons.Count > 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10057");
                        msgObj.SetTextParams(persons.Count, personInfo);
                    }
                }
                if (msgObj != null)
                {
                    // The wait cursor is switched off while the dialog waits for an answer and
                    // switched back on afterwards for the filing that follows.
                    HourGlassWaitCursor.Enabled = false;
                    Torderel.Framework.Messages.MessageResult userResult = MessageManager.Show<Torderel.Framework.Messages.MessageResult>(WorkItem as UIWorkItem, msgObj);
                    HourGlassWaitCursor.Enabled = true;
                    // Only Yes counts. No, Cancel or closing the dialog all return false.
                    if (userResult == Torderel.Framework.Messages.MessageResult.Yes)
                    {
                        resultOk = true;
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, resultOk);
                return resultOk;
            }
        }

        /// <summary>
        /// Saves the multi persons.
        /// </summary>
        /// <param name="documentGuid">The document unique identifier.</param>
        /// <param name="persons">The persons.</param>
        /// <param name="associationMaskProvider">The association mask provider.</param>
        /// <param name="multiIndexArchiveType">Type of the multi index archive.</param>
        /// <returns></returns>
        private bool SaveMultiPersons(Guid documentGuid, IList<IPerson> persons, AssociationMaskProvider associationMaskProvider, MultiIndexArchiveType multiIndexArchiveType)
        {
            // Files one extra entry per person: a fresh tag set from SetPerson goes with the
            // document GUID to the copy or link call. A false return or an exception sets the
            // result to false and shows DKO10064 for copy or DKO10063 for link, naming that
            // person, then moves on. With two persons where the first copy fails, the second is
            // still tried and false is returned.
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, documentGuid, persons, associationMaskProvider, multiIndexArchiveType))
            {
                bool resultOk = true;
                foreach (IPerson person in persons)
                {
                    // A null entry is skipped without affecting the result.
                    if (person == null)
                        continue;

                    // A new dictionary for each person, so tags from one entry never carry into
                    // the next.
                    var tags = new Dictionary<string, string>();
                    associationMaskProvider.SetPerson(tags, person);

                    if (multiIndexArchiveType == MultiIndexArchiveType.Copy)
                    {
                        try
                        {
                            // The document GUID goes in as its default string form; the call's
                            // bool result is the only failure signal checked besides exceptions.
                            if (!associationMaskProvider.SaperionAccessController.CopyDocumentBo(documentGuid.ToString(), string.Empty, tags))
                            {
                                resultOk = false;
                                ShowMessageSaveFailed(person, "DKO10064");
                            }
                        }
                        catch (Exception ex)
                        {
                            resultOk = false;
                            Tracer.Error(Namespace.TraceCategory, "Es konnte keine Kopie des Dokuments zur Person: Kennummer = '{0}' Kurzname = '{1}' erstellt werden!", person.ShortID, person.Description);
                            Tracer.ErrorException(Namespace.TraceCategory, ex);
                            ShowMessageSaveFailed(person, "DKO10064", ex.Message);
                            // Logged and shown to the user before it is rethrown, so a system
                            // exception still ends the loop and the caller's save.
                            if (DocTrayExceptionHelper.IsSystemException(ex))
                                throw;
                        }
                        // Skips the Link branch, so each entry is either copied or linked, never
                        // both.
                        continue;
                    }

                    if (multiIndexArchiveType == MultiIndexArchiveType.Link)
                    {
                        try
                        {
                            // The same tag set and GUID form as the copy call, but a link is
                            // created instead of a copy.
                            if (!associationMaskProvider.SaperionAccessController.CreateDocumentLinkBo(documentGuid.ToString(), string.Empty, tags))
                            {
                                resultOk = false;
                                ShowMessageSaveFailed(person, "DKO10063");
                            }

                        }
                        catch (Exception ex)
                        {
                            resultOk = false;
                            Tracer.Error(Namespace.TraceCategory, "Es konnte kein Link des Dokuments zur Person: Kennummer = '{0}' Kurzname = '{1}' erstellt werden!", person.ShortID, person.Description);
                            Tracer.ErrorException(Namespace.TraceCategory, ex);
                            ShowMessageSaveFailed(person, "DKO10063", ex.Message);
                            if (DocTrayExceptionHelper.IsSystemException(ex))
                                throw;
                        }
                    }
                }
                return resultOk;
            }
        }

        /// <summary>
        /// Shows the confirmation message for multi course of lectures.
        /// </summary>
        /// <param name="multiIndexArchiveType">Type of the multi index archive.</param>
        /// <param name="lehrgangs">The lehrgangs.</param>
        /// <returns></returns>
        private bool ShowMessageMultiCourseOfLectures(MultiIndexArchiveType multiIndexArchiveType, IList<ILehrgang> lehrgangs)
        {
            // Course counterpart of ShowMessageMultiPersons with the same list format and Yes-only
            // result. Copy uses DKO10060 for one course and DKO10059 with the count for more; Link
            // uses DKO10062 and DKO10061.
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, multiIndexArchiveType, lehrgangs))
            {
                bool resultOk = false;
                if (lehrgangs.Count <= 0)
                {
                    Tracer.SetMethodReturnValue(methodTrace, resultOk);
                    return resultOk;
                }
                var lehrgangInfo = new StringBuilder();
                foreach (ILehrgang lehrgang in lehrgangs)
                {
                    lehrgangInfo.AppendLine();
                    lehrgangInfo.Append(lehrgang.ShortID);
                    lehrgangInfo.Append(":");
                    lehrgangInfo.Append(lehrgang.Description);
                }
                Torderel.Framework.Messages.IMessageObject msgObj = null;
                // Archive types other than Copy and Link choose no message, so false is returned
                // and no course is filed.
                if (multiIndexArchiveType == MultiIndexArchiveType.Copy)
                {
                    if (lehrgangs.Count == 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10060");
                        msgObj.SetTextParams(lehrgangInfo);
                    }
                    else if (lehrgangs.Count > 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10059");
                        msgObj.SetTextParams(lehrgangs.Count, lehrgangInfo);
                    }
                }
                else if (multiIndexArchiveType == MultiIndexArchiveType.Link)
                {
                    if (lehrgangs.Count == 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10062");
                        msgObj.SetTextParams(lehrgangInfo);
                    }
                    else if (lehrgangs.Count > 1)
                    {
                        msgObj = MessageManager.GetMessageObject("DKO10061");
                        msgObj.SetTextParams(lehrgangs.Count, lehrgangInfo);
                    }
                }
                if (msgObj != null)
                {
                    HourGlassWaitCursor.Enabled = false;
                    // The wait cursor stays off only while the user answers, as in the person
                    // prompt.
                    Torderel.Framework.Messages.MessageResult userResult = MessageManager.Show<Torderel.Framework.Messages.MessageResult>(WorkItem as UIWorkItem, msgObj);
                    HourGlassWaitCursor.Enabled = true;
                    if (userResult == Torderel.Framework.Messages.MessageResult.Yes)
                    {
                        resultOk = true;
                    }
                }
                Tracer.SetMethodReturnValue(methodTrace, resultOk);
                return resultOk;
            }
        }

        /// <summary>
        /// Saves the multi course of lectures.
        /// </summary>
        /// <param name="documentGuid">The document unique identifier.</param>
        /// <param name="lehrgangs">The course of lectures.</param>
        /// <param name="associationMaskProvider">The association mask provider.</param>
        /// <param name="multiIndexArchiveType">Type of the multi index archive.</param>
        /// <returns></returns>
        private bool SaveMultiCourseOfLectures(Guid documentGuid, IList<ILehrgang> lehrgangs, AssociationMaskProvider associationMaskProvider, MultiIndexArchiveType multiIndexArchiveType)
        {
            // Course counterpart of SaveMultiPersons: tags come from SetLehrgang. Failures show
            // DKO10066 for copy and DKO10065 for link, and the remaining courses are still
            // processed unless a system exception is rethrown.
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, documentGuid, lehrgangs, associationMaskProvider, multiIndexArchiveType))
            {
                bool resultOk = true;
                foreach (ILehrgang lehrgang in lehrgangs)
                {
                    if (lehrgang == null)
                        continue;

                    var tags = new Dictionary<string, string>();
                    // A new tag set per course, filled from that course only.
                    associationMaskProvider.SetLehrgang(tags, lehrgang);

                    if (multiIndexArchiveType == MultiIndexArchiveType.Copy)
                    {
                        try
                        {
                            // A false return marks the save as failed but leaves the loop running
                            // for the next course.
                            if (!associationMaskProvider.SaperionAccessController.CopyDocumentBo(documentGuid.ToString(), string.Empty, tags))
                            {
                                resultOk = false;
                                ShowMessageSaveFailed(lehrgang, "DKO10066");
                            }
                        }
                        catch (Exception ex)
                        {
                            resultOk = false;
                            // The trace names the course by ID and ShortID, while the user message
                            // uses ShortID and Description.
                            Tracer.Error(Namespace.TraceCategory, "Es konnte keine Kopie des Dokuments zum Lehrgang: ID = '{0}' Kurzname = '{1}' erstellt werden!", lehrgang.ID, lehrgang.ShortID);
                            Tracer.ErrorException(Namespace.TraceCategory, ex);
                            ShowMessageSaveFailed(lehrgang, "DKO10066", ex.Message);
                            if (DocTrayExceptionHelper.IsSystemException(ex))
                                throw;
                        }
                        continue;
                    }

                    if (multiIndexArchiveType == MultiIndexArchiveType.Link)
                    {
                        try
                        {
                            if (!associationMaskProvider.SaperionAccessController.CreateDocumentLinkBo(documentGuid.ToString(), string.Empty, tags))
                            {
                                resultOk = false;
                                ShowMessageSaveFailed(lehrgang, "DKO10065");
                            }
                        }
                        catch (Exception ex)
                        {
                            resultOk = false;
                            Tracer.Error(Namespace.TraceCategory, "Es konnte kein Link des Dokuments zum Lehrgang: ID = '{0}' Kurzname = '{1}' erstellt werden!", lehrgang.ID, lehrgang.ShortID);
                            Tracer.ErrorException(Namespace.TraceCategory, ex);
                            ShowMessageSaveFailed(lehrgang, "DKO10065", ex.Message);
                            if (DocTrayExceptionHelper.IsSystemException(ex))
                                throw;
                        }
                    }
                }
                return resultOk;
            }
        }

        /// <summary>
        /// Fills the message with three parameters: ShortID, Description and an optional extra
        /// text. A non-empty extra text gets a leading line break so it appears on its own line.
        /// Returns silently for a null course, an empty key, or when no message object comes back.
        /// </summary>
        private void ShowMessageSaveFailed(ILehrgang lehrgang, string messageKey, string additionalErrorText = "")
        {
            if (lehrgang == null)
                return;
            if (string.IsNullOrEmpty(messageKey))
                return;
            var msgObj = MessageManager.GetMessageObject(messageKey);
            if (msgObj != null)
            {
                // The wait cursor is switched off so the error dialog can take input.
                HourGlassWaitCursor.Enabled = false;
                if (!string.IsNullOrEmpty(additionalErrorText))
                    additionalErrorText = Environment.NewLine + additionalErrorText;
                msgObj.SetTextParams(new object[] { lehrgang.ShortID, lehrgang.Description, additionalErrorText });
                MessageManager.Show(WorkItem as UIWorkItem, msgObj);
                HourGlassWaitCursor.Enabled = true;
            }
        }

        /// <summary>
        /// Person overload of the failure message, with the same three parameters and the same
        /// silent returns on null person, empty key or missing message object.
        /// </summary>
        private void ShowMessageSaveFailed(IPerson person, string messageKey, string additionalErrorText = "")
        {
            if (person == null)
                return;
            if (string.IsNullOrEmpty(messageKey))
                return;
            var msgObj = MessageManager.GetMessageObject(messageKey);
            if (msgObj != null)
            {
                HourGlassWaitCursor.Enabled = false;
                if (!string.IsNullOrEmpty(additionalErrorText))
                    additionalErrorText = Environment.NewLine + additionalErrorText;
                msgObj.SetTextParams(new object[] { person.ShortID, person.Description, additionalErrorText });
                MessageManager.Show(WorkItem as UIWorkItem, msgObj);
                HourGlassWaitCursor.Enabled = true;
            }
        }

        /// <summary>
        /// Returns a new list holding only the ILehrgang entries; changing it does not touch the
        /// stored selection.
        /// </summary>
        private IList<ILehrgang> GetSelectedCourseOfLecturesAsList()
        {
            IList<ILehrgang> lehrgangs = new List<ILehrgang>();
            foreach (IIdentifier courseOfLecture in GetSelectedCourseOfLectures())
            {
                ILehrgang lehrgang = courseOfLecture as ILehrgang;
                if (lehrgang != null)
                    lehrgangs.Add(lehrgang);
            }
            return lehrgangs;
        }

        /// <summary>
        /// Parses "A1;B2;" into "A1", "B2" and an empty piece. The empty piece is skipped, and each
        /// ID is looked up by exact, case-sensitive match in the presentation's CoursesOfLectures.
        /// A repeated ID adds the same course twice. A null or empty string gives an empty list,
        /// which clears the selection.
        /// </summary>
        private void SetSelectedCourseOfLecturesFromIdString(string selectedCourseOfLecturesIds)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, selectedCourseOfLecturesIds))
            {
                IList<IIdentifier> courseOfLectures = new List<IIdentifier>();
                IList<ILehrgang> coursesOfLecturesPossible = AssociationMaskPresentation.CoursesOfLectures;
                if (!string.IsNullOrEmpty(selectedCourseOfLecturesIds))
                {
                    // Splitting keeps empty pieces, such as the one after the trailing separator;
                    // the length check below discards them.
                    string[] ids = selectedCourseOfLecturesIds.Split(IndexDataSeparator);
                    for (int i = 0; i < ids.Length; i++)
                    {
                        string id = ids[i];
                        if (id.Length > 0)
                        {
                            ILehrgang lehrgang = coursesOfLecturesPossible.FirstOrDefault(c => id == c.ID);
                            if (lehrgang != null)
                            {
                                courseOfLectures.Add(lehrgang);
                            }
                            else
                            {
                                Tracer.Warning(Namespace.TraceCategory, "SetSelectedCourseOfLecturesFromIdString: CourseOfLecture: ID:{0} does not exist!", id);
                            }
                        }
                    }
                }
                SetSelectedCourseOfLectures(courseOfLectures);
                // The text setter fires only when the text changes, so this explicit event reaches
                // listeners after every parse even when the text stays the same.
                FirePropertyChanged("SelectedCourseOfLecturesAsString");
            }
        }

        /// <summary>
        /// Joins the stored IDs in list order, not sorted, each followed by the separator: IDs A1
        /// and B2 give "A1;B2;". Entries with a null or empty ID are left out, and an empty
        /// selection gives an empty string. The result is both the stored index data and the input
        /// to the presentation's browser.
        /// </summary>
        private string GetSelectedCourseOfLecturesIdString()
        {
            StringBuilder selectedCourseOfLecturesIds = new StringBuilder();
            IList<IIdentifier> courseOfLectures = GetSelectedCourseOfLectures();
            foreach (IIdentifier courseOfLecture in courseOfLectures)
            {
                if (string.IsNullOrEmpty(courseOfLecture.ID))
                    continue;
                selectedCourseOfLecturesIds.Append(courseOfLecture.ID).Append(IndexDataSeparator);
            }
            return selectedCourseOfLecturesIds.ToString();
        }

        /// <summary>
        /// Stores the given list as the new selection and rebuilds the display text from its
        /// ILehrgang entries, ordered by ShortID, one "ShortID:Description" line each ending with a
        /// line break. Courses K2/"Desc B" and K1/"Desc A" give "K1:Desc A" then "K2:Desc B". Null
        /// or an empty list gives an empty text, which clears HasSelectedCourseOfLectures.
        /// </summary>
        private void SetSelectedCourseOfLectures(IList<IIdentifier> value)
        {
            _selectedCourseOfLectures = value;
            StringBuilder sb = new StringBuilder();
            if (_selectedCourseOfLectures != null && _selectedCourseOfLectures.Any())
            {
                IList<ILehrgang> lehrgangs = new List<ILehrgang>(_selectedCourseOfLectures.Count);
                foreach (IIdentifier courseOfLecture in _selectedCourseOfLectures)
                {
                    ILehrgang lehrgang = courseOfLecture as ILehrgang;
                    if (lehrgang != null)
                    {
                        lehrgangs.Add(lehrgang);
                    }
                }
                // OrderBy is stable, so courses with equal ShortID keep their order from the list.
                foreach (ILehrgang lehrgang in lehrgangs.OrderBy(e => e.ShortID))
                {
                    sb.Append(lehrgang.ShortID);
                    sb.Append(":");
                    sb.Append(lehrgang.Description);
                    sb.AppendLine();
                }
            }
            SelectedCourseOfLecturesAsString = sb.ToString();
        }

        /// <summary>
        /// Never returns null: a missing list is replaced by an empty one and kept, so callers can
        /// iterate the stored selection directly.
        /// </summary>
        private IList<IIdentifier> GetSelectedCourseOfLectures()
        {
            if (_selectedCourseOfLectures == null)
            {
                _selectedCourseOfLectures = new List<IIdentifier>();
            }
            return _selectedCourseOfLectures;
        }

        /// <summary>
        /// Same parsing as for courses, matched against the presentation's Persons list. Unlike the
        /// course version, no extra notification is raised, so a parse that leaves the text
        /// unchanged fires no event.
        /// </summary>
        private void SetSelectedPersonsFromIdString(string selectedPersonIds)
        {
            using (Tracer.TraceMethod(Level.Verbose, Common.Namespace.TraceCategory, this, selectedPersonIds))
            {
                IList<IIdentifier> persons = new List<IIdentifier>();
                IList<IPerson> personsPossible = AssociationMaskPresentation.Persons;
                if (!string.IsNullOrEmpty(selectedPersonIds))
                {
                    string[] ids = selectedPersonIds.Split(IndexDataSeparator);
                    for (int i = 0; i < ids.Length; i++)
                    {
                        string id = ids[i];
                        if (id.Length > 0)
                        {
                            // Exact, case-sensitive ID match; the first person with that ID wins.
                            IPerson person = personsPossible.FirstOrDefault(p => id == p.ID);
                            if (person != null)
                            {
                                persons.Add(person);
                            }
                            else
                            {
                                Tracer.Warning(Namespace.TraceCategory, "SetSelectedPersonsFromIdString: Person: ID:{0} does not exist!", id);
                            }
                        }
                    }
                }
                SetSelectedPersons(persons);
            }
        }

        /// <summary>
        /// Stores the list as the new person selection and rebuilds the display text from its
        /// IPerson entries, sorted by ShortID, one "ShortID:Description" line each. Null or an
        /// empty list gives an empty text and sets HasSelectedPersons to false.
        /// </summary>
        private void SetSelectedPersons(IList<IIdentifier> value)
        {
            _selectedPersons = value;
            StringBuilder sb = new StringBuilder();
            if (_selectedPersons != null && _selectedPersons.Any())
            {
                IList<IPerson> persons = new List<IPerson>(_selectedPersons.Count);
                foreach (IIdentifier person in _selectedPersons)
                {
                    IPerson _person = person as IPerson;
                    if (_person != null)
                    {
                        persons.Add(_person);
                    }
                }
                foreach (IPerson person in persons.OrderBy(e => e.ShortID))
                {
                    sb.Append(person.ShortID);
                    sb.Append(":");
                    sb.Append(person.Description);
                    sb.AppendLine();
                }
            }
            SelectedPersonsAsString = sb.ToString();
        }

        /// <summary>
        /// Joins person IDs in list order with a trailing separator, for example "P7;P12;", and
        /// leaves out null or empty IDs.
        /// </summary>
        private string GetSelectedPersonsAsIdString()
        {
            IList<IIdentifier> persons = GetSelectedPersons();
            StringBuilder selectedPersonIds = new StringBuilder();
            foreach (IIdentifier person in persons)
            {
                string id = person.ID;
                if (!string.IsNullOrEmpty(id))
                {
                    selectedPersonIds.Append(id);
                    selectedPersonIds.Append(IndexDataSeparator);
                }
            }
            return selectedPersonIds.ToString();
        }

        /// <summary>
        /// Never returns null; an empty list is created and kept on first access.
        /// </summary>
        private IList<IIdentifier> GetSelectedPersons()
        {
            if (_selectedPersons == null)
            {
                _selectedPersons = new List<IIdentifier>();
            }
            return _selectedPersons;
        }

        /// <summary>
        /// Returns a new list holding only the IPerson entries, which Save uses for the prompt and
        /// the filing loop.
        /// </summary>
        private IList<IPerson> GetSelectedPersonsAsList()
        {
            IList<IPerson> persons = new List<IPerson>();
            foreach (IIdentifier person in GetSelectedPersons())
            {
                IPerson _person = person as IPerson;
                if (_person != null)
                    persons.Add(_person);
            }
            return persons;
        }
        #endregion internal functions
    }
}
