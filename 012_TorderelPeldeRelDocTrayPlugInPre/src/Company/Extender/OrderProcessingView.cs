/*
 * Lets the user pick an order file for the company mask's active order-processing extender. On
 * load the view takes the first active IOrderProcessingExtender and makes the extender itself the
 * data source of bindingSource. FillCombo then lists the extender's OrderFiles in the combo and
 * binds the combo's SelectedValue, an order file's Number, to the extender's SelectedOrderFile.
 * SetSearchColumns lets typed text match on Number and Description.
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
    ///     View for OrderProcessingExtender.
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderProcessingView")]
    public class OrderProcessingView : CompanyMaskBaseView {
        #region Fields

        /// <summary>
        ///     Datenquelle für die Befüllung der Auftragsdatei-Combo
        /// </summary>
        private IOrderProcessingExtender orderProcessingExtender;

        private IContainer components;
        /// <summary>
        /// Bound to the extender itself. While its DataSource is null, OnLoad treats the view as
        /// not yet bound.
        /// </summary>
        private BindingSource bindingSource;
        private FlowLayoutPanel flowLayoutOrderProcessing;
        private Panel panelOrderFile;
        private Label lblOrderFile;
        private ExtendedGridComboBox cmbOrderFile;
        /// <summary>
        /// Lists the extender's OrderFiles for the combo, kept separate from bindingSource, which
        /// carries the selection.
        /// </summary>
        private BindingSource bindingSourceComboOperation;

        #endregion

        #region Dependencies

        /// <summary>
        ///     Ruft <see cref="IInstalledEnvironmentManager" /> ab oder legt diese fest.
        /// </summary>
        [ServiceDependency]
        public IInstalledEnvironmentManager InstalledEnvironmentManager { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="OrderProcessingView" /> class.
        /// </summary>
        public OrderProcessingView() {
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

                // Only the first active extender is used, and both SetBindings and FillCombo read
                // it.
                this.orderProcessingExtender = this.Controller.CompanyMaskPresentation.GetActiveExtenders<IOrderProcessingExtender>().First();

                // SmartPart can be loaded more than once for on instance of Company Mask
                if (this.bindingSource.DataSource == null && this.Controller.CompanyMaskPresentation != null) {
                    // Runs only on the first load; after that DataSource holds the extender and
                    // this call is skipped.
                    this.SetBindings();
                }

                // Fill combo box
                this.FillCombo(this.cmbOrderFile);

                // OwnerWorkItem muss auf das Workitem gesetzt werden welches in der ProzesssequenzcontrolMask.PresentationItem.xml
                // definiert ist, wovon "MaskHelper" abgeleitet ist. Sonst werden die Layouts der Komponenten der GUI nicht richtig aktiviert.
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
            }
        }

        /// <summary>
        ///     Erstellt die Datenbindung
        /// </summary>
        protected override void SetBindings() {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, null)) {
                // Because the extender itself is the binding object, SelectedOrderFile is read and
                // written directly on it.
                this.bindingSource.DataSource = this.orderProcessingExtender;
            }
        }

        /// <summary>
        ///     Übergebene Combo mit Daten befüllen.
        /// </summary>
        /// <param name="comboBox">Die zu befüllende Combobox</param>
        protected override void FillCombo(ExtendedGridComboBox comboBox) {
            using (Tracer.TraceMethod(Level.Basic, Namespace.TraceCategory, this, comboBox)) {
                // Set auto column and no data prompt property
                comboBox.DropDownControl.AutoColumnFormatting = true;
                // Unlike the control-step view, the formatting and handler wiring here apply to
                // any combo passed in. Only the list and binding below are limited to
                // cmbOrderFile.
                comboBox.DropDownControl.ShowNoDataPrompt = false;

                // Bind combo before show dropdown event
                comboBox.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
                // Removing the handler first keeps a single BeforeShowDropDown handler when
                // FillCombo runs on each load.
                comboBox.BeforeShowDropDown += this.ComboBeforeShowDropDown;

                // Combobox für Auftragsdatei
                if (comboBox == this.cmbOrderFile) {
                    this.cmbOrderFile.DisplayMember = "Description";
                    // Rows display Description. Their Number is the value that reaches
                    // SelectedOrderFile.
                    this.cmbOrderFile.ValueMember = "Number";
                    // The list is read from the extender every time the combo is filled.
                    this.bindingSourceComboOperation.DataSource = this.orderProcessingExtender.OrderFiles;
                    this.cmbOrderFile.DataSource = this.bindingSourceComboOperation;
                    // Relies on SetBindings having set the extender as bindingSource's DataSource,
                    // which OnLoad does before calling this method.
                    if (this.cmbOrderFile.DataBindings["SelectedValue"] == null) {
                        this.cmbOrderFile.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedOrderFile", true, DataSourceUpdateMode.OnPropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        ///     Übergebene Combo formatieren.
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

                // Combobox für Auftragsdatei
                if (comboBox == this.cmbOrderFile) {
                    // Typed text is matched against Number and Description, the value and display
                    // columns set in FillCombo.
                    comboBox.SetSearchColumns(new string[] { "Number", "Description" });
                }
            }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                // components owns both binding sources, so they are released here before the base
                // class disposes the controls.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: flowLayoutOrderProcessing fills the view and holds panelOrderFile, with
        /// the label at the left and the combo at x 125. The label uses the combo's presentation
        /// key, OrderProcessingView.OrderFile, with the format {0}:.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.flowLayoutOrderProcessing = new FlowLayoutPanel();
            this.panelOrderFile = new Panel();
            this.lblOrderFile = new Label();
            this.cmbOrderFile = new ExtendedGridComboBox();
            this.bindingSource = new BindingSource(this.components);
            this.bindingSourceComboOperation = new BindingSource(this.components);
            ((ISupportInitialize)this.markerProvider).BeginInit();
            ((ISupportInitialize)this.presentationProvider).BeginInit();
            ((ISupportInitialize)this.informationProvider).BeginInit();
            ((ISupportInitialize)this.warningProvider).BeginInit();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.flowLayoutOrderProcessing.SuspendLayout();
            this.panelOrderFile.SuspendLayout();
            ((ISupportInitialize)this.bindingSource).BeginInit();
            ((ISupportInitialize)this.bindingSourceComboOperation).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutOrderProcessing
            // 
            this.flowLayoutOrderProcessing.BackColor = Color.Transparent;
            this.flowLayoutOrderProcessing.Controls.Add(this.panelOrderFile);
            this.flowLayoutOrderProcessing.Dock = DockStyle.Fill;
            this.flowLayoutOrderProcessing.Location = new Point(0, 0);
            this.flowLayoutOrderProcessing.Name = "flowLayoutOrderProcessing";
            this.presentationProvider.SetPresentationKey(this.flowLayoutOrderProcessing, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutOrderProcessing, null);
            this.flowLayoutOrderProcessing.Size = new Size(498, 495);
            this.flowLayoutOrderProcessing.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutOrderProcessing, true);
            this.presentationProvider.SetUseText(this.flowLayoutOrderProcessing, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutOrderProcessing, true);
            // 
            // panelOrderFile
            // 
            this.panelOrderFile.Controls.Add(this.lblOrderFile);
            this.panelOrderFile.Controls.Add(this.cmbOrderFile);
            this.panelOrderFile.Location = new Point(0, 0);
            this.panelOrderFile.Margin = new Padding(0, 0, 0, 5);
            this.panelOrderFile.Name = "panelOrderFile";
            this.presentationProvider.SetPresentationKey(this.panelOrderFile, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelOrderFile, null);
            this.panelOrderFile.Size = new Size(498, 23);
            this.panelOrderFile.TabIndex = 24;
            this.presentationProvider.SetUseImage(this.panelOrderFile, true);
            this.presentationProvider.SetUseText(this.panelOrderFile, true);
            this.presentationProvider.SetUseToolTip(this.panelOrderFile, true);
            // 
            // lblOrderFile
            // 
            this.lblOrderFile.AutoSize = true;
            this.lblOrderFile.Location = new Point(2, 5);
            this.lblOrderFile.Name = "lblOrderFile";
            this.presentationProvider.SetPresentationFormat(this.lblOrderFile, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblOrderFile, "OrderProcessingView.OrderFile");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblOrderFile, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblOrderFile.Size = new Size(44, 13);
            this.lblOrderFile.TabIndex = 5;
            this.lblOrderFile.Text = "Auftrag:";
            this.presentationProvider.SetUseImage(this.lblOrderFile, true);
            this.presentationProvider.SetUseText(this.lblOrderFile, true);
            this.presentationProvider.SetUseToolTip(this.lblOrderFile, true);
            // 
            // cmbOrderFile
            // 
            this.cmbOrderFile.AccessibleName = "ExtendedGridComboBox";
            this.cmbOrderFile.AccessibleRole = AccessibleRole.ComboBox;
            this.cmbOrderFile.DisplayMember = null;
            this.cmbOrderFile.Location = new Point(125, 1);
            this.cmbOrderFile.MinimumSize = new Size(50, 21);
            this.cmbOrderFile.Name = "cmbOrderFile";
            this.markerProvider.SetNoteLinkText(this.cmbOrderFile, "");
            this.markerProvider.SetNoteText(this.cmbOrderFile, "");
            this.cmbOrderFile.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbOrderFile, "OrderProcessingView.OrderFile");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbOrderFile, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbOrderFile.SelectedItem = null;
            this.cmbOrderFile.SelectedRow = null;
            this.cmbOrderFile.SelectedValue = null;
            this.cmbOrderFile.Size = new Size(363, 21);
            this.cmbOrderFile.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbOrderFile, true);
            this.cmbOrderFile.ValueMember = null;
            // 
            // OrderProcessingView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.flowLayoutOrderProcessing);
            this.Name = "OrderProcessingView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new Size(498, 495);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((ISupportInitialize)this.markerProvider).EndInit();
            ((ISupportInitialize)this.presentationProvider).EndInit();
            ((ISupportInitialize)this.informationProvider).EndInit();
            ((ISupportInitialize)this.warningProvider).EndInit();
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.flowLayoutOrderProcessing.ResumeLayout(false);
            this.panelOrderFile.ResumeLayout(false);
            this.panelOrderFile.PerformLayout();
            ((ISupportInitialize)this.bindingSource).EndInit();
            ((ISupportInitialize)this.bindingSourceComboOperation).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
