/*
 * Shows one invoice control step taken from the company mask's active control-process extender. On
 * load the view takes the first active IControlProcessExtender and finds the step whose Key equals
 * RequestedInvoiceStepKey. It binds that step to the tick box (Checked and Enabled) and to the
 * info field (Text). The user combo lists the same step's ControlUsers and writes the chosen ID
 * back to the step's SelectedControlUser. RequestedInvoiceStepKey must be set before the view
 * loads, because every lookup matches on it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.Windows.Controls;

    /// <summary>
    ///     Control eines Prüfschritts
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlStepView")]
    public class ControlStepView : CompanyMaskBaseView {

        #region Fields

        /// <summary>
        ///     Die ControlProcessExtender
        /// </summary>
        private IControlProcessExtender controlProcessExtender;

        private IContainer components;
        /// <summary>
        /// Holds the single matching step. While its DataSource is null, OnLoad and FillCombo treat
        /// the view as not yet bound.
        /// </summary>
        private BindingSource bindingSource;
        private ExtendedCheckBox chbStep;
        private ExtendedTextBox txtInfo;
        private ExtendedGridComboBox cmbUser;
        internal Panel panelControlStep;
        /// <summary>
        /// Lists the step's ControlUsers for cmbUser. The combo's list comes from here, while its
        /// selected value is bound through bindingSource.
        /// </summary>
        private BindingSource bindingSourceComboEmployee;

        #endregion

        #region Dependencies

        /// <summary>
        ///     Ruft <see cref="IInstalledEnvironmentManager" /> ab oder legt diese fest.
        /// </summary>
        [ServiceDependency]
        public IInstalledEnvironmentManager InstalledEnvironmentManager { get; set; }

        /// <summary>
        /// Gets or sets the key of the requested <see cref="IInvoiceControlStep"/>.
        /// </summary>
        internal string RequestedInvoiceStepKey { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ControlStepView" /> class.
        /// </summary>
        public ControlStepView() {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, null)) {
                InitializeComponent();
            }
        }

        #endregion
        #region Methods

        /// <summary>
        ///     Raises the <see cref="Control.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e) {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, e)) {
                base.OnLoad(e);

                // Only the first active extender of this type is used, and every step lookup in
                // this view goes through it.
                this.controlProcessExtender = this.Controller.CompanyMaskPresentation.GetActiveExtenders<IControlProcessExtender>().First();

                // SmartPart can be loaded more than once for on instance of Company Mask
                if (this.bindingSource.DataSource == null && this.controlProcessExtender != null)
                {
                    // Bindings are made only on the first load. Adding a second binding for the
                    // same control property would clash, and the DataSource set in SetBindings is
                    // the mark that they already exist.
                    this.SetBindings();
                }

                // This runs on every load, but FillCombo does nothing until SetBindings has given
                // bindingSource a step, so it must come after that call.
                this.FillCombo(this.cmbUser);
                // Gives the presentation provider the controller's work item as its owner once the
                // controls are bound and filled.
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
            }
        }

        /// <summary>
        ///     Erstellt die Datenbindung
        /// </summary>
        protected override void SetBindings() {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, null)) {
                // The step with the requested control step key is loaded into the binding source
                foreach (IInvoiceControlStep step in this.controlProcessExtender.InvoiceControlSteps.Where(step => step.Key == this.RequestedInvoiceStepKey))
                {
                    // The first step whose Key matches becomes the data source, and the break
                    // ignores any later step with the same key. If no key matches, DataSource
                    // stays null and FillCombo leaves the user combo unfilled.
                    this.bindingSource.DataSource = step;
                    ((INotifyPropertyChanged) step).PropertyChanged += this.step_PropertyChanged;
                    break;
                }

                // Checked is two-way: with OnPropertyChanged a click is written straight into
                // StepChecked.
                this.chbStep.DataBindings.Add("Checked", this.bindingSource, "StepChecked", true, DataSourceUpdateMode.OnPropertyChanged);
                // Enabled follows StepCheckable, so the step decides whether the box can be
                // ticked.
                this.chbStep.DataBindings.Add("Enabled", this.bindingSource, "StepCheckable", true, DataSourceUpdateMode.OnPropertyChanged);
                // ArchiveInfo is only displayed, because txtInfo is disabled in
                // InitializeComponent.
                this.txtInfo.DataBindings.Add("Text", this.bindingSource, "ArchiveInfo", true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        /// <summary>
        /// Query whether the binding source should be updated
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void step_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only StepChecked is mirrored; changes to any other property are ignored here.
            if (e.PropertyName == "StepChecked")
            {
                // The step is found again by key instead of being taken from sender. The box
                // therefore shows the first step with RequestedInvoiceStepKey, the same one
                // SetBindings bound.
                foreach (IInvoiceControlStep step in this.controlProcessExtender.InvoiceControlSteps.Where(step => step.Key == this.RequestedInvoiceStepKey))
                {
                    this.chbStep.Checked = step.StepChecked;
                    return;
                }
            }
        }

        /// <summary>
        ///     Übergebene Combo mit Daten befüllen.
        /// </summary>
        /// <param name="comboBox">Die zu befüllende Combobox</param>
        protected override void FillCombo(ExtendedGridComboBox comboBox) {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, comboBox)) {
                // Skips other combos, and also skips the case where SetBindings found no step, so
                // the SelectedValue binding below is only added when a step is bound.
                if (comboBox == this.cmbUser && this.bindingSource.DataSource != null) {
                    // Combo für Mitarbeiterwahl
                    this.cmbUser.DropDownControl.AutoColumnFormatting = true;
                    this.cmbUser.DropDownControl.ShowNoDataPrompt = false;

                    // Rows display Longname. Their ID is the value that ends up in
                    // SelectedControlUser.
                    this.cmbUser.DisplayMember = "Longname";
                    this.cmbUser.ValueMember = "ID";

                    // Only the data source of the step with the requested key is loaded
                    foreach (IInvoiceControlStep step in this.controlProcessExtender.InvoiceControlSteps.Where(step => step.Key == this.RequestedInvoiceStepKey))
                    {
                        // Datenquelle setzen
                        this.bindingSourceComboEmployee.DataSource = step.ControlUsers;
                        // Each step carries its own ControlUsers, so the list always belongs to
                        // the bound step.
                        this.cmbUser.DataSource = this.bindingSourceComboEmployee;
                        break;
                    }

                    // Bind Controls
                    this.cmbUser.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                    // Removing the handler before adding it leaves exactly one BeforeShowDropDown
                    // handler, even when FillCombo runs on every load.
                    this.cmbUser.BeforeShowDropDown += this.ComboBeforeShowDropDown;
                    // Picking a user writes that user's ID into the step's SelectedControlUser
                    // immediately.
                    if (this.cmbUser.DataBindings["SelectedValue"] == null) {
                        this.cmbUser.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedControlUser", true, DataSourceUpdateMode.OnPropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Übergebene Combo formatieren.
        /// </summary>
        /// <param name="targetCombo">Die zu formartierende Combobox</param>
        protected override void FormatCombo(ExtendedGridComboBox targetCombo) {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, targetCombo)) {
                GridPresentation.FormatGridCombo(targetCombo);
                // Search columns are set after the shared grid formatting has been applied.
                this.SetSearchColumns(targetCombo);
            }
        }

        /// <summary>
        /// Suchspalten für die Sucheingabe definieren
        /// </summary>
        /// <param name="comboBox">Die Combobox für die SearchColums gesetzt werden sollen</param>
        protected override void SetSearchColumns(ExtendedGridComboBox comboBox) {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, comboBox)) {
                // Suche auf allen Spalten
                comboBox.SearchColumnsOption = SearchColumnsOption.AllSearchColumns;
                // For cmbUser, typed text is matched against Longname, LogInName and Number. Any
                // other combo only gets the all-columns option.
                if (comboBox == this.cmbUser) {
                    comboBox.SetSearchColumns(new string[] { "Longname", "LogInName", "Number" });
                }
            }
        }

        internal void SetCaption(string caption) {
            // Replaces the designer's placeholder text, so the tick box names this step.
            this.chbStep.Text = caption;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components owns both binding sources, so they are released here before the base
            // class disposes the controls.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the tick box sits at the left, and the user combo sits above the
        /// disabled info field at x 125, all inside panelControlStep. The inherited providers are
        /// wrapped in BeginInit and EndInit around the setup.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.bindingSource = new BindingSource(this.components);
            this.chbStep = new ExtendedCheckBox();
            this.txtInfo = new ExtendedTextBox();
            this.cmbUser = new ExtendedGridComboBox();
            this.panelControlStep = new Panel();
            this.bindingSourceComboEmployee = new BindingSource(this.components);
            ((ISupportInitialize)this.markerProvider).BeginInit();
            ((ISupportInitialize)this.presentationProvider).BeginInit();
            ((ISupportInitialize)this.informationProvider).BeginInit();
            ((ISupportInitialize)this.warningProvider).BeginInit();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            ((ISupportInitialize)this.bindingSource).BeginInit();
            this.panelControlStep.SuspendLayout();
            ((ISupportInitialize)this.bindingSourceComboEmployee).BeginInit();
            this.SuspendLayout();
            // 
            // chbStep
            // 
            this.chbStep.CheckAlign = ContentAlignment.TopLeft;
            this.chbStep.Location = new Point(2, 5);
            this.chbStep.Name = "chbStep";
            this.presentationProvider.SetPresentationKey(this.chbStep, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.chbStep, null);
            this.chbStep.Size = new Size(123, 44);
            this.chbStep.TabIndex = 0;
            this.chbStep.Text = "<Prüfschritt>:";
            this.chbStep.TextAlign = ContentAlignment.TopLeft;
            this.presentationProvider.SetUseImage(this.chbStep, true);
            this.presentationProvider.SetUseText(this.chbStep, true);
            this.presentationProvider.SetUseToolTip(this.chbStep, true);
            this.chbStep.UseVisualStyleBackColor = true;
            // 
            // txtInfo
            // 
            this.txtInfo.CaptionAlign = CaptionAlignment.Left;
            this.txtInfo.Enabled = false;
            this.txtInfo.Location = new Point(125, 25);
            this.txtInfo.Margin = new Padding(0);
            this.txtInfo.Name = "txtInfo";
            this.markerProvider.SetNoteLinkText(this.txtInfo, "");
            this.markerProvider.SetNoteText(this.txtInfo, "");
            this.presentationProvider.SetPresentationKey(this.txtInfo, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtInfo, null);
            this.txtInfo.Size = new Size(363, 22);
            this.txtInfo.TabIndex = 3;
            this.presentationProvider.SetUseImage(this.txtInfo, true);
            this.presentationProvider.SetUseText(this.txtInfo, true);
            this.presentationProvider.SetUseToolTip(this.txtInfo, true);
            // 
            // cmbUser
            // 
            this.cmbUser.AccessibleName = "ExtendedGridComboBox";
            this.cmbUser.AccessibleRole = AccessibleRole.ComboBox;
            this.cmbUser.DisplayMember = null;
            this.cmbUser.Location = new Point(125, 1);
            this.cmbUser.MinimumSize = new Size(50, 21);
            this.cmbUser.Name = "cmbUser";
            this.markerProvider.SetNoteLinkText(this.cmbUser, "");
            this.markerProvider.SetNoteText(this.cmbUser, "");
            this.cmbUser.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbUser, "IndexMask.SelectedControlEmployee");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbUser, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbUser.SelectedItem = null;
            this.cmbUser.SelectedRow = null;
            this.cmbUser.SelectedValue = null;
            this.cmbUser.Size = new Size(363, 21);
            this.cmbUser.TabIndex = 4;
            this.presentationProvider.SetUseImage(this.cmbUser, true);
            this.presentationProvider.SetUseText(this.cmbUser, true);
            this.presentationProvider.SetUseToolTip(this.cmbUser, true);
            this.cmbUser.ValueMember = null;
            // 
            // panelControlStep
            // 
            this.panelControlStep.Controls.Add(this.chbStep);
            this.panelControlStep.Controls.Add(this.txtInfo);
            this.panelControlStep.Controls.Add(this.cmbUser);
            this.panelControlStep.Location = new Point(0, 0);
            this.panelControlStep.Margin = new Padding(0, 0, 0, 5);
            this.panelControlStep.Name = "panelControlStep";
            this.panelControlStep.Padding = new Padding(20, 0, 0, 0);
            this.presentationProvider.SetPresentationKey(this.panelControlStep, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelControlStep, null);
            this.panelControlStep.Size = new Size(498, 52);
            this.panelControlStep.TabIndex = 23;
            this.presentationProvider.SetUseImage(this.panelControlStep, true);
            this.presentationProvider.SetUseText(this.panelControlStep, true);
            this.presentationProvider.SetUseToolTip(this.panelControlStep, true);
            // 
            // ControlStepView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.panelControlStep);
            this.Name = "ControlStepView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new Size(498, 55);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((ISupportInitialize)this.markerProvider).EndInit();
            ((ISupportInitialize)this.presentationProvider).EndInit();
            ((ISupportInitialize)this.informationProvider).EndInit();
            ((ISupportInitialize)this.warningProvider).EndInit();
            ((ISupportInitialize)this.errorProvider).EndInit();
            ((ISupportInitialize)this.bindingSource).EndInit();
            this.panelControlStep.ResumeLayout(false);
            ((ISupportInitialize)this.bindingSourceComboEmployee).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
