/*
 * Shows the invoice-checking steps of a company mask by binding designer controls to the first
 * active control-process extender of the mask presentation. On load the view takes that extender,
 * listens for changes to its control steps, and binds once. Binding sets the extender as data
 * source, listens for mask presentation changes of the index-data form key or mask configuration
 * key, and binds the active-process label and panel. Load and each of these change sources end in
 * UpdateFormConfiguration with the name of what changed.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlProcessView")]
    public partial class ControlProcessView : CompanyMaskBaseView
    {
        #region Konstruktoren

        public ControlProcessView()
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Services

        [ServiceDependency]
        public IMaskConfigurationManager MaskConfigurationManager { get; set; }

        /// <summary>
        /// Dienst zur Ermittlung der Arbeitsplatzumgebungsdaten
        /// </summary>
        [ServiceDependency]
        public Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager InstalledEnvironmentManager { get; set; }

        #endregion

        #region Methoden

        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, e))
            {
                base.OnLoad(e);

                //Ermitteln der IExtender-Instanz für diese View
                controlProcessExtender = Controller.CompanyMaskPresentation.GetActiveExtenders<IControlProcessExtender>().First();
                           
                controlProcessExtender.PropertyChanged += this.ControlProcessExtender_PropertyChanged;
                
                // SetBindings leaves DataSource non-null, so this guard keeps a repeated load from
                // adding the same data bindings twice, which WinForms rejects with an exception.
                if (bindingSource.DataSource == null && Controller.CompanyMaskPresentation != null)
                {
                    SetBindings();
                }

                presentationProvider.OwnerWorkItem = Controller.WorkItem;

                UpdateFormConfiguration("InvoiceControlSteps");
            }
        }

        private void ControlProcessExtender_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only step changes reach the configuration update here; the process name and the
            // multiple-process flag reach the UI through the data bindings set up in SetBindings
            // instead.
            if (e.PropertyName == nameof(IControlProcessExtender.InvoiceControlSteps))
            {
                UpdateFormConfiguration(e.PropertyName);
            }
        }

        /// <inheritdoc/>
        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                // controlProcessExtender has already been taken in OnLoad when this runs, and the
                // label and panel bindings below read their properties from it.
                bindingSource.DataSource = controlProcessExtender;

                Controller.CompanyMaskPresentation.PropertyChanged += (sender, e) =>
                {
                    // The changed property name is passed on unchanged, so the update can tell a
                    // form configuration key change from a mask configuration key change.
                    if (e.PropertyName == "IndexDataFormConfigurationKey" ||
                        e.PropertyName == "MaskConfigurationKey"
                    )
                    {
                        this.UpdateFormConfiguration(e.PropertyName);
                    }
                };

                // The update runs once right away with an empty key, so it does not wait for the
                // first change event from the mask presentation.
                UpdateFormConfiguration(String.Empty);

                lblActiveInvoiceProcess.DataBindings.Add(nameof(Label.Text), bindingSource, nameof(IControlProcessExtender.ActiveInvoiceProcessName), true, DataSourceUpdateMode.OnPropertyChanged);
                // The panel is the first child of the flow layout and is shown only while several
                // invoice processes exist; when it is hidden, the flow panel leaves no space for
                // it.
                panelActiveInvoiceProcess.DataBindings.Add(nameof(Panel.Visible), bindingSource, nameof(IControlProcessExtender.MultipleInvoiceProcessesAvailable), true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region Fields

        private IControlProcessExtender controlProcessExtender;

        private List<ControlStepView> controlSteps = new List<ControlStepView>();

        #endregion

        #region Properties

        private int VisibleControlStepCount { get; set; }

        #endregion

        #region Dispose

        /// <summary>
        /// Bereinigen verwendeter Ressourcen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // bindingSource was created with this container, so disposing components disposes the
            // binding source too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutControlSteps = new System.Windows.Forms.FlowLayoutPanel();
            this.panelActiveInvoiceProcess = new System.Windows.Forms.Panel();
            this.lblActiveInvoiceProcess = new System.Windows.Forms.Label();
            this.lblActiveInvoiceProcessTitle = new System.Windows.Forms.Label();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.flowLayoutControlSteps.SuspendLayout();
            this.panelActiveInvoiceProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutControlSteps
            // 
            this.flowLayoutControlSteps.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutControlSteps.Controls.Add(this.panelActiveInvoiceProcess);
            this.flowLayoutControlSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutControlSteps.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutControlSteps.Name = "flowLayoutControlSteps";
            presentationProvider.SetPresentationKey(this.flowLayoutControlSteps, null);
            presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutControlSteps, null);
            this.flowLayoutControlSteps.Size = new System.Drawing.Size(498, 495);
            this.flowLayoutControlSteps.TabIndex = 0;
            presentationProvider.SetUseImage(this.flowLayoutControlSteps, true);
            presentationProvider.SetUseText(this.flowLayoutControlSteps, true);
            presentationProvider.SetUseToolTip(this.flowLayoutControlSteps, true);
            // 
            // panelActiveInvoiceProcess
            // 
            this.panelActiveInvoiceProcess.Controls.Add(this.lblActiveInvoiceProcess);
            this.panelActiveInvoiceProcess.Controls.Add(this.lblActiveInvoiceProcessTitle);
            this.panelActiveInvoiceProcess.Location = new System.Drawing.Point(0, 0);
            this.panelActiveInvoiceProcess.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelActiveInvoiceProcess.Name = "panelActiveInvoiceProcess";
            presentationProvider.SetPresentationKey(this.panelActiveInvoiceProcess, null);
            presentationProvider.SetPresentationResourceDictionaryKey(this.panelActiveInvoiceProcess, null);
            this.panelActiveInvoiceProcess.Size = new System.Drawing.Size(498, 23);
            this.panelActiveInvoiceProcess.TabIndex = 100;
            presentationProvider.SetUseImage(this.panelActiveInvoiceProcess, true);
            presentationProvider.SetUseText(this.panelActiveInvoiceProcess, true);
            presentationProvider.SetUseToolTip(this.panelActiveInvoiceProcess, true);
            // 
            // lblActiveInvoiceProcess
            // 
            this.lblActiveInvoiceProcess.AutoSize = true;
            this.lblActiveInvoiceProcess.Location = new System.Drawing.Point(122, 5);
            this.lblActiveInvoiceProcess.Name = "lblActiveInvoiceProcess";
            presentationProvider.SetPresentationFormat(this.lblActiveInvoiceProcess, "{0}:");
            presentationProvider.SetPresentationKey(this.lblActiveInvoiceProcess, "AccountingView.CostCenter");
            presentationProvider.SetPresentationResourceDictionaryKey(this.lblActiveInvoiceProcess, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblActiveInvoiceProcess.Size = new System.Drawing.Size(50, 13);
            this.lblActiveInvoiceProcess.TabIndex = 6;
            this.lblActiveInvoiceProcess.Text = "Standard";
            presentationProvider.SetUseImage(this.lblActiveInvoiceProcess, true);
            presentationProvider.SetUseText(this.lblActiveInvoiceProcess, true);
            presentationProvider.SetUseToolTip(this.lblActiveInvoiceProcess, true);
            // 
            // lblActiveInvoiceProcessTitle
            // 
            this.lblActiveInvoiceProcessTitle.AutoSize = true;
            this.lblActiveInvoiceProcessTitle.Location = new System.Drawing.Point(2, 5);
            this.lblActiveInvoiceProcessTitle.Name = "lblActiveInvoiceProcessTitle";
            presentationProvider.SetPresentationFormat(this.lblActiveInvoiceProcessTitle, "{0}:");
            presentationProvider.SetPresentationKey(this.lblActiveInvoiceProcessTitle, "AccountingView.CostCenter");
            presentationProvider.SetPresentationResourceDictionaryKey(this.lblActiveInvoiceProcessTitle, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblActiveInvoiceProcessTitle.Size = new System.Drawing.Size(38, 13);
            this.lblActiveInvoiceProcessTitle.TabIndex = 5;
            this.lblActiveInvoiceProcessTitle.Text = "Name:";
            presentationProvider.SetUseImage(this.lblActiveInvoiceProcessTitle, true);
            presentationProvider.SetUseText(this.lblActiveInvoiceProcessTitle, true);
            presentationProvider.SetUseToolTip(this.lblActiveInvoiceProcessTitle, true);
            // 
            // ControlProcessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutControlSteps);
            this.Name = "ControlProcessView";
            presentationProvider.SetPresentationKey(this, null);
            presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(498, 495);
            presentationProvider.SetUseImage(this, true);
            presentationProvider.SetUseText(this, true);
            presentationProvider.SetUseToolTip(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.flowLayoutControlSteps.ResumeLayout(false);
            this.panelActiveInvoiceProcess.ResumeLayout(false);
            this.panelActiveInvoiceProcess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource;
        private FlowLayoutPanel flowLayoutControlSteps;
        private Panel panelActiveInvoiceProcess;
        private Label lblActiveInvoiceProcessTitle;
        private Label lblActiveInvoiceProcess;

        #endregion
    }
}
