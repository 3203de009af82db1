/*
 * Binds a filing entry form to its presentation model and configures its lookup combos.
 * SetBindings points the shared bindingSource at Controller.IndexMaskPresentation and binds text,
 * check, visibility, read-only and tab-stop states to it. FillCombo is called once per combo: it
 * sets the combo's display and value members, gives it its own binding source and drop-down
 * handlers, and binds its selected value. FormatCombo applies grid formatting and then the search
 * columns. Controller.GlobalSettings.UseLegacyBetreff is checked in both SetBindings and
 * FillCombo, so Topic is edited either through txtTopic or through cmbTopic, never both. The view
 * also hides the client-change tooltip on Tab or Enter, stops its focus timers on Dispose, and
 * lets the user browse for a client through the data access service.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
    /// <summary>
    /// View für Archivierung mit Ablage
    /// </summary>
    public partial class ArchiveDataView : IndexMaskBaseView
    {
        #region IndexMaskBaseViewMembers

        /// <summary>
        /// Databindings für die Controls am View (die nicht von Grid verwaltet werden)
        /// </summary>
        protected override void SetBindings()
        {
            // The trace scope covers the whole binding setup and ends when the using block
            // disposes it, even if adding a binding throws.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                //Remove Watchdog from small BindingSource
                var oldContoller = bindingSource.DataSource as IIndexMaskPresentation;
                // The handler is removed from the previous presentation before the data source is
                // replaced. Otherwise an old model could still call PropertyChangedUpdateUI after
                // the view has moved on, and setting the same model again would subscribe the
                // handler a second time.
                if (oldContoller != null)
                {
                    oldContoller.PropertyChanged -= PropertyChangedUpdateUI;
                }

                // populate data sources and bindings
                bindingSource.DataSource = Controller.IndexMaskPresentation;

                // The cast reads back bindingSource.DataSource, so the handler is attached to the
                // same object the bindings see. If that object is null or does not implement
                // IIndexMaskPresentation, no handler is attached.
                var newContoller = bindingSource.DataSource as IIndexMaskPresentation;
                if (newContoller != null)
                {
                    newContoller.PropertyChanged += PropertyChangedUpdateUI;
                }

                //Binding für ROMactionsAos-ComboBox
                optArchiveDataType.DataBindings.Add("SelectedValue", bindingSource, "SelectedIndexDataType", false, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für Tb_Vzr
                txtYearOfAssessment.DataBindings.Add("Text", bindingSource, "SelectedYearOfAssessment", true, DataSourceUpdateMode.OnValidation);

                //Binding für Tb_ojr (Textbox)
                txtNote.DataBindings.Add("Text", bindingSource, "Note", true, DataSourceUpdateMode.OnPropertyChanged);

                // With OnValidation, the list text reaches SelectedYearOfAssessmentList only when
                // the box validates, for example when focus leaves it. The OnPropertyChanged
                // bindings, by contrast, push every change at once.
                txtYearOfAssessmentList.DataBindings.Add("Text", bindingSource,
                                                       "SelectedYearOfAssessmentList", true, DataSourceUpdateMode.OnValidation);

                // In legacy mode this binding is skipped, and FillCombo binds cmbTopic and its
                // inner edit control to Topic instead. The ReadOnly, TabStop and ToolTip bindings
                // below still go to txtTopic in both modes.
                if (!Controller.GlobalSettings.UseLegacyBetreff)
                {
                    //Binding für txtTopic
                    txtTopic.DataBindings.Add("Text", bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                //Binding für Tb_NewSubjectRemark
                txtTopicExtension.DataBindings.Add("Text", bindingSource,
                                                    "TopicExtension", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für Tb_NewSubjectRemark-Enabled
                txtTopicExtension.DataBindings.Add("Enabled", bindingSource, "TopicExtensionEnabled", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für txtTopic-ReadOnly
                txtTopic.DataBindings.Add("ReadOnly", bindingSource, "TopicDisabled", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für txtTopic-TabStop
                txtTopic.DataBindings.Add("TabStop", bindingSource,
                                        "TopicEnabled", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für tooltip von txtTopic
                txtTopic.DataBindings.Add("ToolTip", bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für dmcDocumentDate (Control(dmcSddComboControl))
                dtDocumentDate.DataBindings.Add("Text", bindingSource, "DocumentDate", true, DataSourceUpdateMode.OnPropertyChanged);

                // Like DocumentDate, the reminder date is pushed on every text change. Because
                // formatting is enabled, the text is converted to the model property's type on the
                // way back.
                dtReminderDate.DataBindings.Add("Text", bindingSource, "ReminderDate", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für messageEmployeeAdd (Textbox)
                txtNoticeEmployee.DataBindings.Add("Text", bindingSource,
                                                    "SelectedNoticeEmployeesAsString", true, DataSourceUpdateMode.OnValidation);

                // Checkbox states are written on each toggle, so the model sees ReferenceFile and
                // CreateTaskLinks change at once, without waiting for focus to leave.
                chkReferenceFile.DataBindings.Add("Checked", bindingSource,
                                                   "ReferenceFile", true, DataSourceUpdateMode.OnPropertyChanged);

                chkCreateTaskLinks.DataBindings.Add("Checked", bindingSource,
                                                   "CreateTaskLinks", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für chb_ShowNote (CheckBox)
                chkShowNote.DataBindings.Add("Checked", bindingSource, "ShowNote", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für chb_ShowNote-Visible
                chkShowNote.DataBindings.Add("Visible", bindingSource, "ShowNoteVisible", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für rom_MailTyp (Combobox) //SelectedMailAction
                optMailType.DataBindings.Add("SelectedValue", bindingSource, "MailAction", true, DataSourceUpdateMode.OnPropertyChanged);

                //Binding für btnChangeTaxClient --> Visible (Direkter Zugriff auf der Controller!, nicht auf dem MVP-Model-Mirror)
                btnChangeTaxClient.DataBindings.Add("Visible", Controller, "IsAutomationEnabled", true, DataSourceUpdateMode.OnPropertyChanged);

                // NoteEnabled ist aktuell nur bezogen auf Zugferd-Rechnungen:
                // Entsprechend deaktivieren, wenn es sich um eine ZUGFeRD-Rechnung handelt:
                txtNote.DataBindings.Add("ReadOnly", bindingSource,
                                                    "IsZugferdInvoice", true,
                                                    DataSourceUpdateMode.Never);

                // DataSourceUpdateMode.Never makes these one-way display bindings: the model
                // drives the note's ReadOnly and TabStop, and control changes never flow back.
                txtNote.DataBindings.Add("TabStop", bindingSource,
                                                    "NoteEnabled", true,
                                                    DataSourceUpdateMode.Never);

                // chkShowNote ends up with three bindings to different model properties: Checked
                // to ShowNote, Visible to ShowNoteVisible and TabStop to NoteEnabled.
                chkShowNote.DataBindings.Add("TabStop", bindingSource,
                                                    "NoteEnabled", true,
                                                    DataSourceUpdateMode.Never);

                // The e-invoice group box follows the same NoteEnabled flag as the note and its
                // checkbox, so all three leave or join the tab order together.
                extendedGroupBoxZugferd.DataBindings.Add("TabStop", bindingSource,
                                                    "NoteEnabled", true,
                                                    DataSourceUpdateMode.Never);
                // The invoice panel is visible exactly when IsZugferdInvoice is true. That is the
                // same flag that makes txtNote read-only above, so the note is locked whenever the
                // invoice panel is shown.
                panelZugferd.DataBindings.Add("Visible", bindingSource,
                                                    "IsZugferdInvoice", true,
                                                    DataSourceUpdateMode.Never);
                // Bindings zur Anzeige der Rechnungsinformationen:
                txtInvoiceAmount.DataBindings.Add("Text", bindingSource,
                                                    "ZugferdInvoiceAmount", true,
                                                    DataSourceUpdateMode.Never);
                // Invoice number and date, like the amount, are display only. Text typed into
                // these boxes is never written to the model.
                txtInvoiceNumber.DataBindings.Add("Text", bindingSource,
                                                    "ZugferdInvoiceNumber", true,
                                                    DataSourceUpdateMode.Never);
                txtInvoiceDate.DataBindings.Add("Text", bindingSource,
                                                    "ZugferdInvoiceDate", true,
                                                    DataSourceUpdateMode.Never);
            }
        }

        /// <summary>
        /// Befüllt Combobox aus Sdd
        /// </summary>
        /// <param name="comboBox">Auszufüllende Combobox</param>
        protected override void FillCombo(ExtendedGridComboBox comboBox)
        {
            // Each branch compares the argument with one specific combo field, so a call
            // configures at most one combo. A combo that matches no branch, or cmbTopic outside
            // legacy mode, is left untouched.
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
            {
                // Every branch follows the same steps: turn on automatic column formatting, hide
                // the no-data prompt, set display and value members, assign the list through the
                // combo's own BindingSource, register the drop-down handler once, and bind
                // SelectedValue.
                if (comboBox == cmbTopicDescription)
                {
                    this.cmbTopicDescription.DropDownControl.AutoColumnFormatting = true;
                    this.cmbTopicDescription.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbTopicDescription.DisplayMember = "DisplayDescription";
                    this.cmbTopicDescription.ValueMember = "ID";

                    this.bindingSourceComboTopicDescription.DataSource = Controller.IndexMaskPresentation.TopicRules;
                    this.cmbTopicDescription.DataSource = this.bindingSourceComboTopicDescription;
                    // Removing before adding keeps exactly one ComboBeforeShowDropDown
                    // subscription even if FillCombo runs again for this combo. Removing a handler
                    // that is not attached does nothing.
                    this.cmbTopicDescription.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbTopicDescription.BeforeShowDropDown += ComboBeforeShowDropDown;

                    // Because ValueMember is "ID", SelectedTopicRule receives the ID of the chosen
                    // rule, not the row object.
                    cmbTopicDescription.DataBindings.Add("SelectedValue", bindingSource, "SelectedTopicRule", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                // This branch only runs in legacy mode, which is when SetBindings skipped the Text
                // binding of txtTopic.
                if (comboBox == cmbTopic && Controller.GlobalSettings.UseLegacyBetreff)
                {
                    this.cmbTopic.DropDownControl.AutoColumnFormatting = true;
                    this.cmbTopic.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbTopic.DisplayMember = "Description";
                    this.cmbTopic.ValueMember = "ID";

                    this.bindingSourceComboTopic.DataSource = Controller.IndexMaskPresentation.Topics;
                    this.cmbTopic.DataSource = this.bindingSourceComboTopic;
                    this.cmbTopic.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbTopic.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbTopic.NavigatorMode = true;
                    cmbTopic.AutoComplete = false;

                    // With these settings, focus moving into cmbTopic does not make the previous
                    // control validate. An OnValidation binding such as txtYearOfAssessment
                    // therefore does not push its value when the user tabs into this combo, only
                    // at a later validation.
                    cmbTopic.AutoValidate = AutoValidate.Disable;
                    cmbTopic.CausesValidation = false;

                    // GetType() returns the combo's runtime type, and a NonPublic | Instance
                    // lookup there finds a private field only if that exact type declares it. A
                    // private field of a base class would not be found.
                    var field = cmbTopic.GetType().GetField("innerRuntimeComboBox",
                        BindingFlags.NonPublic | BindingFlags.Instance);

                    // If the field is missing or does not hold a Control, the inner binding is
                    // skipped silently and only the outer Text binding below connects the combo to
                    // Topic.
                    if (field != null)
                    {
                        var innerCombo = field.GetValue(cmbTopic) as Control;
                        if (innerCombo != null)
                        {
                            // Binding the inner control's Text directly sends typed text to Topic
                            // on each change of that inner control.
                            innerCombo.DataBindings.Add("Text", bindingSource, "Topic", true,
                                DataSourceUpdateMode.OnPropertyChanged);
                        }
                    }

                    // The outer combo's Text is bound to Topic as well, so after this both
                    // controls are two-way bound to the same property, and a model change
                    // refreshes both.
                    cmbTopic.DataBindings.Add("Text", bindingSource, "Topic", true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbRecordState)
                {
                    this.cmbRecordState.DropDownControl.AutoColumnFormatting = true;
                    this.cmbRecordState.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbRecordState.DisplayMember = "Description";
                    this.cmbRecordState.ValueMember = "ID";

                    this.bindingSourceComboRecordState.DataSource = Controller.IndexMaskPresentation.BelegStatus;
                    this.cmbRecordState.DataSource = this.bindingSourceComboRecordState;
                    this.cmbRecordState.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbRecordState.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbRecordState.DataBindings.Add("SelectedValue", bindingSource, "SelectedBelegStatus", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                // The assignment value member is YearOfAssignmentAndNumber, so the selected value
                // combines year and number rather than being a plain ID.
                if (comboBox == cmbAssignment)
                {
                    this.cmbAssignment.DropDownControl.AutoColumnFormatting = true;
                    this.cmbAssignment.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbAssignment.DisplayMember = "DisplayName";
                    this.cmbAssignment.ValueMember = "YearOfAssignmentAndNumber";

                    this.bindingSourceComboAssignment.DataSource = Controller.IndexMaskPresentation.Assignments;
                    this.cmbAssignment.DataSource = this.bindingSourceComboAssignment;
                    this.cmbAssignment.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbAssignment.BeforeShowDropDown += ComboBeforeShowDropDown;
                    // The same remove-then-add pattern keeps one subscription each for row
                    // initialisation and for the assignment-specific drop-down handler, which is
                    // registered alongside the general ComboBeforeShowDropDown.
                    cmbAssignment.DropDownControl.RowInitialize -= CmbAssignmentDropDownControlRowInitialize;
                    cmbAssignment.DropDownControl.RowInitialize += CmbAssignmentDropDownControlRowInitialize;
                    cmbAssignment.BeforeShowDropDown -= CmbAssignmentBeforeShowDropDown;
                    cmbAssignment.BeforeShowDropDown += CmbAssignmentBeforeShowDropDown;

                    // This binding goes straight to Controller.IndexMaskPresentation rather than
                    // through bindingSource, as do the client, law file and responsible combos. It
                    // stays tied to the presentation object current at this call, whereas
                    // bindingSource-based bindings follow when SetBindings replaces the
                    // bindingSource's DataSource.
                    cmbAssignment.DataBindings.Add("SelectedValue", Controller.IndexMaskPresentation, "SelectedAssignment", true, DataSourceUpdateMode.OnPropertyChanged);

                    // Only this branch formats its combo here. FormatCombo applies
                    // GridPresentation's grid formatting and then sets the search columns Number,
                    // Name and DisplayName.
                    FormatCombo(cmbAssignment);
                }

                if (comboBox == cmbDocumentState)
                {
                    this.cmbDocumentState.DropDownControl.AutoColumnFormatting = true;
                    this.cmbDocumentState.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbDocumentState.DisplayMember = "Description";
                    this.cmbDocumentState.ValueMember = "ID";

                    this.bindingSourceComboDocumentState.DataSource = Controller.IndexMaskPresentation.DocumentStatus;
                    this.cmbDocumentState.DataSource = this.bindingSourceComboDocumentState;
                    this.cmbDocumentState.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbDocumentState.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbDocumentState.DataBindings.Add("SelectedValue", bindingSource, "SelectedDocumentStatus", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbArea)
                {
                    this.cmbArea.DropDownControl.AutoColumnFormatting = true;
                    this.cmbArea.DropDownControl.ShowNoDataPrompt = false;
                    // The area list displays Description_Dms, which is also the only search column
                    // SetSearchColumns gives this combo.
                    this.cmbArea.DisplayMember = "Description_Dms";
                    this.cmbArea.ValueMember = "ID";

                    this.bindingSourceComboArea.DataSource = Controller.IndexMaskPresentation.Bereich;
                    this.cmbArea.DataSource = this.bindingSourceComboArea;
                    this.cmbArea.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbArea.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbArea.DataBindings.Add("SelectedValue", bindingSource, "SelectedBereich", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbFolder)
                {
                    this.cmbFolder.DropDownControl.AutoColumnFormatting = true;
                    this.cmbFolder.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbFolder.DisplayMember = "Description";
                    this.cmbFolder.ValueMember = "ID";

                    this.bindingSourceComboFolder.DataSource = Controller.IndexMaskPresentation.Ordner;

                    this.bindingSourceComboFolder.ListChanged -= (sender, e) => this.cmbFolder.DropDownControl.RefreshSort(0);
                    // Whenever the folder list changes, the drop-down re-sorts by column index 0,
                    // so folders added or reloaded later stay in first-column order.
                    this.bindingSourceComboFolder.ListChanged += (sender, e) => this.cmbFolder.DropDownControl.RefreshSort(0);

                    this.cmbFolder.DataSource = this.bindingSourceComboFolder;
                    this.cmbFolder.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbFolder.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbFolder.DataBindings.Add("SelectedValue", bindingSource, "SelectedOrdner", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbRegister)
                {
                    this.cmbRegister.DropDownControl.AutoColumnFormatting = true;
                    this.cmbRegister.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbRegister.DisplayMember = "Description";
                    this.cmbRegister.ValueMember = "ID";

                    this.bindingSourceComboRegister.DataSource = Controller.IndexMaskPresentation.Register;

                    this.bindingSourceComboRegister.ListChanged -= (sender, e) => this.cmbRegister.DropDownControl.RefreshSort(0);
                    // The register list is re-sorted by column index 0 in the same way as the
                    // folder list.
                    this.bindingSourceComboRegister.ListChanged += (sender, e) => this.cmbRegister.DropDownControl.RefreshSort(0);

                    this.cmbRegister.DataSource = this.bindingSourceComboRegister;
                    this.cmbRegister.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbRegister.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbRegister.DataBindings.Add("SelectedValue", bindingSource, "SelectedRegister", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbTaxClient)
                {
                    this.cmbTaxClient.DropDownControl.AutoColumnFormatting = true;
                    this.cmbTaxClient.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbTaxClient.DisplayMember = "DisplayName";
                    // Clients are keyed by Number, so SelectedClientNumber on the presentation
                    // receives the client number of the chosen row.
                    this.cmbTaxClient.ValueMember = "Number";
                    this.bindingSourceComboTaxClients.DataSource = Controller.IndexMaskPresentation.Clients;
                    this.cmbTaxClient.DataSource = this.bindingSourceComboTaxClients;
                    this.cmbTaxClient.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbTaxClient.BeforeShowDropDown += ComboBeforeShowDropDown;
                    // The client combo carries two drop-down handlers, the general one and
                    // CmbTaxClientBeforeShowDropDown, each kept to a single subscription.
                    this.cmbTaxClient.BeforeShowDropDown -= CmbTaxClientBeforeShowDropDown;
                    this.cmbTaxClient.BeforeShowDropDown += CmbTaxClientBeforeShowDropDown;

                    cmbTaxClient.DataBindings.Add("SelectedValue", Controller.IndexMaskPresentation, "SelectedClientNumber", true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbLawfile)
                {
                    this.cmbLawfile.DropDownControl.AutoColumnFormatting = true;
                    this.cmbLawfile.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbLawfile.DisplayMember = "DisplayName";
                    // Law files use "Id" as value member, unlike the "ID" used by most other
                    // lists, so the name must match that list's property exactly.
                    this.cmbLawfile.ValueMember = "Id";
                    this.bindingSourceComboLawfiles.DataSource = Controller.IndexMaskPresentation.Lawfiles;
                    this.cmbLawfile.DataSource = this.bindingSourceComboLawfiles;
                    this.cmbLawfile.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbLawfile.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbLawfile.DataBindings.Add("SelectedValue", Controller.IndexMaskPresentation, "SelectedLawfile", true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbMonthOfAssessment)
                {
                    this.cmbMonthOfAssessment.DropDownControl.AutoColumnFormatting = true;
                    this.cmbMonthOfAssessment.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbMonthOfAssessment.DisplayMember = "DisplayName";
                    // The value member here is NullableNumber, while the search columns set later
                    // are Number, Name and DisplayName.
                    this.cmbMonthOfAssessment.ValueMember = "NullableNumber";

                    this.bindingSourceComboMonthOfAssessment.DataSource = Controller.IndexMaskPresentation.MonthOfAssessment;
                    this.cmbMonthOfAssessment.DataSource = this.bindingSourceComboMonthOfAssessment;
                    this.cmbMonthOfAssessment.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbMonthOfAssessment.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbMonthOfAssessment.DataBindings.Add("SelectedValue", bindingSource, "SelectedMonthOfAssessment", true, DataSourceUpdateMode.OnPropertyChanged);

                }

                if (comboBox == cmbResponsible)
                {
                    this.cmbResponsible.DropDownControl.AutoColumnFormatting = true;
                    this.cmbResponsible.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbResponsible.DisplayMember = "DisplayName";
                    this.cmbResponsible.ValueMember = "Number";
                    this.bindingSourceComboEmployees.DataSource = Controller.IndexMaskPresentation.Employees;
                    this.cmbResponsible.DataSource = this.bindingSourceComboEmployees;
                    this.cmbResponsible.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbResponsible.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbResponsible.DataBindings.Add("SelectedValue", Controller.IndexMaskPresentation, "SelectedEmployee", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbAccessControlList)
                {
                    this.cmbAccessControlList.DropDownControl.AutoColumnFormatting = true;
                    this.cmbAccessControlList.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbAccessControlList.DisplayMember = "Description";
                    this.cmbAccessControlList.ValueMember = "ID";

                    this.bindingSourceComboAccessControlList.DataSource = Controller.IndexMaskPresentation.AccessControlLists;
                    this.cmbAccessControlList.DataSource = this.bindingSourceComboAccessControlList;
                    this.cmbAccessControlList.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbAccessControlList.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbAccessControlList.DataBindings.Add("SelectedValue", bindingSource, "SelectedAccessControlList", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == cmbWorker)
                {
                    this.cmbWorker.DropDownControl.AutoColumnFormatting = true;
                    this.cmbWorker.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbWorker.DisplayMember = "DisplayName";
                    // Workers are keyed by SysRowId, and SelectedWorker receives that value.
                    this.cmbWorker.ValueMember = "SysRowId";
                    this.bindingSourceComboWorkers.DataSource = Controller.IndexMaskPresentation.Workers;
                    this.cmbWorker.DataSource = this.bindingSourceComboWorkers;
                    this.cmbWorker.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbWorker.BeforeShowDropDown += ComboBeforeShowDropDown;

                    cmbWorker.DataBindings.Add("SelectedValue", bindingSource, "SelectedWorker", true, DataSourceUpdateMode.OnPropertyChanged);
                }

            }
        }

        /// <summary>
        /// Formatiert die Combobox anstelle von den Spalten im Baudat
        /// </summary>
        /// <param name="targetCombo">Formatierende Combo</param>
        protected override void FormatCombo(ExtendedGridComboBox targetCombo)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, targetCombo))
            {
                // Grid formatting runs first and the search columns are set afterwards, so the
                // search columns are the last setting applied to the formatted combo.
                GridPresentation.FormatGridCombo(targetCombo);
                SetSearchColumns(targetCombo);
            }
        }

        /// <summary>
        /// Sets Highlighted columns
        /// </summary>
        /// <param name="comboBox">Combo for which to set cols</param>
        protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
            {
                // SpecifiedColumns is set for every combo before a branch chooses its columns. For
                // example, cmbTaxClient then searches Number, Name, DisplayName and TaxNumber.
                comboBox.SearchColumnsOption = SearchColumnsOption.SpecifiedColumns;
                if (comboBox == cmbTaxClient)
                {
                    comboBox.SetSearchColumns("Number", "Name", "DisplayName", "TaxNumber");
                }

                // Month of assessment, responsible and assignment share one column set; only the
                // client list adds TaxNumber.
                if (comboBox == cmbMonthOfAssessment ||
                    comboBox == cmbResponsible ||
                    comboBox == cmbAssignment)
                {
                    comboBox.SetSearchColumns("Number", "Name", "DisplayName");
                }

                if (comboBox == cmbLawfile)
                {
                    // cmbLawfile is used directly here; it is the same object as comboBox, because
                    // the branch only runs when the two are equal.
                    cmbLawfile.SetSearchColumns("RegisterNummer", "Kurzrubrum", "DisplayName");
                }

                if (comboBox == cmbArea)
                {
                    comboBox.SetSearchColumns("Description_Dms");
                }

                // These seven lists search Description alone. cmbTopic is included whether or not
                // legacy mode is active.
                if (comboBox == cmbFolder
                    || comboBox == cmbRegister
                    || comboBox == cmbDocumentState
                    || comboBox == cmbRecordState
                    || comboBox == cmbTopic
                    || comboBox == cmbAccessControlList
                    || comboBox == cmbWorker)
                {
                    comboBox.SetSearchColumns("Description");
                }

                if (comboBox == cmbTopicDescription)
                {
                    // The topic-rule list searches DisplayDescription, the same member it
                    // displays.
                    comboBox.SetSearchColumns("DisplayDescription");
                }
            }
        }

        /// <summary>
        /// Sees key messages meant for child controls before they handle them. The IsTracingEnabled
        /// and ShouldTrace checks avoid building the message string when verbose tracing is off.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                Tracer.Verbose(Namespace.TraceCategory, "-> Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask.ArchiveDataView.ProcessKeyPreview() - Message:" + m);
            }

            // Tooltip muss ausgeblendet werden, damit es nicht den Fokus stiehlt
            if (m.Msg == Win32.WM_KEYDOWN || m.Msg == 0x0101)
            {
                // For key messages, WParam holds the virtual key code. For example, pressing Tab
                // while the client-change tooltip is showing hides it before base processing moves
                // focus.
                if (m.WParam.ToInt32() == Win32.VK_TAB || m.WParam.ToInt32() == Win32.VK_RETURN)
                {
                    // The null check covers a tooltip that was never created. Only a visible
                    // tooltip is hidden and traced.
                    if (taxClientChangeTooltip != null && taxClientChangeTooltip.Visible == true)
                    {
                        taxClientChangeTooltip.Visible = false;
                        if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
                        {
                            Tracer.Verbose(Namespace.TraceCategory, "Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask.ArchiveDataView.ProcessKeyPreview() - taxClientChangeTooltip.Visible = false");
                        }
                    }
                }
            }

            // The base call always runs, so hiding the tooltip never swallows Tab or Enter, and
            // its result is returned unchanged.
            var result = base.ProcessKeyPreview(ref m);
            if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.Verbose, Namespace.TraceCategory))
            {
                Tracer.Verbose(Namespace.TraceCategory, "<- Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask.ArchiveDataView.ProcessKeyPreview() - Result:" + result);
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each timer is stopped, unhooked, disposed and set to null, so a repeated
                // Dispose(true) skips it.
                if (focusTimerClient != null)
                {
                    // Stopping the timer first ensures no further Tick reaches
                    // OnFocusClientTimerElapsed while the view is being torn down.
                    focusTimerClient.Stop();
                    focusTimerClient.Tick -= OnFocusClientTimerElapsed;
                    focusTimerClient.Dispose();
                    focusTimerClient = null;
                }

                if (focusTimerTopicDescription != null)
                {
                    focusTimerTopicDescription.Stop();
                    focusTimerTopicDescription.Tick -= OnFocusTopicDescriptionTimerElapsed;
                    focusTimerTopicDescription.Dispose();
                    focusTimerTopicDescription = null;
                }

                // Designer components are disposed after the timers, and base.Dispose runs last in
                // every case.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region SplitButton

        private void BtnBrowseTaxClientClick(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
            {
                // The click does nothing when no presentation is loaded.
                if (Controller.IndexMaskPresentation == null)
                {
                    return;
                }

                // The data access service is looked up from WorkItem.Services on each click. A
                // null result leaves the current client unchanged.
                var newClient = Controller.WorkItem.Services.Get<ISddDataAccess>().Browse();
                if (newClient == null)
                {
                    return;
                }
                
                // Only a non-null browse result reaches InsertNewClientFromData.
                InsertNewClientFromData(newClient);
            }
        }
        #endregion
    }
}
