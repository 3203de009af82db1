namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    partial class OrderManagementView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutOrderManagement = new System.Windows.Forms.FlowLayoutPanel();
            this.panelOperation = new System.Windows.Forms.Panel();
            this.lblOperation = new System.Windows.Forms.Label();
            this.cmbOperation = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.panelProject = new System.Windows.Forms.Panel();
            this.lblProject = new System.Windows.Forms.Label();
            this.cmbProject = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboOperation = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceComboProject = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.flowLayoutOrderManagement.SuspendLayout();
            this.panelOperation.SuspendLayout();
            this.panelProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboProject)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutOrderManagement
            // 
            this.flowLayoutOrderManagement.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutOrderManagement.Controls.Add(this.panelOperation);
            this.flowLayoutOrderManagement.Controls.Add(this.panelProject);
            this.flowLayoutOrderManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutOrderManagement.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutOrderManagement.Name = "flowLayoutOrderManagement";
            this.presentationProvider.SetPresentationKey(this.flowLayoutOrderManagement, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutOrderManagement, null);
            this.flowLayoutOrderManagement.Size = new System.Drawing.Size(498, 495);
            this.flowLayoutOrderManagement.TabIndex = 0;
            this.presentationProvider.SetUseImage(this.flowLayoutOrderManagement, true);
            this.presentationProvider.SetUseText(this.flowLayoutOrderManagement, true);
            this.presentationProvider.SetUseToolTip(this.flowLayoutOrderManagement, true);
            // 
            // panelOperation
            // 
            this.panelOperation.Controls.Add(this.lblOperation);
            this.panelOperation.Controls.Add(this.cmbOperation);
            this.panelOperation.Location = new System.Drawing.Point(0, 0);
            this.panelOperation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelOperation.Name = "panelOperation";
            this.presentationProvider.SetPresentationKey(this.panelOperation, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelOperation, null);
            this.panelOperation.Size = new System.Drawing.Size(498, 23);
            this.panelOperation.TabIndex = 24;
            this.presentationProvider.SetUseImage(this.panelOperation, true);
            this.presentationProvider.SetUseText(this.panelOperation, true);
            this.presentationProvider.SetUseToolTip(this.panelOperation, true);
            // 
            // lblOperation
            // 
            this.lblOperation.AutoSize = true;
            this.lblOperation.Location = new System.Drawing.Point(2, 5);
            this.lblOperation.Name = "lblOperation";
            this.presentationProvider.SetPresentationFormat(this.lblOperation, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblOperation, "OrderManagementView.Operation");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblOperation, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblOperation.Size = new System.Drawing.Size(50, 13);
            this.lblOperation.TabIndex = 5;
            this.lblOperation.Text = "Vorgang:";
            this.presentationProvider.SetUseImage(this.lblOperation, true);
            this.presentationProvider.SetUseText(this.lblOperation, true);
            this.presentationProvider.SetUseToolTip(this.lblOperation, true);
            // 
            // cmbOperation
            // 
            this.cmbOperation.AccessibleName = "ExtendedGridComboBox";
            this.cmbOperation.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbOperation.DisplayMember = null;
            this.cmbOperation.Location = new System.Drawing.Point(125, 1);
            this.cmbOperation.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbOperation.Name = "cmbOperation";
            this.markerProvider.SetNoteLinkText(this.cmbOperation, "");
            this.markerProvider.SetNoteText(this.cmbOperation, "");
            this.cmbOperation.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbOperation, "OrderManagementView.Operation");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbOperation, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbOperation.SelectedItem = null;
            this.cmbOperation.SelectedRow = null;
            this.cmbOperation.SelectedValue = null;
            this.cmbOperation.Size = new System.Drawing.Size(363, 21);
            this.cmbOperation.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbOperation, true);
            this.cmbOperation.ValueMember = null;
            // 
            // panelProject
            // 
            this.panelProject.Controls.Add(this.lblProject);
            this.panelProject.Controls.Add(this.cmbProject);
            this.panelProject.Location = new System.Drawing.Point(0, 28);
            this.panelProject.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelProject.Name = "panelProject";
            this.presentationProvider.SetPresentationKey(this.panelProject, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelProject, null);
            this.panelProject.Size = new System.Drawing.Size(498, 23);
            this.panelProject.TabIndex = 25;
            this.presentationProvider.SetUseImage(this.panelProject, true);
            this.presentationProvider.SetUseText(this.panelProject, true);
            this.presentationProvider.SetUseToolTip(this.panelProject, true);
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(2, 5);
            this.lblProject.Name = "lblProject";
            this.presentationProvider.SetPresentationFormat(this.lblProject, "{0}:");
            this.presentationProvider.SetPresentationKey(this.lblProject, "OrderManagementView.Project");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblProject, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.lblProject.Size = new System.Drawing.Size(43, 13);
            this.lblProject.TabIndex = 5;
            this.lblProject.Text = "Projekt:";
            this.presentationProvider.SetUseImage(this.lblProject, true);
            this.presentationProvider.SetUseText(this.lblProject, true);
            this.presentationProvider.SetUseToolTip(this.lblProject, true);
            // 
            // cmbProject
            // 
            this.cmbProject.AccessibleName = "ExtendedGridComboBox";
            this.cmbProject.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.cmbProject.DisplayMember = null;
            this.cmbProject.Location = new System.Drawing.Point(125, 1);
            this.cmbProject.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbProject.Name = "cmbProject";
            this.markerProvider.SetNoteLinkText(this.cmbProject, "");
            this.markerProvider.SetNoteText(this.cmbProject, "");
            this.cmbProject.OwnerWorkItem = null;
            this.presentationProvider.SetPresentationKey(this.cmbProject, "OrderManagementView.Project");
            this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbProject, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            this.cmbProject.SelectedItem = null;
            this.cmbProject.SelectedRow = null;
            this.cmbProject.SelectedValue = null;
            this.cmbProject.Size = new System.Drawing.Size(363, 21);
            this.cmbProject.TabIndex = 1;
            this.presentationProvider.SetUseText(this.cmbProject, true);
            this.cmbProject.ValueMember = null;
            // 
            // OrderManagementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutOrderManagement);
            this.Name = "OrderManagementView";
            this.presentationProvider.SetPresentationKey(this, null);
            this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
            this.Size = new System.Drawing.Size(498, 495);
            this.presentationProvider.SetUseImage(this, true);
            this.presentationProvider.SetUseText(this, true);
            this.presentationProvider.SetUseToolTip(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.flowLayoutOrderManagement.ResumeLayout(false);
            this.panelOperation.ResumeLayout(false);
            this.panelOperation.PerformLayout();
            this.panelProject.ResumeLayout(false);
            this.panelProject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboOperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceComboProject)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutOrderManagement;
        private System.Windows.Forms.Panel panelOperation;
        private System.Windows.Forms.Label lblOperation;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbOperation;
        private System.Windows.Forms.Panel panelProject;
        private System.Windows.Forms.Label lblProject;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbProject;
        private System.Windows.Forms.BindingSource bindingSourceComboOperation;
        private System.Windows.Forms.BindingSource bindingSourceComboProject;
    }
}
