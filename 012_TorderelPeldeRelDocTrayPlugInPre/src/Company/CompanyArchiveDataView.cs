/*
 * Binds a document-filing form to the controller's company mask presentation and keeps its grid
 * combos in step with it. OnLoad wires the plain fields through SetBindings, removes whichever
 * topic control the legacy setting does not use, marks every combo for loading and subscribes to
 * the controller's PropertyChanged. FillCombo gives each combo its list, value binding and
 * dropdown hook, and FormatCombo with SetSearchColumns styles it and makes it searchable. When the
 * partner list is replaced, or the client or file selection changes, the partner combo is rebound
 * to a new or lazily loaded source while its selection is kept where possible. Most combo values
 * and all text fields share bindingSource, whose data source is the controller's presentation
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Torderel.Framework;
using PeldeRel.Dokumentekorb.Data;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Diagnostics;

using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;


namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
    /// <summary>
    /// Die Sicht für die Unternehmensmaske.
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Company.ArchiveData")]
    public class CompanyArchiveDataView : CompanyMaskBaseView
    {
        /// <summary>
        /// InstalledEnvironmentManager als Servicedependency
        /// </summary>
        [ServiceDependency]
        public IInstalledEnvironmentManager InstalledEnvironmentManager { get; set; }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CompanyArchiveDataView"/> Klasse.
        /// </summary>
        public CompanyArchiveDataView()
        {
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this))
            {
                // Builds every control and binding source; the marker, presentation, information,
                // warning and error providers it uses are not declared in this class but
                // inherited, and the base constructor has already run when this body executes.
                InitializeComponent();
            }
        }

        /// <summary>
        /// OnLoad Methode
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this, e))
            {
                // The base runs first, so Load subscribers and base setup finish before this view
                // adds its own bindings.
                base.OnLoad(e);

                // SetBindings adds bindings without clearing old ones, so it runs only while
                // bindingSource is still empty; a second Add of a "Text" binding to the same
                // control would make WinForms throw. It is also skipped when no presentation
                // exists yet.
                if (this.bindingSource.DataSource == null && Controller.CompanyMaskPresentation != null)
                {
                    this.SetBindings();
                }

                // Assigned on every load, after the bindings, so the presentation provider works
                // against the controller's current work item.
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;

                // In legacy mode the topic is chosen from cmbTopic, so the free text box goes;
                // otherwise label and combo go and txtTopic stays, its caption serving as label.
                // This pairs with SetBindings binding txtTopic only in non-legacy mode and
                // FillCombo filling cmbTopic only in legacy mode.
                if (Controller.GlobalSettings.UseLegacyBetreff)
                {
                    panelTopic.Controls.Remove(txtTopic);
                }
                else
                {
                    panelTopic.Controls.Remove(lblTopic);
                    panelTopic.Controls.Remove(cmbTopic);
                }

                // FillCombo and SetSearchColumns recognise combos by reference, and FillCombo has
                // one branch for each of these ten, so a combo added here needs a matching branch
                // there.
                this.SetComboBoxLoading(cmbCompany);
                this.SetComboBoxLoading(cmbBusinessPartner);
                this.SetComboBoxLoading(cmbBusinessPartnerType);
                this.SetComboBoxLoading(cmbMonthOfAssessment);
                this.SetComboBoxLoading(cmbResponsible);
                this.SetComboBoxLoading(cmbArea);
                this.SetComboBoxLoading(cmbFolder);
                this.SetComboBoxLoading(cmbRegister);
                this.SetComboBoxLoading(cmbTopic);
                this.SetComboBoxLoading(cmbDocumentState);

                // bindingSourceEnabled wraps the same presentation object; through it the partner
                // browse button is enabled only while IsCompanySelected is true, the same rule
                // FillCombo applies to the partner and partner type combos.
                this.bindingSourceEnabled.DataSource = this.Controller.CompanyMaskPresentation;
                this.btnBrowseCompanyPartner.DataBindings.Add(
                    "Enabled", this.bindingSourceEnabled, "IsCompanySelected", true, DataSourceUpdateMode.OnPropertyChanged);

                //PropertyChangedEventHandler handlers must not cause a memory leak
                this.Controller.PropertyChanged -= Controller_PropertyChanged;
                // Removing before adding leaves exactly one subscription even if OnLoad runs
                // again, because removing a handler that is not attached does nothing; otherwise
                // each notification would rebuild the partner combo more than once.
                this.Controller.PropertyChanged += Controller_PropertyChanged;
            }
        }

        /// <summary>
        /// Eventhandler für das PropertyChanged-Event vom Controller.
        /// </summary>
        /// <param name="sender">Der Auslöser des Events.</param>
        /// <param name="e">Die Event-Argumente.</param>
        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the business partner binding notification is acted on: the partner combo gets a
            // new source built from the current BusinessPartners list, and its old selection is
            // carried over when it still fits the chosen partner type.
            switch (e.PropertyName)
            {
                // The name compared here is the full state key string, not a short property name,
                // so it must match exactly what the controller raises.
                case "PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding":

                    //  Zieldaten der Grid-Combo in eine neue BindingSource zuweisen
                    BindingSource newBindingSource = new BindingSource();
                    // The new source is built before the old one is touched; the old one is
                    // released only after the combo has switched over.
                    newBindingSource.DataSource = this.Controller.CompanyMaskPresentation.BusinessPartners;

                    //  Nach der neuen Zuweisung muss der selektierte Wert der Grid-Combo wieder restauriert werden
                    object selectedValue = null;

                    // A selection is kept only if a row is selected, its bound object is an
                    // IBusinessPartner, and either no partner type is chosen or the type's string
                    // equals the partner's Satzart. Example: type "K" chosen and partner Satzart
                    // "K" gives a restore; Satzart "L" leaves selectedValue null, so nothing is
                    // restored.
                    if (this.cmbBusinessPartner.SelectedRow != null)
                    {
                        PeldeRel.DocTrayPlugIn.Data.Dms.IBusinessPartner businessPartner =
                            this.cmbBusinessPartner.SelectedRow.BindedObject as
                                Data.Dms.IBusinessPartner;

                        if (businessPartner != null)
                        {
                            //  Bei neuem Unternehmen wird die ausgewählte Kombokomponente zurück gesetzt,
                            //  daher Abfrage, ob Änderungen im Geschäftspartner interessant sind
                            if (this.cmbBusinessPartnerType.SelectedValue == null ||
                                this.cmbBusinessPartnerType.SelectedValue.ToString() == businessPartner.Satzart)
                            {
                                // The value is the partner's ID, because FillCombo sets
                                // ValueMember to "ID"; it must be read now, before the data source
                                // swap below.
                                selectedValue = this.cmbBusinessPartner.SelectedValue;
                            }
                        }
                    }

                    //  Alte BindingSource für DataSource zwischenspeichern, zuweisen der neuen BindingSource an die Grid-Combo
                    BindingSource targetDataSource = this.cmbBusinessPartner.DataSource as BindingSource;
                    // The combo is switched before the old source is disposed, so it is never left
                    // attached to a disposed BindingSource.
                    this.cmbBusinessPartner.DataSource = newBindingSource;

                    //  Alte Datenquelle freigeben
                    if (targetDataSource != null)
                    {
                        // Clearing DataSource before Dispose detaches the old BindingSource from
                        // its list, so it stops listening to that list's change events.
                        targetDataSource.DataSource = null;
                        targetDataSource.Dispose();
                    }

                    //  Formatierung der Combobox wieder herstellen
                    this.FormatCombo(this.cmbBusinessPartner);

                    if (selectedValue != null)
                    {
                        // The saved ID is set on the new list; FormatCombo has already run, so the
                        // selection is made on the formatted combo.
                        this.cmbBusinessPartner.SelectedValue = selectedValue;
                    }

                    break;

                // Every other controller property change is ignored here.
                default:
                    break;
            }
        }

        /// <summary>
        /// Setzt die Bindungen
        /// </summary>
        protected override void SetBindings()
        {
            // Subscriptions and bindings are added to the current presentation; OnLoad calls this
            // only when bindingSource has no data source, which keeps each binding single.
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this))
            {
                // The handler is taken off the previous presentation first, so a replaced
                // presentation no longer calls into this view and one presentation never holds it
                // twice.
                var oldDatasource = this.bindingSource.DataSource as ICompanyMaskPresentation;
                if (oldDatasource != null)
                {
                    oldDatasource.PropertyChanged -= PropertyChangedUpdateUI;
                }

                // From here on bindingSource is the shared source for the text fields below and
                // for most combo values set in FillCombo, such as SelectedBereich, SelectedOrdner
                // and SelectedRegister.
                this.bindingSource.DataSource = this.Controller.CompanyMaskPresentation;

                var presentation = this.bindingSource.DataSource as ICompanyMaskPresentation;
                if (presentation != null)
                {
                    // PropertyChangedUpdateUI reacts to client and file changes by reloading the
                    // partner combo.
                    presentation.PropertyChanged += PropertyChangedUpdateUI;
                }

                // Date boxes are bound with formatting on and OnPropertyChanged, so each text
                // change is written to the presentation at once; the designer sets
                // EmptyStringToNull, so a cleared box gives null.
                this.dtDocumentInbound.DataBindings.Add(
                    "Text", this.bindingSource, "DocumentInboundDate", true, DataSourceUpdateMode.OnPropertyChanged);

                this.dtDocumentOutbound.DataBindings.Add(
                    "Text", this.bindingSource, "DocumentOutboundDate", true, DataSourceUpdateMode.OnPropertyChanged);

                // Year and notice users use OnValidation: the value is pushed only when the
                // control validates, e.g. on leaving it, so a partial year such as "20" is not
                // written while typing; the box allows at most 4 characters in Integer format.
                this.txtYearOfAssessment.DataBindings.Add(
                    "Text", this.bindingSource, "SelectedYearOfAssessment", true, DataSourceUpdateMode.OnValidation);

                this.dtReminderDate.DataBindings.Add(
                    "Text", this.bindingSource, "ReminderDate", true, DataSourceUpdateMode.OnPropertyChanged);

                this.chkShowNote.DataBindings.Add(
                    "Checked", this.bindingSource, "ShowNote", true, DataSourceUpdateMode.OnPropertyChanged);

                this.txtNote.DataBindings.Add(
                    "Text", this.bindingSource, "Note", true, DataSourceUpdateMode.OnPropertyChanged);

                // The notice users appear as one string; besides typing, the browse button
                // replaces the list through RefreshSelectedNoticeUsers.
                this.txtNoticeEmployee.DataBindings.Add(
                    "Text", this.bindingSource, "SelectedNoticeUsersAsString", true, DataSourceUpdateMode.OnValidation);

                // Topic is bound to txtTopic only outside legacy mode; in legacy mode FillCombo
                // binds Topic to cmbTopic instead, so the two are never bound together.
                if (!Controller.GlobalSettings.UseLegacyBetreff)
                {
                    this.txtTopic.DataBindings.Add(
                        "Text", this.bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        /// <summary>
        /// Füllt die angegebenen Combobox.
        /// </summary>
        /// <param name="comboBox">Die zu füllende GridCombo.</param>
        protected override void FillCombo(ExtendedGridComboBox comboBox)
        {
            // Each branch sets display and value member names, assigns a dedicated BindingSource
            // over a presentation list, hooks ComboBeforeShowDropDown and binds the selected
            // value. Branches compare by reference, so a given combo matches one branch and an
            // unknown combo matches none; cmbTopic is handled only in legacy mode.
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this, comboBox))
            {
                if (comboBox == this.cmbCompany)
                {
                    this.cmbCompany.DropDownControl.AutoColumnFormatting = true;
                    this.cmbCompany.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbCompany.DisplayMember = "Description";
                    this.cmbCompany.ValueMember = "Number";

                    // Companies are shown by Description and stored by Number, so SelectedCompany
                    // receives the company number.
                    bindingSourceComboCompany.DataSource = this.Controller.CompanyMaskPresentation.Companies;
                    this.cmbCompany.DataSource = bindingSourceComboCompany;
                    // Removing before adding keeps one BeforeShowDropDown handler if this branch
                    // runs again; every branch below does the same.
                    this.cmbCompany.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbCompany.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    // This binding and the partner binding target the presentation object
                    // directly, not bindingSource, so WinForms gives them their own binding
                    // manager for that object.
                    this.cmbCompany.DataBindings.Add(
                        "SelectedValue",
                        this.Controller.CompanyMaskPresentation,
                        "SelectedCompany",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                // Partners are stored by ID, the value Controller_PropertyChanged saves and
                // restores. bindingSourceComboBusinessPartner2 is only the first source; a rebind
                // there replaces and disposes it, and Dispose frees whatever source the combo
                // holds last.
                if (comboBox == this.cmbBusinessPartner)
                {
                    this.cmbBusinessPartner.DropDownControl.AutoColumnFormatting = true;
                    this.cmbBusinessPartner.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbBusinessPartner.DisplayMember = "Description";
                    this.cmbBusinessPartner.ValueMember = "ID";

                    this.bindingSourceComboBusinessPartner2.DataSource = this.Controller.CompanyMaskPresentation.BusinessPartners;
                    this.cmbBusinessPartner.DataSource = this.bindingSourceComboBusinessPartner2;
                    this.cmbBusinessPartner.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbBusinessPartner.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbBusinessPartner.DataBindings.Add(
                        "SelectedValue",
                        this.Controller.CompanyMaskPresentation,
                        "SelectedBusinessPartner",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);

                    this.bindingSourceEnabledBusinessPartner.DataSource = this.Controller.CompanyMaskPresentation;
                    // No partner can be picked until a company is selected, because Enabled
                    // follows IsCompanySelected.
                    this.cmbBusinessPartner.DataBindings.Add(
                        "Enabled",
                        this.bindingSourceEnabledBusinessPartner,
                        "IsCompanySelected",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                // The type is shown and stored by ID; Controller_PropertyChanged compares this
                // value's string with a partner's Satzart to decide whether to keep the partner
                // selection.
                if (comboBox == this.cmbBusinessPartnerType)
                {
                    this.cmbBusinessPartnerType.DropDownControl.AutoColumnFormatting = true;
                    this.cmbBusinessPartnerType.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbBusinessPartnerType.DisplayMember = "ID";
                    this.cmbBusinessPartnerType.ValueMember = "ID";

                    bindingSourceComboBusinessPartnerTypes.DataSource = this.Controller.CompanyMaskPresentation.BusinessPartnerTypes;
                    this.cmbBusinessPartnerType.DataSource = bindingSourceComboBusinessPartnerTypes;
                    this.cmbBusinessPartnerType.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbBusinessPartnerType.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbBusinessPartnerType.DataBindings.Add(
                        "SelectedValue",
                        this.bindingSource,
                        "SelectedBusinessPartnerType",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                    this.cmbBusinessPartnerType.DataBindings.Add(
                        "Enabled",
                        this.Controller.CompanyMaskPresentation,
                        "IsCompanySelected",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                // Areas display Description_Dms, the same column SetSearchColumns searches, so the
                // two names must be changed together.
                if (comboBox == this.cmbArea)
                {
                    this.cmbArea.DropDownControl.AutoColumnFormatting = true;
                    this.cmbArea.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbArea.DisplayMember = "Description_Dms";
                    this.cmbArea.ValueMember = "ID";

                    bindingSourceComboArea.DataSource = this.Controller.CompanyMaskPresentation.Bereich;
                    this.cmbArea.DataSource = bindingSourceComboArea;
                    this.cmbArea.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbArea.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbArea.DataBindings.Add(
                        "SelectedValue",
                        this.bindingSource,
                        "SelectedBereich",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == this.cmbFolder)
                {
                    this.cmbFolder.DropDownControl.AutoColumnFormatting = true;
                    this.cmbFolder.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbFolder.DisplayMember = "Description";
                    this.cmbFolder.ValueMember = "ID";
                    // Folders are shown by Description and stored by ID into SelectedOrdner.
                    bindingSourceComboFolder.DataSource = this.Controller.CompanyMaskPresentation.Ordner;
                    //  Bei jeder Änderung der Ordner-Collection muss die Combobox neu sortiert werden
                    this.bindingSourceComboFolder.ListChanged -= (sender, e) =>
                    {
                        this.cmbFolder.DropDownControl.RefreshSort(0);
                    };

                    // On every change of the folder list the dropdown is re-sorted by its first
                    // column, index 0, so added entries take their sorted place.
                    this.bindingSourceComboFolder.ListChanged += (sender, e) =>
                    {
                        this.cmbFolder.DropDownControl.RefreshSort(0);
                    };
                    this.cmbFolder.DataSource = bindingSourceComboFolder;
                    this.cmbFolder.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbFolder.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbFolder.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedOrdner", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (comboBox == this.cmbRegister)
                {
                    this.cmbRegister.DropDownControl.AutoColumnFormatting = true;
                    this.cmbRegister.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbRegister.DisplayMember = "Description";
                    this.cmbRegister.ValueMember = "ID";
                    // Registers follow the folder pattern: Description shown, ID stored into
                    // SelectedRegister.
                    bindingSourceComboRegister.DataSource = this.Controller.CompanyMaskPresentation.Register;
                    //  Bei jeder Änderung der Register-Collection muss die Combobox neu sortiert werden
                    this.bindingSourceComboRegister.ListChanged -= (sender, e) =>
                    {
                        this.cmbRegister.DropDownControl.RefreshSort(0);
                    };
                    // Same re-sort rule as for folders, applied on every change of the register
                    // list.
                    this.bindingSourceComboRegister.ListChanged += (sender, e) =>
                    {
                        this.cmbRegister.DropDownControl.RefreshSort(0);
                    };
                    this.cmbRegister.DataSource = bindingSourceComboRegister;
                    this.cmbRegister.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbRegister.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbRegister.DataBindings.Add(
                        "SelectedValue",
                        this.bindingSource,
                        "SelectedRegister",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                // The combo is set up only in legacy mode; otherwise OnLoad has already removed it
                // and Topic is bound to txtTopic.
                if (comboBox == this.cmbTopic && Controller.GlobalSettings.UseLegacyBetreff)
                {
                    this.cmbTopic.DropDownControl.AutoColumnFormatting = true;
                    this.cmbTopic.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbTopic.DisplayMember = "Description";
                    this.cmbTopic.ValueMember = "ID";

                    bindingSourceComboTopic.DataSource = this.Controller.CompanyMaskPresentation.Topics;
                    this.cmbTopic.DataSource = bindingSourceComboTopic;
                    this.cmbTopic.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbTopic.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbTopic.NavigatorMode = true;
                    this.cmbTopic.AutoComplete = false;
                    this.cmbTopic.AutoValidate = AutoValidate.Disable;
                    this.cmbTopic.CausesValidation = false;

                    // GetType().GetField with NonPublic finds the field only if it is declared on
                    // the runtime type itself, not on a base class; when it is missing or not a
                    // Control the extra binding is skipped and only the outer Text binding
                    // remains.
                    System.Reflection.FieldInfo fieldInfo =
                        this.cmbTopic.GetType().GetField("innerRuntimeComboBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (fieldInfo != null)
                    {
                        Control numberComboBox = fieldInfo.GetValue(this.cmbTopic) as Control;
                        if (numberComboBox != null)
                        {
                            // Text of the inner control is bound to Topic as well, so text entered
                            // there reaches the presentation directly.
                            numberComboBox.DataBindings.Add(
                                "Text",
                                this.bindingSource,
                                "Topic",
                                true,
                                DataSourceUpdateMode.OnPropertyChanged);
                        }
                    }

                    // Topic takes the combo's text rather than an ID, the same kind of string
                    // txtTopic writes outside legacy mode.
                    this.cmbTopic.DataBindings.Add("Text", this.bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);
                }

                // Months display DisplayName and store NullableNumber into
                // SelectedMonthOfAssessment; SetSearchColumns lets a user find a month by Number,
                // Name or DisplayName.
                if (comboBox == this.cmbMonthOfAssessment)
                {
                    this.cmbMonthOfAssessment.DropDownControl.AutoColumnFormatting = true;
                    this.cmbMonthOfAssessment.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbMonthOfAssessment.DisplayMember = "DisplayName";
                    this.cmbMonthOfAssessment.ValueMember = "NullableNumber";

                    bindingSourceComboMonthOfAssessment.DataSource = this.Controller.CompanyMaskPresentation.MonthOfAssessment;
                    this.cmbMonthOfAssessment.DataSource = bindingSourceComboMonthOfAssessment;
                    this.cmbMonthOfAssessment.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbMonthOfAssessment.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbMonthOfAssessment.DataBindings.Add(
                "SelectedValue",
                this.bindingSource,
                "SelectedMonthOfAssessment",
                true,
                DataSourceUpdateMode.OnPropertyChanged);
                }

                // Document states show Description and store ID into SelectedDocumentStatus.
                if (comboBox == this.cmbDocumentState)
                {
                    this.cmbDocumentState.DropDownControl.AutoColumnFormatting = true;
                    this.cmbDocumentState.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbDocumentState.DisplayMember = "Description";
                    this.cmbDocumentState.ValueMember = "ID";

                    bindingSourceComboDocumentState.DataSource = this.Controller.CompanyMaskPresentation.DocumentStatus;
                    this.cmbDocumentState.DataSource = bindingSourceComboDocumentState;
                    this.cmbDocumentState.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbDocumentState.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    this.cmbDocumentState.DataBindings.Add(
                        "SelectedValue",
                        this.bindingSource,
                        "SelectedDocumentStatus",
                        true,
                        DataSourceUpdateMode.OnPropertyChanged);
                }

                // Responsible users are shown by Longname, the only search column for this combo,
                // and stored by ID into SelectedDmsUser.
                if (comboBox == this.cmbResponsible)
                {
                    this.cmbResponsible.DropDownControl.AutoColumnFormatting = true;
                    this.cmbResponsible.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbResponsible.DisplayMember = "Longname";
                    this.cmbResponsible.ValueMember = "ID";
                    this.bindingSourceComboDmsUsers.DataSource = this.Controller.CompanyMaskPresentation.DmsUsers;
                    this.cmbResponsible.DataSource = this.bindingSourceComboDmsUsers;

                    this.cmbResponsible.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    this.cmbResponsible.BeforeShowDropDown += this.ComboBeforeShowDropDown;

                    this.cmbResponsible.DataBindings.Add(
                    "SelectedValue", this.bindingSource, "SelectedDmsUser", true, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        /// <summary>
        /// Formatiert den GridCombo.
        /// </summary>
        /// <param name="targetCombo">Der ExtendedGridComboBox.</param>
        protected override void FormatCombo(ExtendedGridComboBox targetCombo)
        {
            // Called again after each source swap in Controller_PropertyChanged and
            // PropertyChangedUpdateUI, so the shared grid formatting and search columns are
            // applied to the new columns.
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this, targetCombo))
            {
                GridPresentation.FormatGridCombo(targetCombo);
                this.SetSearchColumns(targetCombo);
            }
        }

        /// <summary>
        /// Setzt die Spalten nach welchen durchsucht werden soll.
        /// </summary>
        /// <param name="comboBox">Die zu durchsuchende ComboBox.</param>
        protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this, comboBox))
            {
                // Every combo is set to search visible columns; combos without a branch below,
                // such as cmbTopic, keep only this setting.
                comboBox.SearchColumnsOption = SearchColumnsOption.Visible;

                // Column names here must match the bound items' member names used in FillCombo,
                // e.g. Description_Dms for areas and Longname for users.
                if (comboBox == this.cmbArea)
                {
                    comboBox.SetSearchColumns("Description_Dms");
                }
                if (comboBox == this.cmbMonthOfAssessment)
                {
                    comboBox.SetSearchColumns(
                        "Number",
                        "Name",
                        "DisplayName");
                }
                if (comboBox == this.cmbFolder ||
                    comboBox == this.cmbRegister ||
                    comboBox == this.cmbDocumentState)
                {
                    comboBox.SetSearchColumns("Description");
                }
                if (comboBox == this.cmbBusinessPartner ||
                    comboBox == this.cmbCompany)
                {
                    comboBox.SetSearchColumns("Number", "Description");
                }
                if (comboBox == this.cmbResponsible)
                {
                    comboBox.SetSearchColumns("Longname");
                }
                if (comboBox == this.cmbBusinessPartnerType)
                {
                    comboBox.SetSearchColumns("ID");
                }
            }
        }

        /// <summary>
        /// Gibt im Falle von disposing verwendete Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen entsorgt werden sollen, andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only for an explicit dispose is the partner combo's current BindingSource released;
            // after a rebind in Controller_PropertyChanged it was created in code, not in
            // components, so components.Dispose would not free it.
            if (disposing)
            {
                //  Zielposition Datengitter freigeben.
                BindingSource targetBindingSource = this.cmbBusinessPartner.DataSource as BindingSource;

                if (targetBindingSource != null)
                {
                    // Data source is cleared before Dispose, as in the rebind handler, so the list
                    // is detached first.
                    targetBindingSource.DataSource = null;
                    targetBindingSource.Dispose();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The base dispose runs in both cases, also when called from a finalizer.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Aktualisiert die Sichtelemente.
        /// </summary>
        /// <param name="sender">Der Sender des Events.</param>
        /// <param name="e">Das PropertyChanged Eventargument.</param>
        private void PropertyChangedUpdateUI(object sender, PropertyChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this, sender, e))
            {
                // Both handled property names lead to the partner combo; any other name returns at
                // once, before any data source is touched.
                ExtendedGridComboBox targetCombo = null;

                //  Je nach geändertem Property, wird die entsprechende Grid Combo unten aufgelöst
                switch (e.PropertyName)
                {
                    case "SelectedClientNumber":
                        targetCombo = this.cmbBusinessPartner;
                        break;

                    case "SelectedLawfile":
                        targetCombo = this.cmbBusinessPartner;
                        break;
                       
                    default:
                        return;
                }

                //  Datenquelle zwischenspeichern, um BindingSource freigeben zu können
                BindingSource comboMembersSource = targetCombo.DataSource as BindingSource;

                if (comboMembersSource != null)
                {
                    // Only a lazy load collection behind the combo's BindingSource is handled; any
                    // other list type or source leaves the combo unchanged.
                    PeldeRel.DocTrayPlugIn.Common.ILazyLoadCollection lazyLoadCollection = comboMembersSource.DataSource as PeldeRel.DocTrayPlugIn.Common.ILazyLoadCollection;

                    //  Ist die Datenquelle eine Lazy Load Collection
                    if (lazyLoadCollection != null)
                    {
                        //  und wurde die Collection weder komplett und auch nicht mit Einzelwert geladen,
                        //  versucht er nach der Änderung der entsprechenden Eigenschaft, die Collection mit einem Einzelwert (Mandant/Aktennummer) zu laden
                        //  und die Sicht zu aktualisieren
                        if (!lazyLoadCollection.IsLoaded)
                        {
                            // Stays false when LoadSingleValue reports nothing loaded or when the
                            // changed property has no case below, and then the combo is left as it
                            // is.
                            bool singledLoaded = false;

                            switch (e.PropertyName)
                            {
                                case "SelectedClientNumber":
                                    // The presentation is passed so the collection can load the
                                    // single entry for its current selection; the boolean result
                                    // reports whether a load happened.
                                    singledLoaded = lazyLoadCollection.LoadSingleValue(this.Controller.CompanyMaskPresentation, true);
                                    break;
                                case "SelectedLawfile":
                                    singledLoaded = lazyLoadCollection.LoadSingleValue(this.Controller.CompanyMaskPresentation, true);
                                    break;
                            }

                            // After a single load the same source is reassigned so the combo
                            // rebuilds its rows and columns, each binding rereads its value from
                            // the presentation, and formatting is reapplied. The rereading must
                            // come after the reassignment, or the bound value would find no
                            // matching row.
                            if (singledLoaded)
                            {
                                if (!targetCombo.DropDownControl.AutoColumnFormatting)
                                {
                                    targetCombo.DropDownControl.AutoColumnFormatting = true;
                                }

                                targetCombo.DataSource = comboMembersSource;

                                // ReadValue pulls each bound property, such as
                                // SelectedBusinessPartner and Enabled, from the data source into
                                // the combo.
                                foreach (Binding bd in targetCombo.DataBindings)
                                {
                                    bd.ReadValue();
                                }

                                this.FormatCombo(targetCombo);
                            }
                        }
                        else
                        {
                            // For a fully loaded collection nothing reloads; only when column
                            // formatting is off is it switched on and the source reassigned once,
                            // and later calls do nothing.
                            if (!targetCombo.DropDownControl.AutoColumnFormatting)
                            {
                                targetCombo.DropDownControl.AutoColumnFormatting = true;
                                //  Um formatierung einzustellen, muss man einmal einzuweisen, daher erneute Zuweisung
                                targetCombo.DataSource = comboMembersSource;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fügt im Index ein Benutzer zur Kenntisnahme hinzu.
        /// </summary>
        /// <param name="sender">Der Auslöser dieses Events.</param>
        /// <param name="e">Die EventArgs.</param>
        private void btnBrowseNoticeEmployee_Click(object sender, EventArgs e)
        {
            // The notice-user selection goes through IDmsDataAccess from the work item's services,
            // and the current selection is passed so the browse starts from it.
            IList<String> newNoticeEmployees = this.Controller.WorkItem.Services.Get<PeldeRel.DocTrayPlugIn.Data.Dms.IDmsDataAccess>()
                    .BrowseMultipleUsers(this.Controller.WorkItem, this.Controller.CompanyMaskPresentation.SelectedNoticeUsers);

            // The returned list is handed to the presentation, which owns the selection behind
            // SelectedNoticeUsersAsString.
            this.Controller.CompanyMaskPresentation.RefreshSelectedNoticeUsers(newNoticeEmployees);
        }

        /// <summary>
        /// Wählt im Index einen Geschäftspartner aus.
        /// </summary>
        /// <param name="sender">Der Auslöser dieses Events.</param>
        /// <param name="e">Die EventArgs.</param>
        private void btnBrowseCompanyPartner_Click(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Interface, Namespace.TraceCategory, this, sender, e))
            {
                // No presentation means nothing to browse; the click is then ignored.
                if (null == this.Controller.CompanyMaskPresentation)
                {
                    return;
                }

                // The presentation does the selection; the partner combo follows through its
                // SelectedValue binding to SelectedBusinessPartner when the presentation reports
                // the change.
                this.Controller.CompanyMaskPresentation.SelectBusinessPartnerByBrowsing();
            }
        }

        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblBusinessPartner;
        /// <summary>
        /// Main binding source for the text fields and most combo values; SetBindings sets its data
        /// source to the presentation and OnLoad checks it to avoid binding twice.
        /// </summary>
        private BindingSource bindingSource;
        private Panel panelBusinessPartnerType;
        private FlowLayoutPanel flowLayoutArchiveData;
        private Panel panelYearOfAssessment;
        /// <summary>
        /// Year box: Integer format, at most 4 characters, written to the presentation on
        /// validation.
        /// </summary>
        private ExtendedTextBox txtYearOfAssessment;
        private Panel panelMonthOfAssessment;
        private ExtendedGridComboBox cmbMonthOfAssessment;
        private Label lblMonthOfAssessment;
        private Panel panelArea;
        private ExtendedGridComboBox cmbArea;
        private Label lblAreaFolderRegister;
        private Panel panelResponsible;
        private ExtendedGridComboBox cmbResponsible;
        private Label lblResponsible;
        private Panel panelNote;
        private ExtendedTextBox txtNote;
        private ExtendedTextBox dtDocumentInbound;
        private Panel panelDocumentInbound;
        private Panel panelNoticeEmployees;
        /// <summary>
        /// Shows the notice users as one string; the browse button beside it replaces the list.
        /// </summary>
        private ExtendedTextBox txtNoticeEmployee;
        private Button btnBrowseNoticeEmployee;
        private Panel panelFolder;
        private ExtendedGridComboBox cmbFolder;
        private CheckBox chkShowNote;
        private Panel panelReminderDate;
        private ExtendedTextBox dtReminderDate;
        private Panel panelCompany;
        private Label lblCompany;
        private ExtendedGridComboBox cmbCompany;
        private Panel panelDocumentState;
        private ExtendedGridComboBox cmbDocumentState;
        private Label lblDocumentState;
        private Panel panelDocumentOutbound;
        private ExtendedTextBox dtDocumentOutbound;
        private ExtendedGridComboBox cmbBusinessPartnerType;
        private Panel panelRegister;
        private ExtendedGridComboBox cmbRegister;
        private Label lblRegister;
        private Panel panelTopic;
        /// <summary>
        /// After OnLoad only one of txtTopic and cmbTopic stays in panelTopic, depending on
        /// UseLegacyBetreff.
        /// </summary>
        private ExtendedTextBox txtTopic;
        private ExtendedGridComboBox cmbTopic;
        private Label lblTopic;
        private Panel panelBusinessPartner;
        private ExtendedGridComboBox cmbBusinessPartner;
        private Button btnBrowseCompanyPartner;
        /// <summary>
        /// Source for the partner browse button's Enabled binding, set to the presentation in
        /// OnLoad.
        /// </summary>
        private BindingSource bindingSourceEnabled;
        private BindingSource bindingSourceComboCompany;
        /// <summary>
        /// First source of the partner combo, set in FillCombo; Controller_PropertyChanged may
        /// replace and dispose it.
        /// </summary>
        private BindingSource bindingSourceComboBusinessPartner2;
        /// <summary>
        /// Source for the partner combo's Enabled binding on IsCompanySelected.
        /// </summary>
        private BindingSource bindingSourceEnabledBusinessPartner;
        private BindingSource bindingSourceComboBusinessPartnerTypes; 
        private BindingSource bindingSourceComboArea;
        /// <summary>
        /// Source of the folder combo; its ListChanged re-sorts the dropdown.
        /// </summary>
        private BindingSource bindingSourceComboFolder;
        /// <summary>
        /// Source of the register combo; its ListChanged re-sorts the dropdown as well.
        /// </summary>
        private BindingSource bindingSourceComboRegister;
        private BindingSource bindingSourceComboTopic;
        private BindingSource bindingSourceComboMonthOfAssessment;
        private BindingSource bindingSourceComboDocumentState;
        /// <summary>
        /// Source of the responsible combo, wrapping the presentation's DmsUsers list.
        /// </summary>
        private BindingSource bindingSourceComboDmsUsers;

        /// <summary>
        /// Initializes the designer.
        /// </summary>
        /// <remarks>Diese Methode wird vom UI-Designer erstellt.</remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblBusinessPartner = new System.Windows.Forms.Label();
            this.panelBusinessPartnerType = new System.Windows.Forms.Panel();
            this.cmbBusinessPartnerType = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.flowLayoutArchiveData = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDocumentInbound = new System.Windows.Forms.Panel();
            this.dtDocumentInbound = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelDocumentOutbound = new System.Windows.Forms.Panel();
            this.dtDocumentOutbound = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelCompany = new System.Windows.Forms.Panel();
            this.lblCompany = new System.Windows.Forms.Label();
            this.cmbCompany = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelBusinessPartner = new System.Windows.Forms.Panel();
            this.btnBrowseCompanyPartner = new System.Windows.Forms.Button();
            this.cmbBusinessPartner = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelArea = new System.Windows.Forms.Panel();
            this.cmbArea = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblAreaFolderRegister = new System.Windows.Forms.Label();
            this.panelFolder = new System.Windows.Forms.Panel();
            this.cmbFolder = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelRegister = new System.Windows.Forms.Panel();
            this.lblRegister = new System.Windows.Forms.Label();
            this.cmbRegister = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelTopic = new System.Windows.Forms.Panel();
            this.txtTopic = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.cmbTopic = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblTopic = new System.Windows.Forms.Label();
            this.panelYearOfAssessment = new System.Windows.Forms.Panel();
            this.txtYearOfAssessment = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelMonthOfAssessment = new System.Windows.Forms.Panel();
            this.cmbMonthOfAssessment = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblMonthOfAssessment = new System.Windows.Forms.Label();
            this.panelResponsible = new System.Windows.Forms.Panel();
            this.cmbResponsible = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.panelDocumentState = new System.Windows.Forms.Panel();
            this.cmbDocumentState = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.lblDocumentState = new System.Windows.Forms.Label();
            this.panelReminderDate = new System.Windows.Forms.Panel();
            this.dtReminderDate = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.panelNoticeEmployees = new System.Windows.Forms.Panel();
            this.txtNoticeEmployee = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.btnBrowseNoticeEmployee = new System.Windows.Forms.Button();
            this.panelNote = new System.Windows.Forms.Panel();
            this.txtNote = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.chkShowNote = new System.Windows.Forms.CheckBox();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceEnabled = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboCompany = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboBusinessPartner2 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceEnabledBusinessPartner = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboBusinessPartnerTypes = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboArea = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboFolder = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboRegister = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboTopic = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboMonthOfAssessment = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboDocumentState = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboDmsUsers = new System.Windows.Forms.BindingSource(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelBusinessPartnerType.SuspendLayout();
            this.flowLayoutArchiveData.SuspendLayout();
            this.panelDocumentInbound.SuspendLayout();
            this.panelDocumentOutbound.SuspendLayout();
            this.panelCompany.SuspendLayout();
            this.panelBusinessPartner.SuspendLayout();
            this.panelArea.SuspendLayout();
            this.panelFolder.SuspendLayout();
            this.panelRegister.SuspendLayout();
            this.panelTopic.SuspendLayout();
            this.panelYearOfAssessment.SuspendLayout();
            this.panelMonthOfAssessment.SuspendLayout();
            this.panelResponsible.SuspendLayout();
            this.panelDocumentState.SuspendLayout();
            this.panelReminderDate.SuspendLayout();
            this.panelNoticeEmployees.SuspendLayout();
            this.panelNote.SuspendLayout();
            this.txtNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboBusinessPartner2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceEnabledBusinessPartner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboBusinessPartnerTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboMonthOfAssessment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDocumentState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDmsUsers)).BeginInit();
            this.SuspendLayout();
            //
            // lblBusinessPartner
            // 
            this.lblBusinessPartner.AutoSize = true;
            this.lblBusinessPartner.Location = new System.Drawing.Point(2, 5);
            this.lblBusinessPartner.Name = "lblBusinessPartner";
            this.presentationProvider.SetPresentationFormat(this.lblBusinessPartner, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblBusinessPartner, "CompanyMask.BusinessPartner");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblBusinessPartner, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblBusinessPartner.Size = new System.Drawing.Size(91, 13);
            this.lblBusinessPartner.TabIndex = 1;
            this.lblBusinessPartner.Text = "Geschäftspartner:";
            this.presentationProvider.SetUseImage(this.lblBusinessPartner, true);
            this.presentationProvider.SetUseToolTip(this.lblBusinessPartner, true);
            // 
            // panelBusinessPartnerType
            // 
            this.panelBusinessPartnerType.Controls.Add(this.cmbBusinessPartnerType);
            this.panelBusinessPartnerType.Controls.Add(this.lblBusinessPartner);
            this.panelBusinessPartnerType.Location = new System.Drawing.Point(0, 56);
            this.panelBusinessPartnerType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelBusinessPartnerType.Name = "panelBusinessPartnerType";
            this.presentationProvider.SetPresentationKey(this.panelBusinessPartnerType, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelBusinessPartnerType, null);
            this.panelBusinessPartnerType.Size = new System.Drawing.Size(179, 23);
            this.panelBusinessPartnerType.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.panelBusinessPartnerType, true);
            this.presentationProvider.SetUseText(this.panelBusinessPartnerType, true);
            this.presentationProvider.SetUseToolTip(this.panelBusinessPartnerType, true);
            // 
            // cmbBusinessPartnerType
            // 
            this.cmbBusinessPartnerType.AccessibleName = "ExtendedGridComboBox";
            this.cmbBusinessPartnerType.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbBusinessPartnerType.DisplayMember = null;
            this.cmbBusinessPartnerType.Location = new System.Drawing.Point(125, 1);
            this.cmbBusinessPartnerType.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbBusinessPartnerType.Name = "cmbBusinessPartnerType";
            this.markerProvider.SetNoteLinkText(this.cmbBusinessPartnerType, "");
            this.markerProvider.SetNoteText(this.cmbBusinessPartnerType, "");
            this.cmbBusinessPartnerType.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbBusinessPartnerType, "CompanyMask.BusinessPartnerType");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbBusinessPartnerType, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbBusinessPartnerType.SelectedItem = null;
            this.cmbBusinessPartnerType.SelectedRow = null;
            this.cmbBusinessPartnerType.SelectedValue = null;
            this.cmbBusinessPartnerType.Size = new System.Drawing.Size(50, 21);
            this.cmbBusinessPartnerType.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbBusinessPartnerType, true);
            this.presentationProvider.SetUseText(this.cmbBusinessPartnerType, true);
            this.presentationProvider.SetUseToolTip(this.cmbBusinessPartnerType, true);
            this.cmbBusinessPartnerType.ValueMember = null;
            // 
            // flowLayoutArchiveData
            // 
            this.flowLayoutArchiveData.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentInbound);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentOutbound);
            this.flowLayoutArchiveData.Controls.Add(this.panelCompany);
            this.flowLayoutArchiveData.Controls.Add(this.panelBusinessPartnerType);
            this.flowLayoutArchiveData.Controls.Add(this.panelBusinessPartner);
            this.flowLayoutArchiveData.Controls.Add(this.panelArea);
            this.flowLayoutArchiveData.Controls.Add(this.panelFolder);
            this.flowLayoutArchiveData.Controls.Add(this.panelRegister);
            this.flowLayoutArchiveData.Controls.Add(this.panelTopic);
            this.flowLayoutArchiveData.Controls.Add(this.panelYearOfAssessment);
            this.flowLayoutArchiveData.Controls.Add(this.panelMonthOfAssessment);
            this.flowLayoutArchiveData.Controls.Add(this.panelResponsible);
            this.flowLayoutArchiveData.Controls.Add(this.panelDocumentState);
            this.flowLayoutArchiveData.Controls.Add(this.panelReminderDate);
            this.flowLayoutArchiveData.Controls.Add(this.panelNoticeEmployees);
            this.flowLayoutArchiveData.Controls.Add(this.panelNote);
            this.flowLayoutArchiveData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutArchiveData.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutArchiveData.Name = "flowLayoutArchiveData";
            this.presentationProvider.SetPresentationKey(this.flowLayoutArchiveData, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutArchiveData, null);
            this.flowLayoutArchiveData.Size = new System.Drawing.Size(498, 390);
            this.flowLayoutArchiveData.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutArchiveData, true);
            this.presentationProvider.SetUseText(this.flowLayoutArchiveData, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutArchiveData, true);
            // 
            // panelDocumentInbound
            // 
            this.panelDocumentInbound.Controls.Add(this.dtDocumentInbound);
            this.panelDocumentInbound.Location = new System.Drawing.Point(0, 0);
            this.panelDocumentInbound.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentInbound.Name = "panelDocumentInbound";
            this.panelDocumentInbound.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentInbound, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentInbound, null);
            this.panelDocumentInbound.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentInbound.TabIndex = 17;
            this.presentationProvider.SetUseImage(this.panelDocumentInbound, true);
            this.presentationProvider.SetUseText(this.panelDocumentInbound, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentInbound, true);
            // 
            // dtDocumentInbound
            // 
            this.dtDocumentInbound.AutoSetCaption = false;
            this.dtDocumentInbound.Caption = "Eingangsdatum:";
            this.dtDocumentInbound.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.dtDocumentInbound.CaptionPaddingX = 0;
            this.dtDocumentInbound.CaptionPaddingY = 0;
            this.dtDocumentInbound.CaptionWidth = 122;
            this.dtDocumentInbound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDocumentInbound.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtDocumentInbound.Location = new System.Drawing.Point(2, 0);
            this.dtDocumentInbound.MaxLength = 10;
            this.dtDocumentInbound.Name = "dtDocumentInbound";
            this.markerProvider.SetNoteLinkText(this.dtDocumentInbound, "");
            this.markerProvider.SetNoteText(this.dtDocumentInbound, "");
            this.dtDocumentInbound.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyStringToNull;
            this.presentationProvider.SetPresentationKey(this.dtDocumentInbound, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDocumentInbound, null);
            this.dtDocumentInbound.Size = new System.Drawing.Size(228, 22);
            this.dtDocumentInbound.TabIndex = 2;
            this.dtDocumentInbound.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseImage(this.dtDocumentInbound, true);
            this.presentationProvider.SetUseText(this.dtDocumentInbound, true);
            this.presentationProvider.SetUseToolTip(this.dtDocumentInbound, true);
            // 
            // panelDocumentOutbound
            // 
            this.panelDocumentOutbound.Controls.Add(this.dtDocumentOutbound);
            this.panelDocumentOutbound.Location = new System.Drawing.Point(240, 0);
            this.panelDocumentOutbound.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentOutbound.Name = "panelDocumentOutbound";
            this.panelDocumentOutbound.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentOutbound, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentOutbound, null);
            this.panelDocumentOutbound.Size = new System.Drawing.Size(258, 23);
            this.panelDocumentOutbound.TabIndex = 18;
            this.presentationProvider.SetUseImage(this.panelDocumentOutbound, true);
            this.presentationProvider.SetUseText(this.panelDocumentOutbound, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentOutbound, true);
            // 
            // dtDocumentOutbound
            // 
            this.dtDocumentOutbound.AutoSetCaption = false;
            this.dtDocumentOutbound.Caption = "Ausgangsdatum:";
            this.dtDocumentOutbound.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.dtDocumentOutbound.CaptionPaddingX = 0;
            this.dtDocumentOutbound.CaptionPaddingY = 0;
            this.dtDocumentOutbound.CaptionWidth = 122;
            this.dtDocumentOutbound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDocumentOutbound.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtDocumentOutbound.Location = new System.Drawing.Point(2, 0);
            this.dtDocumentOutbound.MaxLength = 10;
            this.dtDocumentOutbound.Name = "dtDocumentOutbound";
            this.markerProvider.SetNoteLinkText(this.dtDocumentOutbound, "");
            this.markerProvider.SetNoteText(this.dtDocumentOutbound, "");
            this.dtDocumentOutbound.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyStringToNull;
            this.presentationProvider.SetPresentationKey(this.dtDocumentOutbound, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtDocumentOutbound, null);
            this.dtDocumentOutbound.Size = new System.Drawing.Size(246, 22);
            this.dtDocumentOutbound.TabIndex = 2;
            this.dtDocumentOutbound.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseImage(this.dtDocumentOutbound, true);
            this.presentationProvider.SetUseText(this.dtDocumentOutbound, true);
            this.presentationProvider.SetUseToolTip(this.dtDocumentOutbound, true);
            // 
            // panelCompany
            // 
            this.panelCompany.Controls.Add(this.lblCompany);
            this.panelCompany.Controls.Add(this.cmbCompany);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelCompany, true);
            this.panelCompany.Location = new System.Drawing.Point(0, 28);
            this.panelCompany.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelCompany.Name = "panelCompany";
            this.presentationProvider.SetPresentationKey(this.panelCompany, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelCompany, null);
            this.panelCompany.Size = new System.Drawing.Size(498, 23);
            this.panelCompany.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.panelCompany, true);
            this.presentationProvider.SetUseText(this.panelCompany, true);
            this.presentationProvider.SetUseToolTip(this.panelCompany, true);
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(2, 5);
            this.lblCompany.Name = "lblCompany";
            this.presentationProvider.SetPresentationFormat(this.lblCompany, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblCompany, "CompanyMask.Company");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblCompany, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblCompany.Size = new System.Drawing.Size(74, 13);
            this.lblCompany.TabIndex = 1;
            this.lblCompany.Text = "Unternehmen:";
            this.presentationProvider.SetUseImage(this.lblCompany, true);
            this.presentationProvider.SetUseToolTip(this.lblCompany, true);
            // 
            // cmbCompany
            // 
            this.cmbCompany.AccessibleName = "ExtendedGridComboBox";
            this.cmbCompany.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbCompany.DisplayMember = null;
            this.cmbCompany.Location = new System.Drawing.Point(125, 1);
            this.cmbCompany.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbCompany.Name = "cmbCompany";
            this.markerProvider.SetNoteLinkText(this.cmbCompany, "");
            this.markerProvider.SetNoteText(this.cmbCompany, "");
            this.cmbCompany.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbCompany, "CompanyMask.Company");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbCompany, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbCompany.SelectedItem = null;
            this.cmbCompany.SelectedRow = null;
            this.cmbCompany.SelectedValue = null;
            this.cmbCompany.Size = new System.Drawing.Size(363, 21);
            this.cmbCompany.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbCompany, true);
            this.presentationProvider.SetUseText(this.cmbCompany, true);
            this.presentationProvider.SetUseToolTip(this.cmbCompany, true);
            this.cmbCompany.ValueMember = null;
            // 
            // panelBusinessPartner
            // 
            this.panelBusinessPartner.Controls.Add(this.btnBrowseCompanyPartner);
            this.panelBusinessPartner.Controls.Add(this.cmbBusinessPartner);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelBusinessPartner, true);
            this.panelBusinessPartner.Location = new System.Drawing.Point(179, 56);
            this.panelBusinessPartner.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelBusinessPartner.Name = "panelBusinessPartner";
            this.presentationProvider.SetPresentationKey(this.panelBusinessPartner, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelBusinessPartner, null);
            this.panelBusinessPartner.Size = new System.Drawing.Size(319, 23);
            this.panelBusinessPartner.TabIndex = 24;
            this.presentationProvider.SetUseImage(this.panelBusinessPartner, true);
            this.presentationProvider.SetUseText(this.panelBusinessPartner, true);
            this.presentationProvider.SetUseToolTip(this.panelBusinessPartner, true);
            // 
            // btnBrowseCompanyPartner
            // 
            this.btnBrowseCompanyPartner.Location = new System.Drawing.Point(287, 1);
            this.btnBrowseCompanyPartner.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnBrowseCompanyPartner.Name = "btnBrowseCompanyPartner";
            this.markerProvider.SetNoteLinkText(this.btnBrowseCompanyPartner, "");
            this.markerProvider.SetNoteText(this.btnBrowseCompanyPartner, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseCompanyPartner, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseCompanyPartner, null);
            this.btnBrowseCompanyPartner.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseCompanyPartner.TabIndex = 4;
            this.presentationProvider.SetUseImage(this.btnBrowseCompanyPartner, true);
            this.presentationProvider.SetUseText(this.btnBrowseCompanyPartner, true);
            this.presentationProvider.SetUseToolTip(this.btnBrowseCompanyPartner, true);
            this.btnBrowseCompanyPartner.UseVisualStyleBackColor = true;
            this.btnBrowseCompanyPartner.Click += new System.EventHandler(this.btnBrowseCompanyPartner_Click);
            // 
            // cmbBusinessPartner
            // 
            this.cmbBusinessPartner.AccessibleName = "ExtendedGridComboBox";
            this.cmbBusinessPartner.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbBusinessPartner.DisplayMember = null;
            this.cmbBusinessPartner.Location = new System.Drawing.Point(3, 1);
            this.cmbBusinessPartner.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbBusinessPartner.Name = "cmbBusinessPartner";
            this.markerProvider.SetNoteLinkText(this.cmbBusinessPartner, "");
            this.markerProvider.SetNoteText(this.cmbBusinessPartner, "");
            this.cmbBusinessPartner.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbBusinessPartner, "CompanyMask.BusinessPartner");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbBusinessPartner, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbBusinessPartner.SelectedItem = null;
            this.cmbBusinessPartner.SelectedRow = null;
            this.cmbBusinessPartner.SelectedValue = null;
            this.cmbBusinessPartner.Size = new System.Drawing.Size(276, 21);
            this.cmbBusinessPartner.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.cmbBusinessPartner, true);
            this.presentationProvider.SetUseText(this.cmbBusinessPartner, true);
            this.presentationProvider.SetUseToolTip(this.cmbBusinessPartner, true);
            this.cmbBusinessPartner.ValueMember = null;
            // 
            // panelArea
            // 
            this.panelArea.Controls.Add(this.cmbArea);
            this.panelArea.Controls.Add(this.lblAreaFolderRegister);
            this.panelArea.Location = new System.Drawing.Point(0, 84);
            this.panelArea.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelArea.Name = "panelArea";
            this.presentationProvider.SetPresentationKey(this.panelArea, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelArea, null);
            this.panelArea.Size = new System.Drawing.Size(266, 23);
            this.panelArea.TabIndex = 8;
            this.presentationProvider.SetUseImage(this.panelArea, true);
            this.presentationProvider.SetUseText(this.panelArea, true);
            this.presentationProvider.SetUseToolTip(this.panelArea, true);
            // 
            // cmbArea
            // 
            this.cmbArea.AccessibleName = "ExtendedGridComboBox";
            this.cmbArea.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbArea.DisplayMember = null;
            this.cmbArea.Location = new System.Drawing.Point(125, 1);
            this.cmbArea.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbArea.Name = "cmbArea";
            this.markerProvider.SetNoteLinkText(this.cmbArea, "");
            this.markerProvider.SetNoteText(this.cmbArea, "");
            this.cmbArea.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbArea, "IndexMask.Area");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbArea, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbArea.SelectedItem = null;
            this.cmbArea.SelectedRow = null;
            this.cmbArea.SelectedValue = null;
            this.cmbArea.Size = new System.Drawing.Size(141, 21);
            this.cmbArea.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbArea, true);
            this.presentationProvider.SetUseText(this.cmbArea, true);
            this.presentationProvider.SetUseToolTip(this.cmbArea, true);
            this.cmbArea.ValueMember = null;
            // 
            // lblAreaFolderRegister
            // 
            this.lblAreaFolderRegister.AutoSize = true;
            this.lblAreaFolderRegister.Location = new System.Drawing.Point(2, 5);
            this.lblAreaFolderRegister.Name = "lblAreaFolderRegister";
            this.presentationProvider.SetPresentationFormat(this.lblAreaFolderRegister, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblAreaFolderRegister, "IndexMask.AreaFolder");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblAreaFolderRegister, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblAreaFolderRegister.Size = new System.Drawing.Size(83, 13);
            this.lblAreaFolderRegister.TabIndex = 4;
            this.lblAreaFolderRegister.Text = "Bereich/Ordner:";
            this.presentationProvider.SetUseImage(this.lblAreaFolderRegister, true);
            this.presentationProvider.SetUseText(this.lblAreaFolderRegister, true);
            this.presentationProvider.SetUseToolTip(this.lblAreaFolderRegister, true);
            // 
            // panelFolder
            // 
            this.panelFolder.Controls.Add(this.cmbFolder);
            this.panelFolder.Location = new System.Drawing.Point(266, 84);
            this.panelFolder.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelFolder.Name = "panelFolder";
            this.panelFolder.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.presentationProvider.SetPresentationKey(this.panelFolder, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelFolder, null);
            this.panelFolder.Size = new System.Drawing.Size(232, 23);
            this.panelFolder.TabIndex = 20;
            this.presentationProvider.SetUseImage(this.panelFolder, true);
            this.presentationProvider.SetUseText(this.panelFolder, true);
            this.presentationProvider.SetUseToolTip(this.panelFolder, true);
            // 
            // cmbFolder
            // 
            this.cmbFolder.AccessibleName = "ExtendedGridComboBox";
            this.cmbFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbFolder.DisplayMember = null;
            this.cmbFolder.Location = new System.Drawing.Point(28, 1);
            this.cmbFolder.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbFolder.Name = "cmbFolder";
            this.markerProvider.SetNoteLinkText(this.cmbFolder, "");
            this.markerProvider.SetNoteText(this.cmbFolder, "");
            this.cmbFolder.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbFolder, "IndexMask.Folder");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbFolder, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbFolder.SelectedItem = null;
            this.cmbFolder.SelectedRow = null;
            this.cmbFolder.SelectedValue = null;
            this.cmbFolder.Size = new System.Drawing.Size(194, 21);
            this.cmbFolder.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbFolder, true);
            this.presentationProvider.SetUseText(this.cmbFolder, true);
            this.presentationProvider.SetUseToolTip(this.cmbFolder, true);
            this.cmbFolder.ValueMember = null;
            // 
            // panelRegister
            // 
            this.panelRegister.Controls.Add(this.lblRegister);
            this.panelRegister.Controls.Add(this.cmbRegister);
            this.panelRegister.Location = new System.Drawing.Point(0, 112);
            this.panelRegister.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelRegister.Name = "panelRegister";
            this.panelRegister.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.presentationProvider.SetPresentationKey(this.panelRegister, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelRegister, null);
            this.panelRegister.Size = new System.Drawing.Size(498, 23);
            this.panelRegister.TabIndex = 22;
            this.presentationProvider.SetUseImage(this.panelRegister, true);
            this.presentationProvider.SetUseText(this.panelRegister, true);
            this.presentationProvider.SetUseToolTip(this.panelRegister, true);
            // 
            // lblRegister
            // 
            this.lblRegister.AutoSize = true;
            this.lblRegister.Location = new System.Drawing.Point(2, 5);
            this.lblRegister.Name = "lblRegister";
            this.presentationProvider.SetPresentationFormat(this.lblRegister, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblRegister, "IndexMask.Register");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblRegister, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblRegister.Size = new System.Drawing.Size(49, 13);
            this.lblRegister.TabIndex = 5;
            this.lblRegister.Text = "Register:";
            this.presentationProvider.SetUseImage(this.lblRegister, true);
            this.presentationProvider.SetUseText(this.lblRegister, true);
            this.presentationProvider.SetUseToolTip(this.lblRegister, true);
            // 
            // cmbRegister
            // 
            this.cmbRegister.AccessibleName = "ExtendedGridComboBox";
            this.cmbRegister.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbRegister.DisplayMember = null;
            this.cmbRegister.Location = new System.Drawing.Point(125, 1);
            this.cmbRegister.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbRegister.Name = "cmbRegister";
            this.markerProvider.SetNoteLinkText(this.cmbRegister, "");
            this.markerProvider.SetNoteText(this.cmbRegister, "");
            this.cmbRegister.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbRegister, "IndexMask.Register");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbRegister, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbRegister.SelectedItem = null;
            this.cmbRegister.SelectedRow = null;
            this.cmbRegister.SelectedValue = null;
            this.cmbRegister.Size = new System.Drawing.Size(141, 21);
            this.cmbRegister.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbRegister, true);
            this.presentationProvider.SetUseText(this.cmbRegister, true);
            this.presentationProvider.SetUseToolTip(this.cmbRegister, true);
            this.cmbRegister.ValueMember = null;
            // 
            // panelTopic
            // 
            this.panelTopic.Controls.Add(this.txtTopic);
            this.panelTopic.Controls.Add(this.cmbTopic);
            this.panelTopic.Controls.Add(this.lblTopic);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelTopic, true);
            this.panelTopic.Location = new System.Drawing.Point(0, 140);
            this.panelTopic.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelTopic.Name = "panelTopic";
            this.panelTopic.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelTopic, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelTopic, null);
            this.panelTopic.Size = new System.Drawing.Size(498, 23);
            this.panelTopic.TabIndex = 23;
            this.presentationProvider.SetUseImage(this.panelTopic, true);
            this.presentationProvider.SetUseText(this.panelTopic, true);
            this.presentationProvider.SetUseToolTip(this.panelTopic, true);
            // 
            // txtTopic
            // 
            this.txtTopic.AutoSetCaption = false;
            this.txtTopic.Caption = "Betreff:";
            this.txtTopic.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtTopic.CaptionWidth = 107;
            this.txtTopic.Location = new System.Drawing.Point(2, 0);
            this.txtTopic.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.txtTopic.MaxLength = 254;
            this.txtTopic.Name = "txtTopic";
            this.markerProvider.SetNoteLinkText(this.txtTopic, "");
            this.markerProvider.SetNoteText(this.txtTopic, "");
            this.txtTopic.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtTopic, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtTopic, "IndexMask.Topic");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtTopic, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtTopic.Size = new System.Drawing.Size(486, 22);
            this.txtTopic.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtTopic, true);
            this.presentationProvider.SetUseText(this.txtTopic, true);
            this.presentationProvider.SetUseToolTip(this.txtTopic, true);
            // 
            // cmbTopic
            // 
            this.cmbTopic.AccessibleName = "ExtendedGridComboBox";
            this.cmbTopic.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbTopic.DisplayMember = null;
            this.cmbTopic.Location = new System.Drawing.Point(125, 0);
            this.cmbTopic.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbTopic.Name = "cmbTopic";
            this.markerProvider.SetNoteLinkText(this.cmbTopic, "");
            this.markerProvider.SetNoteText(this.cmbTopic, "");
            this.cmbTopic.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbTopic, "IndexMask.Topic");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbTopic, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbTopic.SelectedItem = null;
            this.cmbTopic.SelectedRow = null;
            this.cmbTopic.SelectedValue = null;
            this.cmbTopic.Size = new System.Drawing.Size(363, 21);
            this.cmbTopic.TabIndex = 2;
            this.presentationProvider.SetUseText(this.cmbTopic, true);
            this.cmbTopic.ValueMember = null;
            // 
            // lblTopic
            // 
            this.lblTopic.AutoSize = true;
            this.lblTopic.Location = new System.Drawing.Point(2, 5);
            this.lblTopic.Name = "lblTopic";
            this.presentationProvider.SetPresentationFormat(this.lblTopic, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblTopic, "IndexMask.Topic");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblTopic, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblTopic.Size = new System.Drawing.Size(41, 13);
            this.lblTopic.TabIndex = 6;
            this.lblTopic.Text = "Betreff:";
            this.presentationProvider.SetUseImage(this.lblTopic, true);
            this.presentationProvider.SetUseText(this.lblTopic, true);
            this.presentationProvider.SetUseToolTip(this.lblTopic, true);
            // 
            // panelYearOfAssessment
            // 
            this.panelYearOfAssessment.Controls.Add(this.txtYearOfAssessment);
            this.panelYearOfAssessment.Location = new System.Drawing.Point(0, 168);
            this.panelYearOfAssessment.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelYearOfAssessment.Name = "panelYearOfAssessment";
            this.panelYearOfAssessment.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelYearOfAssessment, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelYearOfAssessment, null);
            this.panelYearOfAssessment.Size = new System.Drawing.Size(240, 23);
            this.panelYearOfAssessment.TabIndex = 6;
            this.presentationProvider.SetUseImage(this.panelYearOfAssessment, true);
            this.presentationProvider.SetUseText(this.panelYearOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.panelYearOfAssessment, true);
            // 
            // txtYearOfAssessment
            // 
            this.txtYearOfAssessment.AutoSetCaption = false;
            this.txtYearOfAssessment.Caption = "Jahr:";
            this.txtYearOfAssessment.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtYearOfAssessment.CaptionWidth = 107;
            this.txtYearOfAssessment.TorderelFormatType = Torderel.Framework.Windows.Controls.FormatType.Integer;
            this.txtYearOfAssessment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtYearOfAssessment.FormatString = "####0";
            this.txtYearOfAssessment.InputMask = "######";
            this.txtYearOfAssessment.Location = new System.Drawing.Point(2, 0);
            this.txtYearOfAssessment.MaxLength = 4;
            this.txtYearOfAssessment.Name = "txtYearOfAssessment";
            this.markerProvider.SetNoteLinkText(this.txtYearOfAssessment, "");
            this.markerProvider.SetNoteText(this.txtYearOfAssessment, "");
            this.txtYearOfAssessment.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyStringToNull;
            this.txtYearOfAssessment.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtYearOfAssessment, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtYearOfAssessment, "IndexMask.YearOfAssessment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtYearOfAssessment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtYearOfAssessment.Size = new System.Drawing.Size(228, 22);
            this.txtYearOfAssessment.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtYearOfAssessment, true);
            this.presentationProvider.SetUseText(this.txtYearOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.txtYearOfAssessment, true);
            // 
            // panelMonthOfAssessment
            // 
            this.panelMonthOfAssessment.Controls.Add(this.cmbMonthOfAssessment);
            this.panelMonthOfAssessment.Controls.Add(this.lblMonthOfAssessment);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelMonthOfAssessment, true);
            this.panelMonthOfAssessment.Location = new System.Drawing.Point(240, 168);
            this.panelMonthOfAssessment.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelMonthOfAssessment.Name = "panelMonthOfAssessment";
            this.presentationProvider.SetPresentationKey(this.panelMonthOfAssessment, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelMonthOfAssessment, null);
            this.panelMonthOfAssessment.Size = new System.Drawing.Size(258, 23);
            this.panelMonthOfAssessment.TabIndex = 7;
            this.presentationProvider.SetUseImage(this.panelMonthOfAssessment, true);
            this.presentationProvider.SetUseText(this.panelMonthOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.panelMonthOfAssessment, true);
            // 
            // cmbMonthOfAssessment
            // 
            this.cmbMonthOfAssessment.AccessibleName = "ExtendedGridComboBox";
            this.cmbMonthOfAssessment.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbMonthOfAssessment.DisplayMember = null;
            this.cmbMonthOfAssessment.Location = new System.Drawing.Point(50, 1);
            this.cmbMonthOfAssessment.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbMonthOfAssessment.Name = "cmbMonthOfAssessment";
            this.markerProvider.SetNoteLinkText(this.cmbMonthOfAssessment, "");
            this.markerProvider.SetNoteText(this.cmbMonthOfAssessment, "");
            this.cmbMonthOfAssessment.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbMonthOfAssessment, "IndexMask.MonthOfAssessment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbMonthOfAssessment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbMonthOfAssessment.SelectedItem = null;
            this.cmbMonthOfAssessment.SelectedRow = null;
            this.cmbMonthOfAssessment.SelectedValue = null;
            this.cmbMonthOfAssessment.Size = new System.Drawing.Size(198, 21);
            this.cmbMonthOfAssessment.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbMonthOfAssessment, true);
            this.presentationProvider.SetUseText(this.cmbMonthOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.cmbMonthOfAssessment, true);
            this.cmbMonthOfAssessment.ValueMember = null;
            // 
            // lblMonthOfAssessment
            // 
            this.lblMonthOfAssessment.AutoSize = true;
            this.lblMonthOfAssessment.Location = new System.Drawing.Point(0, 5);
            this.lblMonthOfAssessment.Name = "lblMonthOfAssessment";
            this.lblMonthOfAssessment.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.lblMonthOfAssessment, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblMonthOfAssessment, "IndexMask.MonthOfAssessment");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblMonthOfAssessment, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblMonthOfAssessment.Size = new System.Drawing.Size(42, 13);
            this.lblMonthOfAssessment.TabIndex = 4;
            this.lblMonthOfAssessment.Text = "Monat:";
            this.presentationProvider.SetUseImage(this.lblMonthOfAssessment, true);
            this.presentationProvider.SetUseText(this.lblMonthOfAssessment, true);
            this.presentationProvider.SetUseToolTip(this.lblMonthOfAssessment, true);
            // 
            // panelResponsible
            // 
            this.panelResponsible.Controls.Add(this.cmbResponsible);
            this.panelResponsible.Controls.Add(this.lblResponsible);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelResponsible, true);
            this.panelResponsible.Location = new System.Drawing.Point(0, 196);
            this.panelResponsible.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelResponsible.Name = "panelResponsible";
            this.presentationProvider.SetPresentationKey(this.panelResponsible, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelResponsible, null);
            this.panelResponsible.Size = new System.Drawing.Size(498, 23);
            this.panelResponsible.TabIndex = 12;
            this.presentationProvider.SetUseImage(this.panelResponsible, true);
            this.presentationProvider.SetUseText(this.panelResponsible, true);
            this.presentationProvider.SetUseToolTip(this.panelResponsible, true);
            // 
            // cmbResponsible
            // 
            this.cmbResponsible.AccessibleName = "ExtendedGridComboBox";
            this.cmbResponsible.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbResponsible.DisplayMember = null;
            this.cmbResponsible.Location = new System.Drawing.Point(125, 2);
            this.cmbResponsible.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbResponsible.Name = "cmbResponsible";
            this.markerProvider.SetNoteLinkText(this.cmbResponsible, "");
            this.markerProvider.SetNoteText(this.cmbResponsible, "");
            this.cmbResponsible.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbResponsible, "IndexMask.Responsible");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbResponsible, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbResponsible.SelectedItem = null;
            this.cmbResponsible.SelectedRow = null;
            this.cmbResponsible.SelectedValue = null;
            this.cmbResponsible.Size = new System.Drawing.Size(363, 21);
            this.cmbResponsible.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbResponsible, true);
            this.presentationProvider.SetUseText(this.cmbResponsible, true);
            this.presentationProvider.SetUseToolTip(this.cmbResponsible, true);
            this.cmbResponsible.ValueMember = null;
            // 
            // lblResponsible
            // 
            this.lblResponsible.AutoSize = true;
            this.lblResponsible.Location = new System.Drawing.Point(2, 5);
            this.lblResponsible.Name = "lblResponsible";
            this.presentationProvider.SetPresentationFormat(this.lblResponsible, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblResponsible, "IndexMask.Responsible");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblResponsible, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblResponsible.Size = new System.Drawing.Size(103, 13);
            this.lblResponsible.TabIndex = 4;
            this.lblResponsible.Text = "Erlediger/Zuständig:";
            this.presentationProvider.SetUseImage(this.lblResponsible, true);
            this.presentationProvider.SetUseText(this.lblResponsible, true);
            this.presentationProvider.SetUseToolTip(this.lblResponsible, true);
            // 
            // panelDocumentState
            // 
            this.panelDocumentState.Controls.Add(this.cmbDocumentState);
            this.panelDocumentState.Controls.Add(this.lblDocumentState);
            this.panelDocumentState.Location = new System.Drawing.Point(0, 224);
            this.panelDocumentState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelDocumentState.Name = "panelDocumentState";
            this.panelDocumentState.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.presentationProvider.SetPresentationKey(this.panelDocumentState, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelDocumentState, null);
            this.panelDocumentState.Size = new System.Drawing.Size(240, 23);
            this.panelDocumentState.TabIndex = 21;
            this.presentationProvider.SetUseImage(this.panelDocumentState, true);
            this.presentationProvider.SetUseText(this.panelDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.panelDocumentState, true);
            // 
            // cmbDocumentState
            // 
            this.cmbDocumentState.AccessibleName = "ExtendedGridComboBox";
            this.cmbDocumentState.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbDocumentState.DisplayMember = null;
            this.cmbDocumentState.Location = new System.Drawing.Point(125, 1);
            this.cmbDocumentState.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocumentState.Name = "cmbDocumentState";
            this.markerProvider.SetNoteLinkText(this.cmbDocumentState, "");
            this.markerProvider.SetNoteText(this.cmbDocumentState, "");
            this.cmbDocumentState.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbDocumentState, "IndexMask.DocumentState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbDocumentState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbDocumentState.SelectedItem = null;
            this.cmbDocumentState.SelectedRow = null;
            this.cmbDocumentState.SelectedValue = null;
            this.cmbDocumentState.Size = new System.Drawing.Size(103, 21);
            this.cmbDocumentState.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.cmbDocumentState, true);
            this.presentationProvider.SetUseText(this.cmbDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.cmbDocumentState, true);
            this.cmbDocumentState.ValueMember = null;
            // 
            // lblDocumentState
            // 
            this.lblDocumentState.AutoSize = true;
            this.lblDocumentState.Location = new System.Drawing.Point(2, 5);
            this.lblDocumentState.Name = "lblDocumentState";
            this.presentationProvider.SetPresentationFormat(this.lblDocumentState, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblDocumentState, "IndexMask.DocumentState");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblDocumentState, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblDocumentState.Size = new System.Drawing.Size(92, 13);
            this.lblDocumentState.TabIndex = 4;
            this.lblDocumentState.Text = "Dokument-Status:";
            this.presentationProvider.SetUseImage(this.lblDocumentState, true);
            this.presentationProvider.SetUseText(this.lblDocumentState, true);
            this.presentationProvider.SetUseToolTip(this.lblDocumentState, true);
            // 
            // panelReminderDate
            // 
            this.panelReminderDate.Controls.Add(this.dtReminderDate);
            this.panelReminderDate.Location = new System.Drawing.Point(240, 224);
            this.panelReminderDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelReminderDate.Name = "panelReminderDate";
            this.panelReminderDate.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelReminderDate, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelReminderDate, null);
            this.panelReminderDate.Size = new System.Drawing.Size(258, 23);
            this.panelReminderDate.TabIndex = 18;
            this.presentationProvider.SetUseImage(this.panelReminderDate, true);
            this.presentationProvider.SetUseText(this.panelReminderDate, true);
            this.presentationProvider.SetUseToolTip(this.panelReminderDate, true);
            // 
            // dtReminderDate
            // 
            this.dtReminderDate.AutoSetCaption = false;
            this.dtReminderDate.Caption = "Wiedervorlagedatum";
            this.dtReminderDate.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.dtReminderDate.CaptionPaddingX = 0;
            this.dtReminderDate.CaptionPaddingY = 0;
            this.dtReminderDate.CaptionWidth = 122;
            this.dtReminderDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtReminderDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.dtReminderDate.Location = new System.Drawing.Point(2, 0);
            this.dtReminderDate.MaxLength = 10;
            this.dtReminderDate.Name = "dtReminderDate";
            this.markerProvider.SetNoteLinkText(this.dtReminderDate, "");
            this.markerProvider.SetNoteText(this.dtReminderDate, "");
            this.dtReminderDate.NullConversion = Torderel.Framework.Windows.Controls.NullConversionType.EmptyStringToNull;
            this.presentationProvider.SetPresentationFormat(this.dtReminderDate, "{0}:");
            this.presentationProvider.SetPresentationKey(this.dtReminderDate, "IndexMask.ReminderDate");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.dtReminderDate, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.dtReminderDate.Size = new System.Drawing.Size(246, 22);
            this.dtReminderDate.TabIndex = 2;
            this.dtReminderDate.TextBoxType = Torderel.Framework.Windows.Controls.ExtendedTextBox.TextBoxTypes.Date;
            this.presentationProvider.SetUseImage(this.dtReminderDate, true);
            this.presentationProvider.SetUseText(this.dtReminderDate, true);
            this.presentationProvider.SetUseToolTip(this.dtReminderDate, true);
            // 
            // panelNoticeEmployees
            // 
            this.panelNoticeEmployees.Controls.Add(this.txtNoticeEmployee);
            this.panelNoticeEmployees.Controls.Add(this.btnBrowseNoticeEmployee);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelNoticeEmployees, true);
            this.panelNoticeEmployees.Location = new System.Drawing.Point(0, 252);
            this.panelNoticeEmployees.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelNoticeEmployees.Name = "panelNoticeEmployees";
            this.presentationProvider.SetPresentationKey(this.panelNoticeEmployees, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelNoticeEmployees, null);
            this.panelNoticeEmployees.Size = new System.Drawing.Size(498, 23);
            this.panelNoticeEmployees.TabIndex = 18;
            this.presentationProvider.SetUseImage(this.panelNoticeEmployees, true);
            this.presentationProvider.SetUseText(this.panelNoticeEmployees, true);
            this.presentationProvider.SetUseToolTip(this.panelNoticeEmployees, true);
            // 
            // txtNoticeEmployee
            // 
            this.txtNoticeEmployee.AutoSetCaption = false;
            this.txtNoticeEmployee.AutoSetTextAlign = false;
            this.txtNoticeEmployee.Caption = "Zur Kenntnis:";
            this.txtNoticeEmployee.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtNoticeEmployee.CaptionWidth = 107;
            this.txtNoticeEmployee.Location = new System.Drawing.Point(2, 0);
            this.txtNoticeEmployee.MaxLength = 0;
            this.txtNoticeEmployee.Name = "txtNoticeEmployee";
            this.markerProvider.SetNoteLinkText(this.txtNoticeEmployee, "");
            this.markerProvider.SetNoteText(this.txtNoticeEmployee, "");
            this.txtNoticeEmployee.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.presentationProvider.SetPresentationFormat(this.txtNoticeEmployee, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtNoticeEmployee, "IndexMask.NoticeEmployees");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtNoticeEmployee, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtNoticeEmployee.Size = new System.Drawing.Size(456, 22);
            this.txtNoticeEmployee.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtNoticeEmployee, true);
            this.presentationProvider.SetUseText(this.txtNoticeEmployee, true);
            this.presentationProvider.SetUseToolTip(this.txtNoticeEmployee, true);
            // 
            // btnBrowseNoticeEmployee
            // 
            this.btnBrowseNoticeEmployee.Location = new System.Drawing.Point(466, 0);
            this.btnBrowseNoticeEmployee.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnBrowseNoticeEmployee.Name = "btnBrowseNoticeEmployee";
            this.markerProvider.SetNoteLinkText(this.btnBrowseNoticeEmployee, "");
            this.markerProvider.SetNoteText(this.btnBrowseNoticeEmployee, "");
            this.presentationProvider.SetPresentationKey(this.btnBrowseNoticeEmployee, "Edit.Browsing");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.btnBrowseNoticeEmployee, null);
            this.btnBrowseNoticeEmployee.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseNoticeEmployee.TabIndex = 2;
            this.presentationProvider.SetUseImage(this.btnBrowseNoticeEmployee, true);
            this.presentationProvider.SetUseText(this.btnBrowseNoticeEmployee, true);
            this.presentationProvider.SetUseToolTip(this.btnBrowseNoticeEmployee, true);
            this.btnBrowseNoticeEmployee.UseVisualStyleBackColor = true;
            this.btnBrowseNoticeEmployee.Click += new System.EventHandler(this.btnBrowseNoticeEmployee_Click);
            // 
            // panelNote
            // 
            this.panelNote.Controls.Add(this.txtNote);
            this.flowLayoutArchiveData.SetFlowBreak(this.panelNote, true);
            this.panelNote.Location = new System.Drawing.Point(0, 280);
            this.panelNote.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelNote.Name = "panelNote";
            this.panelNote.Padding = new System.Windows.Forms.Padding(2, 0, 10, 0);
            this.presentationProvider.SetPresentationKey(this.panelNote, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelNote, null);
            this.panelNote.Size = new System.Drawing.Size(498, 35);
            this.panelNote.TabIndex = 13;
            this.presentationProvider.SetUseImage(this.panelNote, true);
            this.presentationProvider.SetUseText(this.panelNote, true);
            this.presentationProvider.SetUseToolTip(this.panelNote, true);
            // 
            // txtNote
            // 
            this.txtNote.AutoSetCaption = false;
            this.txtNote.Caption = "Bemerkung/Notiz:";
            this.txtNote.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtNote.CaptionWidth = 107;
            this.txtNote.Controls.Add(this.chkShowNote);
            this.txtNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNote.Location = new System.Drawing.Point(2, 0);
            this.txtNote.MaxLength = 250;
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.markerProvider.SetNoteLinkText(this.txtNote, "");
            this.markerProvider.SetNoteText(this.txtNote, "");
            this.presentationProvider.SetPresentationFormat(this.txtNote, "{0}:");
            this.presentationProvider.SetPresentationKey(this.txtNote, "IndexMask.Note");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtNote, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNote.Size = new System.Drawing.Size(486, 35);
            this.txtNote.TabIndex = 1;
            this.presentationProvider.SetUseImage(this.txtNote, true);
            this.presentationProvider.SetUseText(this.txtNote, true);
            this.presentationProvider.SetUseToolTip(this.txtNote, true);
            // 
            // chkShowNote
            // 
            this.chkShowNote.AutoSize = true;
            this.chkShowNote.Checked = true;
            this.chkShowNote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowNote.Location = new System.Drawing.Point(4, 15);
            this.chkShowNote.Name = "chkShowNote";
            this.presentationProvider.SetPresentationKey(this.chkShowNote, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.chkShowNote, null);
            this.chkShowNote.Size = new System.Drawing.Size(69, 17);
            this.chkShowNote.TabIndex = 2;
            this.chkShowNote.Text = "anzeigen";
            this.presentationProvider.SetUseImage(this.chkShowNote, true);
            this.presentationProvider.SetUseText(this.chkShowNote, true);
            this.presentationProvider.SetUseToolTip(this.chkShowNote, true);
            this.chkShowNote.UseVisualStyleBackColor = true;
            // 
            // CompanyArchiveDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutArchiveData);
            this.Name = "CompanyArchiveDataView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(498, 390);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelBusinessPartnerType.ResumeLayout(false);
            this.panelBusinessPartnerType.PerformLayout();
            this.flowLayoutArchiveData.ResumeLayout(false);
            this.panelDocumentInbound.ResumeLayout(false);
            this.panelDocumentOutbound.ResumeLayout(false);
            this.panelCompany.ResumeLayout(false);
            this.panelCompany.PerformLayout();
            this.panelBusinessPartner.ResumeLayout(false);
            this.panelArea.ResumeLayout(false);
            this.panelArea.PerformLayout();
            this.panelFolder.ResumeLayout(false);
            this.panelRegister.ResumeLayout(false);
            this.panelRegister.PerformLayout();
            this.panelTopic.ResumeLayout(false);
            this.panelTopic.PerformLayout();
            this.panelYearOfAssessment.ResumeLayout(false);
            this.panelMonthOfAssessment.ResumeLayout(false);
            this.panelMonthOfAssessment.PerformLayout();
            this.panelResponsible.ResumeLayout(false);
            this.panelResponsible.PerformLayout();
            this.panelDocumentState.ResumeLayout(false);
            this.panelDocumentState.PerformLayout();
            this.panelReminderDate.ResumeLayout(false);
            this.panelNoticeEmployees.ResumeLayout(false);
            this.panelNote.ResumeLayout(false);
            this.txtNote.ResumeLayout(false);
            this.txtNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboBusinessPartner2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceEnabledBusinessPartner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboBusinessPartnerTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboTopic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboMonthOfAssessment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDocumentState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboDmsUsers)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
