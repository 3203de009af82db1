/*
 * Configures the drop-down grid combo boxes of the archive data mask. FillCombo handles one combo
 * per call: it points the combo at a list from the controller's AssociationMaskPresentation
 * through the combo's own BindingSource, two-way binds the selection to the mask's bindingSource,
 * and hands the combo to FormatCombo. FormatCombo applies common grid formatting, then per-combo
 * column visibility and widths, search comparers, search columns and sorting. Column widths are
 * scaled by whatever factor ScaleControl last stored. The topic-rule combo also resizes its
 * drop-down columns to its data on list resets and before each opening.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    public partial class AssociationArchiveDataView : AssociationMaskBaseView
    {
        /// <summary>
        /// Configures only the combo passed in. Each block follows the same order: grid options,
        /// display and value members, the list into the combo's BindingSource, that BindingSource
        /// into the combo, the drop-down handler, the selection binding, and formatting. A combo
        /// that no block matches is left untouched, and that includes cmbTopic whenever
        /// UseLegacyBetreff is off.
        /// </summary>
        protected override void FillCombo(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, comboBox))
            {

                if (comboBox == cmbCourseOfLecture)
                {
                    this.cmbCourseOfLecture.DropDownControl.AutoColumnFormatting = true;
                    this.cmbCourseOfLecture.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbCourseOfLecture.SetDisplayMembers(new[] { "ShortID", "Description" }, " - ");
                    this.cmbCourseOfLecture.ValueMember = "ID";
                    // The presentation list goes into a dedicated BindingSource rather than
                    // straight into the combo, so list changes reach the grid through that
                    // BindingSource's ListChanged event, which the folder, register and topic-rule
                    // blocks hook into.
                    this.bindingSourceComboCourseOfLecture.DataSource = this.Controller.AssociationMaskPresentation.CoursesOfLectures;
                    this.cmbCourseOfLecture.DataSource = this.bindingSourceComboCourseOfLecture;
                    // Removing the handler before adding it keeps exactly one handler when
                    // FillCombo runs more than once for the same combo; otherwise each extra call
                    // would add another ComboBeforeShowDropDown run per opening.
                    this.cmbCourseOfLecture.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbCourseOfLecture.BeforeShowDropDown += ComboBeforeShowDropDown;
                    // formattingEnabled true lets the binding convert between the ID value and the
                    // bound property, and OnPropertyChanged pushes a new selection at once instead
                    // of waiting for validation.
                    this.cmbCourseOfLecture.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedCourseOfLecture", true, DataSourceUpdateMode.OnPropertyChanged);
                    // Runs last so that it works on the columns the grid produced from the data
                    // source just assigned.
                    this.FormatCombo(this.cmbCourseOfLecture);
                }

                if (comboBox == cmbTopicDescription)
                {
                    cmbTopicDescription.DropDownControl.AutoColumnFormatting = true;
                    cmbTopicDescription.DropDownControl.ShowNoDataPrompt = false;
                    cmbTopicDescription.DisplayMember = "DisplayDescription";
                    cmbTopicDescription.ValueMember = "ID";
                    // Each row displays DisplayDescription, and SetSearchColumns later limits
                    // typed searching to that same column.
                    bindingSourceComboTopicDescription.DataSource = this.Controller.AssociationMaskPresentation.TopicRulesFiltered;
                    cmbTopicDescription.DataSource = bindingSourceComboTopicDescription;
                    cmbTopicDescription.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    cmbTopicDescription.BeforeShowDropDown += ComboBeforeShowDropDown;
                    cmbTopicDescription.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedTopicRule", true, DataSourceUpdateMode.OnPropertyChanged);
                    // The selection reaches the presentation twice: through the data binding above
                    // and through this handler, which writes it directly as a string.
                    cmbTopicDescription.SelectedValueChanged -= CmbTopicDescription_SelectedValueChanged;
                    cmbTopicDescription.SelectedValueChanged += CmbTopicDescription_SelectedValueChanged;
                    // A reset of the topic-rule list makes the drop-down columns autosize to the
                    // new rows.
                    bindingSourceComboTopicDescription.ListChanged -= BindingSourceComboTopicDescription_ListChanged;
                    bindingSourceComboTopicDescription.ListChanged += BindingSourceComboTopicDescription_ListChanged;
                    this.FormatCombo(comboBox);
                }

                // When UseLegacyBetreff is off, cmbTopic gets no data source, binding or
                // formatting from this method.
                if (comboBox == cmbTopic && Controller.GlobalSettings.UseLegacyBetreff)
                {
                    this.cmbTopic.DropDownControl.AutoColumnFormatting = true;
                    this.cmbTopic.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbTopic.DisplayMember = "Description";
                    this.cmbTopic.ValueMember = "ID";
                    this.bindingSourceComboTopic.DataSource = this.Controller.AssociationMaskPresentation.Topics;
                    this.cmbTopic.DataSource = this.bindingSourceComboTopic;
                    this.cmbTopic.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbTopic.BeforeShowDropDown += ComboBeforeShowDropDown;

                    //#5379 Versteckter Ausnahmefehler im ExtendedGridComboBox im Bereich Archivierung
                    //im AutoComplete-Modus kommt es beim Öffnen des DropDown zu einer Exception
                    //es scheint, dass durch die Kombination mit dem AutoComplete-Modus und der
                    //direkten Eingabe ins Control, bestehende Binding-Probleme verstärkt werden
                    this.cmbTopic.NavigatorMode = true;
                    this.cmbTopic.AutoComplete = false; //macht Probleme
                    // AutoValidate.Disable stops implicit validation when focus leaves the combo.
                    // CausesValidation false means that entering the combo does not validate the
                    // control that had focus before.
                    this.cmbTopic.AutoValidate = AutoValidate.Disable;
                    this.cmbTopic.CausesValidation = false;
                    // Looks up the private field innerRuntimeComboBox on the combo's runtime type
                    // by reflection. If the type has no such field, or its value is not a Control,
                    // only the outer Text binding below is added.
                    FieldInfo fi = this.cmbTopic.GetType().GetField("innerRuntimeComboBox", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fi != null)
                    {
                        Control s = fi.GetValue(this.cmbTopic) as Control;
                        if (s != null)
                            s.DataBindings.Add("Text", this.bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);
                    }

                    // Topic is bound through Text rather than SelectedValue, so typed text reaches
                    // the model, not only an ID from the list. The inner control and the outer
                    // combo carry the same binding.
                    this.cmbTopic.DataBindings.Add("Text", this.bindingSource, "Topic", true, DataSourceUpdateMode.OnPropertyChanged);

                    this.FormatCombo(this.cmbTopic);
                }

                if (comboBox == cmbOccasion)
                {
                    this.cmbOccasion.DropDownControl.AutoColumnFormatting = true;
                    this.cmbOccasion.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbOccasion.DisplayMember = "Description";
                    this.cmbOccasion.ValueMember = "ID";
                    this.bindingSourceComboOccasion.DataSource = this.Controller.AssociationMaskPresentation.Occasions;
                    this.cmbOccasion.DataSource = this.bindingSourceComboOccasion;
                    this.cmbOccasion.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbOccasion.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbOccasion.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedOccasion", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbOccasion);
                }

                if (comboBox == cmbDocumentState)
                {
                    this.cmbDocumentState.DropDownControl.AutoColumnFormatting = true;
                    this.cmbDocumentState.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbDocumentState.DisplayMember = "Description";
                    this.cmbDocumentState.ValueMember = "ID";
                    this.bindingSourceComboDocumentState.DataSource = this.Controller.AssociationMaskPresentation.DocumentStatus;
                    this.cmbDocumentState.DataSource = this.bindingSourceComboDocumentState;
                    this.cmbDocumentState.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbDocumentState.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbDocumentState.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedDocumentStatus", true, DataSourceUpdateMode.OnPropertyChanged);
                    FormatCombo(cmbDocumentState);
                }

                if (comboBox == cmbArea)
                {
                    this.cmbArea.DropDownControl.AutoColumnFormatting = true;
                    this.cmbArea.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbArea.DisplayMember = "Description_Dms";
                    this.cmbArea.ValueMember = "ID";
                    this.bindingSourceComboArea.DataSource = this.Controller.AssociationMaskPresentation.Bereich;
                    this.cmbArea.DataSource = this.bindingSourceComboArea;
                    this.cmbArea.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbArea.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbArea.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedBereich", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbArea);
                }

                if (comboBox == cmbFolder)
                {
                    this.cmbFolder.DropDownControl.AutoColumnFormatting = true;
                    this.cmbFolder.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbFolder.DisplayMember = "Description";
                    this.cmbFolder.ValueMember = "ID";
                    this.bindingSourceComboFolder.DataSource = this.Controller.AssociationMaskPresentation.Ordner;

                    //the grid is not refreshed after the datasource changed on the Mask window, so implement the grid refreshing here
                    bindingSourceComboFolder.ListChanged -= BindingSourceComboFolder_ListChanged;
                    bindingSourceComboFolder.ListChanged += BindingSourceComboFolder_ListChanged;

                    this.cmbFolder.DataSource = this.bindingSourceComboFolder;
                    this.cmbFolder.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbFolder.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbFolder.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedOrdner", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbFolder);
                }

                if (comboBox == cmbRegister)
                {
                    this.cmbRegister.DropDownControl.AutoColumnFormatting = true;
                    this.cmbRegister.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbRegister.DisplayMember = "Description";
                    this.cmbRegister.ValueMember = "ID";
                    this.bindingSourceComboRegister.DataSource = this.Controller.AssociationMaskPresentation.Register;

                    //the grid is not refreshed after the datasource changed on the Mask window, so implement the grid refreshing here
                    bindingSourceComboRegister.ListChanged -= BindingSourceComboRegister_ListChanged;
                    bindingSourceComboRegister.ListChanged += BindingSourceComboRegister_ListChanged;

                    this.cmbRegister.DataSource = this.bindingSourceComboRegister;
                    this.cmbRegister.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbRegister.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbRegister.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedRegister", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbRegister);
                }

                if (comboBox == cmbTaxClient)
                {
                    this.cmbTaxClient.DropDownControl.AutoColumnFormatting = true;
                    this.cmbTaxClient.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbTaxClient.DisplayMember = "Description";
                    this.cmbTaxClient.ValueMember = "ID";
                    this.bindingSourceComboTaxClients.DataSource = this.Controller.AssociationMaskPresentation.Clients;
                    this.cmbTaxClient.DataSource = this.bindingSourceComboTaxClients;
                    this.cmbTaxClient.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbTaxClient.BeforeShowDropDown += ComboBeforeShowDropDown;
                    // The client ID is written to SelectedClientId, and SetSearchColumns lets a
                    // client be found by Number as well as by Description.
                    this.cmbTaxClient.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedClientId", true, DataSourceUpdateMode.OnPropertyChanged);
                    FormatCombo(cmbTaxClient);
                }

                if (comboBox == cmbPerson)
                {
                    this.cmbPerson.DropDownControl.AutoColumnFormatting = true;
                    this.cmbPerson.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbPerson.DisplayMember = "Description";
                    this.cmbPerson.SetDisplayMembers(new[] { "ShortID", "Description" }, " - ");
                    this.cmbPerson.ValueMember = "ID";
                    this.bindingSourceComboPerson.DataSource = this.Controller.AssociationMaskPresentation.Persons;
                    this.cmbPerson.DataSource = this.bindingSourceComboPerson;
                    this.cmbPerson.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbPerson.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbPerson.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedPerson", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbPerson);
                }

                if (comboBox == cmbResponsible)
                {
                    this.cmbResponsible.DropDownControl.AutoColumnFormatting = true;
                    this.cmbResponsible.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbResponsible.DisplayMember = "Longname";
                    this.cmbResponsible.ValueMember = "ID";
                    // Responsible and author both display Longname. FormatCombo gives both a
                    // starts-with comparer on that column, so typed text matches from the first
                    // character of the name.
                    this.bindingSourceComboEmployees.DataSource = this.Controller.AssociationMaskPresentation.DmsUsersFiltered;
                    this.cmbResponsible.DataSource = this.bindingSourceComboEmployees;
                    this.cmbResponsible.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbResponsible.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbResponsible.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedDmsUser", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbResponsible);
                }

                if (comboBox == cmbPlaceOfFinding)
                {
                    this.cmbPlaceOfFinding.DropDownControl.AutoColumnFormatting = true;
                    this.cmbPlaceOfFinding.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbPlaceOfFinding.DisplayMember = "Description";
                    this.cmbPlaceOfFinding.ValueMember = "ID";
                    this.bindingSourceComboPlacesOfFinding.DataSource = this.Controller.AssociationMaskPresentation.PlacesOfFindings;
                    this.cmbPlaceOfFinding.DataSource = this.bindingSourceComboPlacesOfFinding;
                    this.cmbPlaceOfFinding.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbPlaceOfFinding.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbPlaceOfFinding.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedPlaceOfFinding", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbPlaceOfFinding);
                }

                if (comboBox == cmbAuthor)
                {
                    this.cmbAuthor.DropDownControl.AutoColumnFormatting = true;
                    this.cmbAuthor.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbAuthor.DisplayMember = "Longname";
                    this.cmbAuthor.ValueMember = "ID";
                    this.bindingSourceComboAuthor.DataSource = this.Controller.AssociationMaskPresentation.DmsAuthors;
                    this.cmbAuthor.DataSource = this.bindingSourceComboAuthor;
                    this.cmbAuthor.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbAuthor.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbAuthor.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedDmsAuthor", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(this.cmbAuthor);
                }

                if (comboBox == cmbPriority)
                {
                    this.cmbPriority.DropDownControl.AutoColumnFormatting = true;
                    this.cmbPriority.DropDownControl.ShowNoDataPrompt = false;
                    this.cmbPriority.DisplayMember = "Description";
                    this.cmbPriority.ValueMember = "ID";
                    this.bindingSourceComboPriority.DataSource = this.Controller.AssociationMaskPresentation.Priorities;
                    this.cmbPriority.DataSource = this.bindingSourceComboPriority;
                    this.cmbPriority.BeforeShowDropDown -= ComboBeforeShowDropDown;
                    this.cmbPriority.BeforeShowDropDown += ComboBeforeShowDropDown;
                    this.cmbPriority.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedPriority", true, DataSourceUpdateMode.OnPropertyChanged);
                    this.FormatCombo(cmbPriority);
                }
            }
        }


        private void BindingSourceComboFolder_ListChanged(object sender, ListChangedEventArgs e)
        {
            cmbFolder.DropDownControl.RefreshSort();
        }

        private void BindingSourceComboRegister_ListChanged(object sender, ListChangedEventArgs e)
        {
            cmbRegister.DropDownControl.RefreshSort();
        }

        #region TopicRule

        /// <summary>
        /// Converts the selected value with ToString, so an ID of 42 is stored as "42" in
        /// SelectedTopicRule, and a null selection clears it. Returns early while the controller or
        /// its presentation is not yet available.
        /// </summary>
        private void CmbTopicDescription_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (Controller == null || Controller.AssociationMaskPresentation == null)
                return;

            object value = cmbTopicDescription.SelectedValue;
            Controller.AssociationMaskPresentation.SelectedTopicRule = value != null ? value.ToString() : null;
        }

        private void AssociationMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Controller == null || Controller.AssociationMaskPresentation == null)
                return;

            if (e.PropertyName == "SelectedTopicRule")
                cmbTopicDescription.SelectedValue = Controller.AssociationMaskPresentation.SelectedTopicRule;
        }

        /// <summary>
        /// Only Reset changes cause an autosize, for example when the filtered list is replaced as
        /// a whole; single-row adds, removals or edits leave the column widths as they are. The
        /// sender check ignores any other BindingSource that might share this handler.
        /// </summary>
        private void BindingSourceComboTopicDescription_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset)
            {
                BindingSource src = sender as BindingSource;
                if (src != bindingSourceComboTopicDescription)
                    return;

                PerformAutoSizeTopicExtension(cmbTopicDescription);
            }
        }

        /// <summary>
        /// Turns on scrolling in the drop-down and sizes its columns to their data. It is shared by
        /// the reset path and ComboBeforeShowDropDown, so widths fit both after data changes and at
        /// each opening.
        /// </summary>
        private void PerformAutoSizeTopicExtension(ExtendedGridComboBox gridComboBox)
        {
            if (gridComboBox == null || gridComboBox.DropDownControl == null)
                return;

            gridComboBox.DropDownControl.AutoScroll = true;
            gridComboBox.DropDownControl.PerformAutoSize(0, PerformAutoSizeType.Data, true);
        }

        #endregion
        
        /// <summary>
        /// Holds the scale last passed to ScaleControl. It stays SizeF.Empty until scaling has
        /// happened, and SetSpecificColumnsWidth reads its Width.
        /// </summary>
        private SizeF ResizingFactor { get; set; }

        /// <summary>
        /// Windows Forms calls this while auto-scaling the control, for example at a higher DPI.
        /// The factor is stored before the base call so that column widths set later can follow the
        /// same scaling.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            using (Tracer.TraceMethod(Level.FlowControl, Namespace.TraceCategory, this))
            {
                this.ResizingFactor = factor;
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// GridPresentation's common formatting runs first, and the per-combo settings after it
        /// adjust that result. The visibility and width branches are exclusive of each other, while
        /// the search-strategy and search-column steps apply on top. For example, cmbArea gets a
        /// base width of 200 on Description_Dms, and that column then becomes its only search
        /// column.
        /// </summary>
        protected override void FormatCombo(ExtendedGridComboBox targetCombo)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, targetCombo))
            {
                GridPresentation.FormatGridCombo(targetCombo);

                // Besides its description, the topic-rule drop-down shows record-state, employee,
                // client and priority columns.
                if (targetCombo == cmbTopicDescription)
                    SetSpecificColumnsVisible(targetCombo, new List<string> { "RecordStateName", "ResponsibleEmployeeName", "NoticeEmployee", "ClientName", "PriorityName" }, true);
                else if (targetCombo == cmbArea)
                    SetSpecificColumnsWidth(targetCombo, "Description_Dms", 200);
                else if (targetCombo == cmbFolder)
                    SetSpecificColumnsWidth(targetCombo, "Description", 200);
                else if (targetCombo == cmbRegister)
                    SetSpecificColumnsWidth(targetCombo, "Description", 200);

                // Only the responsible and author combos get a comparer set here; every other
                // combo keeps whatever comparer its columns already have.
                if (targetCombo == cmbResponsible || targetCombo == cmbAuthor)
                {
                    this.SetSearchStrategy(targetCombo, "Longname", DmsDropDownSearchStrategy.Starts);
                }

                // SetSearchColumns also applies SetAllowSort, so every formatted combo ends with
                // both its search columns and its sort setting decided.
                SetSearchColumns(targetCombo);
            }
        }

        /// <summary>
        /// Accepts either an ExtendedGridComboBox or an XGridComboBox as object and reads the
        /// drop-down columns from whichever it is. Any other object, or a null column list, ends
        /// with an optional trace message and no change.
        /// </summary>
        private void SetSearchStrategy(object extendedGridCombo, string columnName, DmsDropDownSearchStrategy searchStrategy)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, extendedGridCombo, columnName, searchStrategy))
            {
                var gridComboBox = extendedGridCombo as ExtendedGridComboBox;
                var dropDownGrig = extendedGridCombo as XGridComboBox;

                IList<GridColumn> columns = null;
                if (gridComboBox != null)
                {
                    columns = gridComboBox.DropDownControl.GetColumns();
                }
                else if (dropDownGrig != null)
                {
                    columns = dropDownGrig.DropDownControl.GetColumns();
                }

                if (columns == null)
                {
                    // The message is only built when tracing is on at FlowControl level, so
                    // formatting costs nothing otherwise.
                    if (Tracer.IsTracingEnabled() && Tracer.ShouldTrace(Level.FlowControl))
                    {
                        string message = string.Format("SetSearchStrategy::No columns found to set searchstrategy! columnName:{0}; searchStrategy: {1};",
                            columnName, searchStrategy);
                        Tracer.Information(Namespace.TraceCategory, message);
                    }

                    return;
                }

                // Only the first visible column with exactly this key is changed. A hidden column
                // of that name is skipped, so a hidden Longname column keeps its old comparer.
                foreach (var column in columns)
                {
                    if (column.Key == columnName && column.Visible)
                    {
                        // Passing a GridColumn selects the static overload below, so this is not a
                        // recursive call.
                        SetSearchStrategy(column, searchStrategy);
                        return;
                    }
                }
            }

        }


        /// <summary>
        /// The type checks keep an existing comparer of the right kind instead of replacing it with
        /// a new instance. An enum value without a case leaves the column unchanged. The trace
        /// argument is built conditionally because a null column is traced before the method
        /// returns.
        /// </summary>
        private static void SetSearchStrategy(GridColumn column, DmsDropDownSearchStrategy searchStrategy)
        {

            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, null, column != null ? column.Key : "column is null", searchStrategy))
            {

                if (column == null)
                    return;

                switch (searchStrategy)
                {
                    case DmsDropDownSearchStrategy.Starts:
                        //Defect #3616 Grid-Dropdown Eingabe "Admin"
                        if (!(column.GridCellTextComparer is StartsWithGridCellTextComparer))
                            column.GridCellTextComparer = new StartsWithGridCellTextComparer();
                        break;
                    case DmsDropDownSearchStrategy.Contains:
                        //defect #3646 
                        if (!(column.GridCellTextComparer is ContainsGridCellTextComparer))
                            column.GridCellTextComparer = new ContainsGridCellTextComparer();
                        break;
                    case DmsDropDownSearchStrategy.ContainsAlphanumeric:
                        if (!(column.GridCellTextComparer is ContainsAlphanumericGridCellTextComparer))
                            column.GridCellTextComparer = new ContainsAlphanumericGridCellTextComparer();
                        break;
                    case DmsDropDownSearchStrategy.StringComparer:
                        if (!(column.GridCellTextComparer is IdenticalGridCellTextComparer))
                            column.GridCellTextComparer = new IdenticalGridCellTextComparer();
                        break;
                }
            }
        }

        /// <summary>
        /// The base handling runs first. The topic-rule combo then has its columns sized to the
        /// current rows each time it opens, so the widths follow data that changed since the last
        /// reset.
        /// </summary>
        protected override void ComboBeforeShowDropDown(object sender, CancelEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, sender, e))
            {
                base.ComboBeforeShowDropDown(sender, e);

                ExtendedGridComboBox combo = sender as ExtendedGridComboBox;

                if (combo == null)
                    return;

                if (combo == cmbTopicDescription)
                    PerformAutoSizeTopicExtension(combo);
            }
        }

        /// <summary>
        /// Sets Visible on every column whose key is in propertyNames, using the list's Contains,
        /// so keys must match exactly; columns not listed keep their state. A null combo, or a null
        /// or empty list, does nothing.
        /// </summary>
        public void SetSpecificColumnsVisible(ExtendedGridComboBox extendedGridCombo, IList<string> propertyNames, bool visible)
        {
            if (extendedGridCombo == null)
                return;

            if (propertyNames == null || propertyNames.Count == 0)
                return;

            IList<GridColumn> columns = extendedGridCombo.DropDownControl.GetColumns();

            if (columns != null)
            {
                foreach (GridColumn column in columns)
                {
                    string key = column.Key;
                    if (propertyNames.Contains(key))
                        column.Visible = visible;
                }
            }
        }

        /// <summary>
        /// Sets the width of each visible column whose key equals propertyName in an ordinal
        /// comparison, so case matters, and hidden columns are skipped. The base width and
        /// ResizingFactor.Width go to PresentationHelper so the result follows the form's scaling;
        /// cmbFolder, for example, passes 200 for its Description column.
        /// </summary>
        public void SetSpecificColumnsWidth(ExtendedGridComboBox extendedGridCombo, string propertyName, int width)
        {
            if (extendedGridCombo == null)
                return;

            if(string.IsNullOrEmpty(propertyName))
                return;

            IList<GridColumn> columns = extendedGridCombo.DropDownControl.GetColumns();

            if (columns != null)
            {
                foreach (GridColumn column in columns)
                {
                    if(!column.Visible)
                        continue;

                    string key = column.Key;

                    if (string.CompareOrdinal(propertyName, key) == 0)
                    {
                        var newSize = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, width);
                        column.Width = newSize;
                    }
                }
            }                        
        }

        /// <summary>
        /// Every combo is switched to FixedColumnsForFiltering and then given the column keys that
        /// typed text is matched against. A combo not named below gets the option but no column
        /// list.
        /// </summary>
        protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, comboBox))
            {

                if (comboBox == null)
                    return;

                SetAllowSort(comboBox);

                comboBox.SearchColumnsOption = SearchColumnsOption.FixedColumnsForFiltering;
                if (comboBox == cmbTaxClient)
                    comboBox.SetSearchColumns(new string[] { "Number", "Description" });

                // Occasions can be found by Longname or Shortname as well as by the Description
                // they display.
                if (comboBox == cmbOccasion)
                    comboBox.SetSearchColumns(new string[] { "Description", "Longname", "Shortname" });

                if (comboBox == cmbPerson)
                    comboBox.SetSearchColumns(new string[] { "ShortID", "Description" });

                if (comboBox == cmbArea)
                    comboBox.SetSearchColumns(new string[] { "Description_Dms" });

                if (comboBox == cmbFolder)
                    comboBox.SetSearchColumns(new string[] { "Description" });

                if (comboBox == cmbRegister)
                    comboBox.SetSearchColumns(new string[] { "Description" });

                if (comboBox == cmbDocumentState)
                    comboBox.SetSearchColumns(new string[] { "Description" });

                if (comboBox == cmbPriority)
                    comboBox.SetSearchColumns(new string[] { "Description" });

                if (comboBox == cmbTopic)
                    comboBox.SetSearchColumns(new string[] { "Description" });

                if (comboBox == cmbPlaceOfFinding)
                    comboBox.SetSearchColumns(new string[] { "Description" });

                if (comboBox == cmbCourseOfLecture)
                    comboBox.SetSearchColumns(new string[] { "ShortID", "Description" });

                // Searching uses the Longname column that FormatCombo gave a starts-with comparer.
                if (comboBox == cmbResponsible || comboBox == cmbAuthor)
                    comboBox.SetSearchColumns(new string[] { "Longname" });

                if (comboBox == cmbTopicDescription)
                    comboBox.SetSearchColumns(new string[] { "DisplayDescription" });
            }
        }

        /// <summary>
        /// Only the client, occasion, person, course-of-lecture and topic-rule combos get visible
        /// column headers and sortable drop-down columns. The other combos are left as they were,
        /// not switched off.
        /// </summary>
        private void SetAllowSort(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, comboBox))
            {

                if (comboBox == null)
                    return;

                if (comboBox == cmbTaxClient || comboBox == cmbOccasion || comboBox == cmbPerson 
                    || comboBox == cmbCourseOfLecture || comboBox == cmbTopicDescription)
                {
                    comboBox.ColumnHeadersVisible = true;
                    comboBox.DropDownControl.AllowSort = true;
                }
            }
        }
    }
}
