/*
 * Keeps the tax client, law file and employee selections of the controller's index-mask
 * presentation in step with their combo boxes, shows the client-difference and
 * missing-document-type tooltips, and reports user interactions. Browse buttons fetch records
 * through work-item services, merge them into the lazy-load collections behind the combos, write
 * the chosen value back to the presentation, and may raise NewClientCreated or ClientUpdated.
 * Property changes from the presentation and from the controller arrive in PropertyChangedUpdateUI
 * and ControllerPropertyChanged, which refresh combos, bindings, error display and hints. Enter
 * and leave handlers share archiveDataViewLeave, peaRelevantSender and leaveTime to raise
 * DeleteOCRMarker and to report focus changes to the controller. Both tooltips are filled with
 * parallel lists of link texts and link handlers built from resource keys.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
    using global::Torderel.Framework.Diagnostics;
    using global::Torderel.Framework.Windows.Controls;
    using global::Torderel.PeldeRel.DocTrayPlugIn.Common;
    using global::Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
    using global::Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
    using global::Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
    using global::Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsExtendedTooltip;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.ComponentModel;
    using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using Torderel.Framework.EventModel;
using Torderel.Framework.Diagnostics.RealTimeTracing;

    public partial class ArchiveDataView
    {
        /// <summary>
        /// Inserts new tax client from data and adds the client to the combo if necessary.
        /// </summary>
        /// <param name="selectedClient">The selected client.</param>
        private void InsertNewClientFromData(ITaxClient selectedClient)
        {
            // The combo's list is only changed when its DataSource is a BindingSource over an
            // SddLazyLoadCollection of IBrowseClient. Otherwise the collection steps are skipped,
            // but the client number is still written and NewClientCreated is still raised.
            BindingSource source = this.cmbTaxClient.DataSource as BindingSource;

            if (source != null)
            {
                SddLazyLoadCollection<IBrowseClient> loadCollection = source.DataSource as SddLazyLoadCollection<IBrowseClient>;

                if (loadCollection != null)
                {
                    if (selectedClient.State != ClientState.Normal)
                    {
                        // A client not in state Normal switches the collection to
                        // ClientState.OnlyExists. The combo is then given the same binding source
                        // again and reformatted, so it redraws from the changed collection before
                        // the membership check below.
                        loadCollection.SetClientState(ClientState.OnlyExists);
                        this.cmbTaxClient.DataSource = source;
                        FormatCombo(this.cmbTaxClient);
                    }

                    // All returns true for an empty collection, so an empty list always gets the
                    // client loaded. Example: with entries whose IDs are A and B, client C is
                    // loaded; client A is not, and the combo is left as it is.
                    if (loadCollection.All(entry => entry.ID != selectedClient.Id))
                    {
                        loadCollection.LoadSingleValue(selectedClient);
                        // The selection is cleared before the combo is rebound. It is set again
                        // after the rebinding, so the number then points at a row that is now in
                        // the list.
                        this.Controller.IndexMaskPresentation.SelectedClientNumber = null;
                        this.cmbTaxClient.DataSource = source;
                        FormatCombo(this.cmbTaxClient);
                    }
                }
            }

            // Runs whether or not the list was touched. The assignment always comes after any
            // rebinding above, so it refers to the refreshed rows.
            this.Controller.IndexMaskPresentation.SelectedClientNumber = (ulong)selectedClient.Number;

            // Subscribers receive the client's Guid Id, not the numeric client number written to
            // the presentation.
            this.FireNewClientCreated(selectedClient.Id);
        }

        /// <summary>
        /// Updates the client from data.
        /// </summary>
        /// <param name="selectedClient">The selected client.</param>
        private void UpdateClientFromData(ITaxClient selectedClient)
        {
            // Same rebinding sequence as InsertNewClientFromData, except that there is no state
            // switch and no membership check: the single entry is always reloaded, so changed
            // client data replace the old row.
            BindingSource source = this.cmbTaxClient.DataSource as BindingSource;

            if (source != null)
            {
                SddLazyLoadCollection<IBrowseClient> loadCollection = source.DataSource as SddLazyLoadCollection<IBrowseClient>;

                if (loadCollection != null)
                {
                    loadCollection.ReloadSingleValue(selectedClient);
                    this.Controller.IndexMaskPresentation.SelectedClientNumber = null;
                    this.cmbTaxClient.DataSource = source;
                    FormatCombo(this.cmbTaxClient);
                }
            }

            this.Controller.IndexMaskPresentation.SelectedClientNumber = (ulong)selectedClient.Number;
            // ClientUpdated is raised even when the combo had no lazy-load collection and nothing
            // was reloaded.
            this.FireClientUpdated(selectedClient.Id);
        }


        /// <summary>
        /// Handles the Click event of the btnChangeTaxClient control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnChangeTaxClientClick(object sender, EventArgs e)
        {
            // The tooltip text and links are built first because they depend on whether a client
            // is selected, on VGS availability and on whether the client-difference layer is
            // visible.
            this.SetClientDifferenceTooltipText();
            this.taxClientChangeTooltip.ShowImmediatelly(this.cmbTaxClient, DmsExtendedTooltipPosition.Under, DmsExtendedTooltipExpand.ToRight);
            this.cmbTaxClient.Focus();
        }

        /// <summary>
        /// Handles the Click event of the btnBrowseLawfile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnBrowseLawfileClick(object sender, EventArgs e)
        {
            // Runs in three steps: pick a law file, merge it into the law-file combo, then merge
            // the law file's business tax client into the client combo. Each step stops the
            // handler quietly when it gets nothing back.
            using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, sender, e))
            {
                if (this.Controller.IndexMaskPresentation == null)
                {
                    return;
                }

                Guid lawFileId = this.Controller.WorkItem.Services.Get<IPhantasyDataAccess>().Browse(this.Controller.WorkItem);

                // Guid.Empty is the value the browse service returns when no law file was chosen,
                // so nothing changes.
                if (lawFileId == Guid.Empty)
                {
                    return;
                }

                ILawFile phantasyFile = this.Controller.WorkItem.Services.Get<IPhantasyDataAccess>().ReadLawFile(lawFileId);

                if (phantasyFile == null)
                {
                    return;
                }

                // The law file is merged before its client is looked up, so SelectedLawfile is
                // already set when the client combo changes.
                this.InsertNewLawFileFromData(phantasyFile);

                ITaxClient taxClient = this.Controller.WorkItem.Services.Get<ISddDataAccess>().Find(phantasyFile.BusinessTaxClientId);

                // A law file whose BusinessTaxClientId matches no client leaves the client combo
                // as it is; the law-file selection stays in place.
                if (taxClient != null)
                {
                    this.InsertNewClientFromData(taxClient);
                }
            }
        }

        /// <summary>
        /// Inserts new law file from data.
        /// </summary>
        /// <param name="phantasyLawFile">The phantasy law file.</param>
        private void InsertNewLawFileFromData(ILawFile phantasyLawFile)
        {
            // Applies only when cmbLawfile is bound through a BindingSource over a
            // LawfileLazyLoadCollection of IBrowseLawfile. SelectedLawfile is set in every case.
            BindingSource source = this.cmbLawfile.DataSource as BindingSource;

            if (source != null)
            {
                LawfileLazyLoadCollection<IBrowseLawfile> loadCollection = source.DataSource as LawfileLazyLoadCollection<IBrowseLawfile>;

                if (loadCollection != null) 
                {
                    // A discarded law file switches the collection to LawfileState.OnlyExists, and
                    // the combo is rebound and reformatted so the change shows.
                    if (phantasyLawFile.IsDiscarded)
                    {
                        loadCollection.SetLawfileState(LawfileState.OnlyExists);
                        this.cmbLawfile.DataSource = source;
                        FormatCombo(this.cmbLawfile);
                    }

                    // IDs are compared without regard to case, so "ABC" and "abc" count as the
                    // same file. A collection that is not loaded yet is never reloaded here. A
                    // loaded one that lacks the ID reloads its whole list, not a single entry.
                    if (loadCollection.IsLoaded && loadCollection.All(entry => string.Compare(entry.ID, phantasyLawFile.Id, StringComparison.OrdinalIgnoreCase) != 0))
                    {
                        loadCollection.ReloadFullList();
                        // The selection is cleared before rebinding and set again below, so it
                        // refers to a row in the reloaded list.
                        this.Controller.IndexMaskPresentation.SelectedLawfile = null;
                        this.cmbLawfile.DataSource = source;
                        FormatCombo(this.cmbLawfile);
                    }
                }
            }

            // The ID is stored in lower case, the form later read back and parsed as a Guid in
            // CheckClientOnLawFileChanged.
            this.Controller.IndexMaskPresentation.SelectedLawfile = phantasyLawFile.Id.ToLower();
        }

        /// <summary>
        /// Handles the Click event of the btnBrowseEmployee control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnBrowseEmployeeClick(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, sender, e))
            {
                if (this.Controller.IndexMaskPresentation == null)
                {
                    return;
                }

                // Guid.Empty again means no employee was picked; a Guid that FindEmployee cannot
                // resolve also leaves SelectedEmployee unchanged.
                Guid employeeGuid = this.Controller.WorkItem.Services.Get<IEmployeeDataAccess>().Browse();

                if (employeeGuid != Guid.Empty)
                {
                    IBrowseEmployee employee = this.Controller.WorkItem.Services.Get<IEmployeeDataAccess>().FindEmployee(employeeGuid);

                    if (employee != null)
                    {
                        // The presentation holds the employee's Number, not the Guid returned by
                        // the browse dialog.
                        this.Controller.IndexMaskPresentation.SelectedEmployee = employee.Number;
                    }
                }
            }
        }
        /// <summary>
        /// Handles a property change and updates the ui
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void PropertyChangedUpdateUI(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Maps the changed property to the combo that must be refreshed, runs that property's
            // side effects, then makes sure the combo's lazy-load list holds the current value
            // before it is shown.
            using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, sender, e))
            {
                ExtendedGridComboBox extendedGridComboBox = null;
                switch (e.PropertyName)
                {
                    // A client number change also reports the "IndexMask.Client" selection to the
                    // controller.
                    case "SelectedClientNumber":
                        extendedGridComboBox = this.cmbTaxClient;

                        this.Controller.PeaRelevantSelectionChanged("IndexMask.Client");

                        break;

                    case "SelectedLawfile":
                        // A new law file can bring in its business tax client, which is set here;
                        // the law file combo is the one refreshed.
                        this.CheckClientOnLawFileChanged(sender as IIndexMaskPresentation);
                        extendedGridComboBox = this.cmbLawfile;

                        break;

                    case "ShowClientDataDifference":
                        // ShowClientDataDifference only toggles the hint and needs no combo
                        // refresh, so the method returns at the null check below.
                        this.ShowClientDataDifference(this.Controller.ShowClientDataDifference);

                        break;
                }

                if (extendedGridComboBox == null)
                {
                    return;
                }

                var gridBindingSource = extendedGridComboBox.DataSource as BindingSource;

                if (gridBindingSource != null)
                {
                    var gridDataSource = gridBindingSource.DataSource as ILazyLoadCollection;

                    if (gridDataSource != null)
                    {
                        // An unloaded list is asked for just the entry matching the presentation's
                        // current selection instead of the whole list.
                        if (!gridDataSource.IsLoaded)
                        {
                            bool loaded = false;

                            switch (e.PropertyName)
                            {
                                case "SelectedClientNumber":
                                case "SelectedLawfile":
                                    loaded = gridDataSource.LoadSingleValue(this.Controller.IndexMaskPresentation, true);
                                    break;
                            }

                            // After a successful single load the combo is rebound, each data
                            // binding re-reads its value from the source so the control shows the
                            // selection, and the combo is reformatted.
                            if (loaded)
                            {
                                if (!extendedGridComboBox.DropDownControl.AutoColumnFormatting)
                                {
                                    extendedGridComboBox.DropDownControl.AutoColumnFormatting = true;
                                }

                                extendedGridComboBox.DataSource = gridBindingSource;

                                foreach (Binding binding in extendedGridComboBox.DataBindings)
                                {
                                    binding.ReadValue();
                                }

                                FormatCombo(extendedGridComboBox);
                            }
                        }
                        else
                        {
                            // With a loaded list, automatic column formatting is switched on and
                            // the combo rebound only once; later calls leave the combo untouched.
                            if (!extendedGridComboBox.DropDownControl.AutoColumnFormatting)
                            {
                                extendedGridComboBox.DropDownControl.AutoColumnFormatting = true;

                                extendedGridComboBox.DataSource = gridBindingSource;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the client on law file changed.
        /// </summary>
        /// <param name="indexMaskPresentation">The index mask presentation.</param>
        private void CheckClientOnLawFileChanged(IIndexMaskPresentation indexMaskPresentation)
        {
            // Nothing happens for a null presentation or an empty law-file ID.
            if (indexMaskPresentation != null && !string.IsNullOrEmpty(indexMaskPresentation.SelectedLawfile))
            {
                Guid result;

                // A law-file ID that is not a Guid is only traced as an error; the tax client
                // selection stays as it is.
                if (!Guid.TryParse(indexMaskPresentation.SelectedLawfile, out result))
                {
                    Tracer.Error(Namespace.TraceCategory, "The id for selected law file is not a guid.");

                    return;
                }

                var lawFileId = new Guid(indexMaskPresentation.SelectedLawfile);
                ILawFile phantasyFile = this.Controller.WorkItem.Services.Get<IPhantasyDataAccess>().ReadLawFile(lawFileId);

                if (phantasyFile != null)
                {
                    // The law file's business tax client goes through InsertNewClientFromData, so
                    // it is added to the combo when missing and NewClientCreated is raised.
                    ITaxClient taxClient = this.Controller.WorkItem.Services.Get<ISddDataAccess>().Find(phantasyFile.BusinessTaxClientId);

                    if (taxClient != null)
                    {
                        this.InsertNewClientFromData(taxClient);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnBrowseNoticeEmployee control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnBrowseNoticeEmployeeClick(object sender, EventArgs e)
        {
            // The current notice employees are passed in as the starting selection. The returned
            // set is then handed to RefreshSelectedNoticeEmployees on the presentation.
            var selectedNoticeEmployees = this.Controller.WorkItem.Services.Get<IEmployeeDataAccess>().BrowseMultiple(this.Controller.WorkItem, this.Controller.IndexMaskPresentation.SelectedNoticeEmployees);
            
            this.Controller.IndexMaskPresentation.RefreshSelectedNoticeEmployees(selectedNoticeEmployees);
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the optArchiveDataType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OptArchiveDataTypeSelectedItemChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the PropertyChanged event of the Controller control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The case labels are full state-key names of the controller, so only these keys
            // trigger a reaction; any other key is ignored.
            using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, sender, e))
            {
                switch (e.PropertyName)
                {
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation":
                        // A new presentation object means all control bindings must be created
                        // again against it.
                        this.SetBindings();
                        break;

                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults":
                        // Validation results are shown only when an error-provider presentation is
                        // attached.
                        if (this.ErrorProviderPresentation != null)
                        {
                            this.ErrorProviderPresentation.ShowErrors(this, this, this.Controller.ValidationResults);
                        }

                        break;

                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference":
                        this.ShowClientDataDifference(this.Controller.ShowClientDataDifference);

                        break;

                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage":
                        this.VgsMessageChanged();

                        break;

                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping":
                        this.ShowMissingDocTypeMapping(this.Controller.ShowMissingDocTypeMapping);

                        break;
                }
            }
        }

        /// <summary>
        /// Handles the RowInitialize event of the cmbAssignment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Torderel.Framework.Windows.Controls.RowInitializeEventArgs"/> instance containing the event data.</param>
        private void CmbAssignmentDropDownControlRowInitialize(object sender, RowInitializeEventArgs e)
        {
            // Rows whose first cell reads "1", with 1 formatted in the invariant culture, are
            // drawn in bold as they are initialized.
            e.CurrentRow.Bold = e.CurrentRow.GridCells[0].Text == 1.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Handles the BeforeShowDropDown event of the cmbAssignment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CmbAssignmentBeforeShowDropDown(object sender, EventArgs e)
        {
            // Applies the same bold rule as the row-initialize handler to the rows already in the
            // drop-down's selection before the list opens.
            var comboBox = sender as ExtendedGridComboBox;

            if (comboBox == null)
            {
                return;
            }

            foreach (Torderel.Framework.Windows.Controls.GridRow row in comboBox.DropDownControl.Selection.Rows)
            {
                row.Bold = row.GridCells[0].Text == 1.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Handles the BeforeShowDropDown event of the cmbTaxClient control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void CmbTaxClientBeforeShowDropDown(object sender, CancelEventArgs e)
        {
            // Without automation, the drop-down opens with no re-sorting and no bold marking.
            if (!this.Controller.IsAutomationEnabled)
            {
                return;
            }

            var comboBox = sender as ExtendedGridComboBox;

            if (comboBox == null)
            {
                return;
            }

            bool autoClientFound = false;

            foreach (Torderel.Framework.Windows.Controls.GridRow row in comboBox.DropDownControl.GetRows())
            {
                // Cell 1 holds an int value. Example: a row with value 5 is re-sorted, a row with
                // value 150 at index 20 is re-sorted, and a row with value 150 at index 250 is
                // not.
                if (((int)row.GridCells[1].Value < 100) || ((int)row.GridCells[1].Value >= 100 && row.Index < 100))
                {
                    row.RefreshSortPosition();
                }

                // Only values from 1 to 99 are bold. Example: 0 and 100 stay plain, 42 is bold and
                // marks an automatically recognized client.
                row.Bold = ((int)row.GridCells[1].Value > 0) && ((int)row.GridCells[1].Value < 100);

                autoClientFound = row.Bold || autoClientFound;
            }

            // Set the first row of the drop down view to active row if no client
            // is selected and there is one automatically recognized client.
            if ((comboBox.SelectedValue == null) && autoClientFound)
            {
                // List index 0 is taken as is; no check is made that this row is one of the bold
                // ones.
                Torderel.Framework.Windows.Controls.GridRow autoClient = comboBox.DropDownControl.GetRowWithListIndex(0);

                comboBox.DropDownControl.ActiveRow = autoClient;
            }
        }

        /// <summary>
        /// PEA relevant control: focus or value changed.
        /// </summary>
        /// <param name="sender">The source of the event. Can be cast to the specific control</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PeaRelevantControlsEnter(object sender, EventArgs e)
        {
            // Entering any of these controls deletes the OCR marker first, even when the sender
            // matches none of the cases below.
            this.FireDeleteOcrMarker();

            // The sender is matched by reference against each field, so each control reports its
            // own selection key. Year of assessment and document date are both ExtendedTextBox
            // fields and are told apart only by reference.
            if (sender as ExtendedGridComboBox == this.cmbTaxClient)
            {
                this.Controller.PeaRelevantSelectionChanged("IndexMask.Client");
            }
            else if (sender as ExtendedGridComboBox == this.cmbLawfile)
            {
                this.Controller.PeaRelevantSelectionChanged("IndexMask.Lawfile");
            }
            else if (sender as ExtendedGridComboBox == this.cmbTopicDescription)
            {
                this.Controller.PeaRelevantSelectionChanged("IndexMask.TopicRules");
            }
            else if (sender as ExtendedTextBox == this.txtYearOfAssessment)
            {
                this.Controller.PeaRelevantSelectionChanged("IndexMask.YearOfAssessment");
            }
            else if (sender as ExtendedTextBox == this.dtDocumentDate)
            {
                this.Controller.PeaRelevantSelectionChanged("IndexMask.DocumentDate");
            }
        }

        /// <summary>
        /// PEA relevant control: focus or value changed.
        /// </summary>
        /// <param name="sender">The source of the event. Can be cast to the specific control</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PeaRelevantControlsContentChanged(object sender, EventArgs e)
        {
            this.FireDeleteOcrMarker();
        }

        /// <summary>
        /// Handles the Enter event of the ArchiveDataView.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ArchiveDataViewEnter(object sender, EventArgs e)
        {
            // workaround BAG-31074
            if (this.archiveDataViewLeave)
            {
                this.archiveDataViewLeave = false;
                this.FireDeleteOcrMarker();
            }
        }

        /// <summary>
        /// PEA relevant controls leave.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PeaRelevantControlsLeave(object sender, EventArgs e)
        {
            // The sender and the time are kept so that ArchiveDataViewLeave can tell whether focus
            // left the whole view straight from this control.
            this.peaRelevantSender = sender;
            this.leaveTime = DateTime.Now;
            
            this.FireDeleteOcrMarker();
        }

        /// <summary>
        /// ArchiveDataView leave.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ArchiveDataViewLeave(object sender, EventArgs e)
        {
            this.archiveDataViewLeave = true;

            // A view Leave within 50 ms of a control Leave counts as leaving from that control.
            // Example: control leaves at t, view at t+20 ms, so the control's Enter handling is
            // replayed; at t+80 ms the stored sender is discarded.
            if (DateTime.Now - this.leaveTime >= TimeSpan.FromMilliseconds(50))
            {
                this.peaRelevantSender = null;
            }
            else
            {
                if (this.peaRelevantSender != null)
                {
                    // Replaying the Enter handler reports that control's selection key to the
                    // controller again and deletes the OCR marker.
                    this.PeaRelevantControlsEnter(this.peaRelevantSender, e);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="DeleteOCRMarker"/> event.
        /// </summary>
        private void FireDeleteOcrMarker()
        {
            // For a ZUGFeRD invoice DeleteOCRMarker is never raised, so every caller of this
            // method has no effect on such documents.
            if (this.Controller.IndexMaskPresentation.IsZugferdInvoice)
            {
                return;
            }

            // The delegate is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            EventHandler handler = this.DeleteOCRMarker;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the <see cref="NewClientCreated"/> event.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        private void FireNewClientCreated(Guid clientId)
        {
            // Same copy-then-invoke pattern; subscribers receive the client's Guid wrapped in
            // DataEventArgs.
            EventHandler<DataEventArgs<Guid>> handler = this.NewClientCreated;
            if (handler != null)
            {
                handler(this, new DataEventArgs<Guid>(clientId));
            }
        }

        /// <summary>
        /// Raises the <see cref="ClientUpdated"/> event.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        private void FireClientUpdated(Guid clientId)
        {
            EventHandler<DataEventArgs<Guid>> handler = this.ClientUpdated;
            if (handler != null)
            {
                handler(this, new DataEventArgs<Guid>(clientId));
            }
        }

        /// <summary>
        /// Set client difference tooltip text.
        /// </summary>
        private void SetClientDifferenceTooltipText()
        {
            // Tax client was not set yet.
            if (this.cmbTaxClient.SelectedItem == null)
            {
                // With no client selected the tooltip offers only the single create-new-client
                // link, with no change options.
                btnChangeTaxClient.Enabled = true;
                this.taxClientChangeTooltip.SetTooltipContent(
                    this.ResourceDataManager.Get<string>("Vgs.Message.CreateNewTaxClient_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"),
                    new List<string>() { this.ResourceDataManager.Get<string>("Vgs.Message.CreateNewTaxClient.LinkEditHostCreate_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default") },
                    new List<LinkLabelLinkClickedEventHandler>() { this.CreateNewTaxClientEditHostClick });
                return;
            }

            string text = string.Empty;
            if (this.Controller.VgsAvailable)
            {
                // Visibility of the client-difference layer picks the data-changed text over the
                // change-client text. VgsAvailable picks all options over reduced ones, which
                // matches FillLinks adding the now and later links only when VGS is available.
                text = this.layerControlClientDifference.Visible ? "Vgs.Message.ClientDataChanged.AllOptions_Text" : "Vgs.Message.ChangeTaxClient.AllOptions_Text";
            }
            else
            {
                text = this.layerControlClientDifference.Visible ? "Vgs.Message.ClientDataChanged.ReducedOptions_Text" : "Vgs.Message.ChangeTaxClient.ReducedOptions_Text";
            }

            this.ConfigureClientDifferenceToolTip(text);
        }

        /// <summary>
        /// Sets the document type tooltip text for missing doc type mapping.
        /// </summary>
        private void SetMissingDocumentTypeTooltipText()
        {
            // This literal is the fallback document-type name when the controller provides none or
            // only whitespace.
            string unknown = "unbekannt";
            if (!string.IsNullOrWhiteSpace(this.Controller.ShowMissingDocTypeMappingDocumentTypeName))
            {
                unknown = this.Controller.ShowMissingDocTypeMappingDocumentTypeName;
            }

            // \W strips every character that is not a letter, digit or underscore, so the name
            // becomes one segment of the trace event key. Example: "Lohn Abrechnung" gives
            // ".SetToolTip.LohnAbrechnung".
            TraceEvent.Trace(PresentationModule.PeaPerfAnalyzerInteraction, "PeldeRel.Pea.Client.DocTray.MissingDocumentType.SetToolTip." + Regex.Replace(unknown, @"\W", string.Empty));

            string txt = this.ResourceDataManager.Get<string>("Dms.Message.DocumentTypeConnectionTooltip_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            // The resource text is a format string; the document-type name is inserted at its {0}
            // placeholder.
            txt = string.Format(txt, unknown);

            this.documentTypeTooltip.SetTooltipContent(
                txt,
                new List<string>() { this.ResourceDataManager.Get<string>("Dms.Message.DocumentTypeConnectionTooltipLinkHelp_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default") },
                new List<LinkLabelLinkClickedEventHandler>() { this.CallDocumentTypeHelpClick },
                unknown);
        }

        /// <summary>
        /// Configures the client difference tool tip.
        /// </summary>
        /// <param name="toolTipTextResourceKey">The tool tip text resource key.</param>
        private void ConfigureClientDifferenceToolTip(string toolTipTextResourceKey)
        {
            // The change button is enabled whenever a client-difference tooltip is configured.
            btnChangeTaxClient.Enabled = true;
            var linkTexts = new List<string>();
            var linkActions = new List<LinkLabelLinkClickedEventHandler>();

            // FillLinks adds texts and handlers in matching order, so link i in the tooltip runs
            // handler i.
            this.FillLinks(linkTexts, linkActions);

            this.taxClientChangeTooltip.SetTooltipContent(
                this.ResourceDataManager.Get<string>(toolTipTextResourceKey, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"),
                linkTexts,
                linkActions);
        }

        /// <summary>
        /// Changes the current tax client to the new one.
        /// </summary>
        /// <param name="showToolTip">if set to <c>true</c> [show tool tip].</param>
        private void ChangeTaxClient(bool showToolTip)
        {
            // SelectedItem that is null, or not an IBrowseClient, makes this a no-op.
            IBrowseClient client = this.cmbTaxClient.SelectedItem as IBrowseClient;
            if (client != null)
            {
                // The client's ID and the showToolTip flag go to the controller's immediate
                // change.
                this.Controller.ChangeTaxClientImmediatelly(client.ID, showToolTip);
            }
        }

        /// <summary>
        /// Changes the current tax client to the new one.
        /// </summary>
        /// <param name="showToolTip">if set to <c>true</c> [show tool tip].</param>
        private void ChangeTaxClientLater(bool showToolTip)
        {
            IBrowseClient client = this.cmbTaxClient.SelectedItem as IBrowseClient;
            if (client != null)
            {
                // Same selection rule as ChangeTaxClient, but the controller defers the change.
                this.Controller.ChangeTaxClientLater(client.ID, showToolTip);
            }
        }

        /// <summary>
        /// Creates a new tax client in the EditHost.
        /// </summary>
        private void CreateNewTaxClientEditHost()
        {
            this.Controller.CreateNewTaxClientEditHost();
        }

        /// <summary>
        /// Changes the current tax client in the EditHost.
        /// </summary>
        private void ChangeTaxClientEditHost()
        {
            IBrowseClient client = this.cmbTaxClient.SelectedItem as IBrowseClient;
            if (client != null)
            {
                // Nothing is passed to the EditHost when no client is selected.
                this.Controller.ChangeTaxClientEditHost(client.ID);
            }
        }

        /// <summary>
        /// Handles the MouseHover event of the layerControlClientDifference control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LayerControlClientDifferenceMouseHover(object sender, EventArgs e)
        {
            // Each way of opening a tooltip traces its own interaction key, so hover and click can
            // be told apart.
            TraceEvent.Trace(PresentationModule.PeaPerfAnalyzerInteraction, "PeldeRel.Pea.Client.DocTray.ClientDifference.Open.Hover");

            // The document-type tooltip is hidden first so only one of the two tooltips is on
            // screen.
            this.documentTypeTooltip.Visible = false;

            // The timer moves focus to the client combo later; its elapsed handler stops it, so it
            // fires once per Start.
            this.focusTimerClient.Start();
            this.SetClientDifferenceTooltipText();
            this.taxClientChangeTooltip.Show(this.cmbTaxClient, DmsExtendedTooltipPosition.Under, DmsExtendedTooltipExpand.ToRight);
        }

        /// <summary>
        /// Handles the MouseClick event of the layerControlClientDifference control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void LayerControlClientDifferenceMouseClick(object sender, MouseEventArgs e)
        {
            TraceEvent.Trace(PresentationModule.PeaPerfAnalyzerInteraction, "PeldeRel.Pea.Client.DocTray.ClientDifference.Open.Click");

            this.SetClientDifferenceTooltipText();
            // A click shows the tooltip with ShowImmediatelly and moves focus at once, without the
            // timer used on hover.
            this.taxClientChangeTooltip.ShowImmediatelly(this.cmbTaxClient, DmsExtendedTooltipPosition.Under, DmsExtendedTooltipExpand.ToRight);
            this.cmbTaxClient.Focus();
        }

        /// <summary>
        /// Handles the focus timer elapsed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnFocusClientTimerElapsed(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per Start; a second hover starts it again.
            this.focusTimerClient.Stop();
            this.cmbTaxClient.Focus();
        }

        /// <summary>
        /// Handles the MouseHover event of the layerControlDocumentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LayerControlDocumentTypeMouseHover(object sender, EventArgs e)
        {
            TraceEvent.Trace(PresentationModule.PeaPerfAnalyzerInteraction, "PeldeRel.Pea.Client.DocTray.MissingDocumentType.ShowToolTip.Hover");

            // Hides the client tooltip, the mirror of the client hover handler.
            this.taxClientChangeTooltip.Visible = false;

            // Focus moves to cmbTopicDescription when the timer fires; the tooltip content is the
            // one last set by SetMissingDocumentTypeTooltipText.
            this.focusTimerTopicDescription.Start();
            this.documentTypeTooltip.Show(this.cmbTopicDescription, DmsExtendedTooltipPosition.Under, DmsExtendedTooltipExpand.ToRight);
        }

        /// <summary>
        /// Handles the MouseClick event of the layerControlDocumentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void LayerControlDocumentTypeMouseClick(object sender, MouseEventArgs e)
        {
            TraceEvent.Trace(PresentationModule.PeaPerfAnalyzerInteraction, "PeldeRel.Pea.Client.DocTray.MissingDocumentType.ShowToolTip.Click");

            // The click path shows the tooltip with ShowImmediatelly and focuses the topic combo
            // at once, without the timer.
            this.documentTypeTooltip.ShowImmediatelly(this.cmbTopicDescription, DmsExtendedTooltipPosition.Under, DmsExtendedTooltipExpand.ToRight);
            this.cmbTopicDescription.Focus();
        }

        /// <summary>
        /// Handles the focus timer elapsed event in order to set the focus correctly in the "Thema" control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnFocusTopicDescriptionTimerElapsed(object sender, EventArgs e)
        {
            // Stopping first means cmbTopicDescription gets focus once per hover.
            this.focusTimerTopicDescription.Stop();
            this.cmbTopicDescription.Focus();
        }

        /// <summary>
        /// Fills the links.
        /// </summary>
        /// <param name="linkTexts">The link texts.</param>
        /// <param name="linkActions">The link actions.</param>
        private void FillLinks(List<string> linkTexts, List<LinkLabelLinkClickedEventHandler> linkActions)
        {
            // With VGS available there are four links, in the order now, later, EditHost change,
            // EditHost new; without it only the two EditHost links are added.
            if (this.Controller.VgsAvailable)
            {
                linkTexts.Add(this.ResourceDataManager.Get<string>("Vgs.Message.ChangeTaxClient.LinkNow_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"));
                linkTexts.Add(this.ResourceDataManager.Get<string>("Vgs.Message.ChangeTaxClient.LinkLater_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"));
                linkActions.Add(this.ChangeTaxClientImmediatellyClick);
                linkActions.Add(this.ChangeTaxClientLaterClick);
            }
            
            // The EditHost links are always added, after the VGS links, so their positions shift
            // by two when VGS is available.
            linkTexts.Add(this.ResourceDataManager.Get<string>("Vgs.Message.ChangeTaxClient.LinkEditHostChange_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"));
            linkTexts.Add(this.ResourceDataManager.Get<string>("Vgs.Message.ChangeTaxClient.LinkEditHostNew_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default"));
            linkActions.Add(this.ChangeTaxClientEditHostClick);
            linkActions.Add(this.CreateNewTaxClientEditHostClick);
        }
    }
}
