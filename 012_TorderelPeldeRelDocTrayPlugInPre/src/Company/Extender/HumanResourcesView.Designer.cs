using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
	#pragma warning disable 1591
	public partial class HumanResourcesView
	{
		private IContainer components;
		private BindingSource bindingSource;
		private FlowLayoutPanel flowLayoutHumanResourcesData;
		private ExtendedTextBox txtPersonnelNumber;
		private Panel panelPersonalNumber;
		private Panel panelEmployee;
		private Label lblEmployee;
		private ExtendedGridComboBox cmbEmployee;
		private BindingSource bindingSourceComboCompany;

		private void InitializeComponent()
		{
			this.components = new Container();
			this.flowLayoutHumanResourcesData = new FlowLayoutPanel();
			this.panelEmployee = new Panel();
			this.lblEmployee = new Label();
			this.cmbEmployee = new ExtendedGridComboBox();
			this.panelPersonalNumber = new Panel();
			this.txtPersonnelNumber = new ExtendedTextBox();
			this.bindingSource = new BindingSource(this.components);
			this.bindingSourceComboCompany = new BindingSource(this.components);
			((ISupportInitialize)this.markerProvider).BeginInit();
			((ISupportInitialize)this.presentationProvider).BeginInit();
			((ISupportInitialize)this.informationProvider).BeginInit();
			((ISupportInitialize)this.warningProvider).BeginInit();
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.flowLayoutHumanResourcesData.SuspendLayout();
			this.panelEmployee.SuspendLayout();
			this.panelPersonalNumber.SuspendLayout();
			((ISupportInitialize)this.bindingSource).BeginInit();
			((ISupportInitialize)this.bindingSourceComboCompany).BeginInit();
			this.SuspendLayout();
			// 
			// flowLayoutHumanResourcesData
			// 
			this.flowLayoutHumanResourcesData.BackColor = Color.Transparent;
			this.flowLayoutHumanResourcesData.Controls.Add(this.panelEmployee);
			this.flowLayoutHumanResourcesData.Controls.Add(this.panelPersonalNumber);
			this.flowLayoutHumanResourcesData.Dock = DockStyle.Fill;
			this.flowLayoutHumanResourcesData.Location = new Point(0, 0);
			this.flowLayoutHumanResourcesData.Name = "flowLayoutHumanResourcesData";
			this.presentationProvider.SetPresentationKey(this.flowLayoutHumanResourcesData, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutHumanResourcesData, null);
			this.flowLayoutHumanResourcesData.Size = new Size(498, 495);
			this.flowLayoutHumanResourcesData.TabIndex = 0;
			this.presentationProvider.SetUseImage(this.flowLayoutHumanResourcesData, true);
			this.presentationProvider.SetUseText(this.flowLayoutHumanResourcesData, true);
			this.presentationProvider.SetUseToolTip(this.flowLayoutHumanResourcesData, true);
			// 
			// panelEmployee
			// 
			this.panelEmployee.Controls.Add(this.lblEmployee);
			this.panelEmployee.Controls.Add(this.cmbEmployee);
			this.panelEmployee.Location = new Point(0, 0);
			this.panelEmployee.Margin = new Padding(0, 0, 0, 5);
			this.panelEmployee.Name = "panelEmployee";
			this.presentationProvider.SetPresentationKey(this.panelEmployee, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelEmployee, null);
			this.panelEmployee.Size = new Size(498, 23);
			this.panelEmployee.TabIndex = 24;
			this.presentationProvider.SetUseImage(this.panelEmployee, true);
			this.presentationProvider.SetUseText(this.panelEmployee, true);
			this.presentationProvider.SetUseToolTip(this.panelEmployee, true);
			// 
			// lblEmployee
			// 
			this.lblEmployee.AutoSize = true;
			this.lblEmployee.Location = new Point(2, 5);
			this.lblEmployee.Name = "lblEmployee";
			this.presentationProvider.SetPresentationFormat(this.lblEmployee, "{0}:");
			this.presentationProvider.SetPresentationKey(this.lblEmployee, "HumanResourcesView.Employee");
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblEmployee, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			this.lblEmployee.Size = new Size(59, 13);
			this.lblEmployee.TabIndex = 5;
			this.lblEmployee.Text = "Mitarbeiter:";
			this.presentationProvider.SetUseImage(this.lblEmployee, true);
			this.presentationProvider.SetUseText(this.lblEmployee, true);
			this.presentationProvider.SetUseToolTip(this.lblEmployee, true);
			// 
			// cmbEmployee
			// 
			this.cmbEmployee.AccessibleName = "ExtendedGridComboBox";
			this.cmbEmployee.AccessibleRole = AccessibleRole.ComboBox;
			this.cmbEmployee.DisplayMember = null;
			this.cmbEmployee.Location = new Point(125, 1);
			this.cmbEmployee.MinimumSize = new Size(50, 21);
			this.cmbEmployee.Name = "cmbEmployee";
			this.markerProvider.SetNoteLinkText(this.cmbEmployee, "");
			this.markerProvider.SetNoteText(this.cmbEmployee, "");
			this.cmbEmployee.OwnerWorkItem = (UIWorkItem)null;
			this.presentationProvider.SetPresentationKey(this.cmbEmployee, "HumanResourcesView.Employee");
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbEmployee, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			this.cmbEmployee.SelectedItem = null;
			this.cmbEmployee.SelectedRow = (GridRow)null;
			this.cmbEmployee.SelectedValue = null;
			this.cmbEmployee.Size = new Size(363, 21);
			this.cmbEmployee.TabIndex = 1;
			this.presentationProvider.SetUseText(this.cmbEmployee, true);
			this.cmbEmployee.ValueMember = null;
			// 
			// panelPersonalNumber
			// 
			this.panelPersonalNumber.Controls.Add(this.txtPersonnelNumber);
			this.panelPersonalNumber.Location = new Point(0, 28);
			this.panelPersonalNumber.Margin = new Padding(0, 0, 0, 5);
			this.panelPersonalNumber.Name = "panelPersonalNumber";
			this.presentationProvider.SetPresentationKey(this.panelPersonalNumber, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelPersonalNumber, null);
			this.panelPersonalNumber.Size = new Size(498, 23);
			this.panelPersonalNumber.TabIndex = 3;
			this.presentationProvider.SetUseImage(this.panelPersonalNumber, true);
			this.presentationProvider.SetUseText(this.panelPersonalNumber, true);
			this.presentationProvider.SetUseToolTip(this.panelPersonalNumber, true);
			// 
			// txtPersonnelNumber
			// 
			this.txtPersonnelNumber.AutoSetCaption = false;
			this.txtPersonnelNumber.Caption = "Personalnummer:";
			this.txtPersonnelNumber.CaptionAlign = CaptionAlignment.Left;
			this.txtPersonnelNumber.CaptionWidth = 107;
			this.txtPersonnelNumber.Enabled = false;
			this.txtPersonnelNumber.Location = new Point(2, 0);
			this.txtPersonnelNumber.MaxLength = 20;
			this.txtPersonnelNumber.Name = "txtPersonnelNumber";
			this.markerProvider.SetNoteLinkText(this.txtPersonnelNumber, "");
			this.markerProvider.SetNoteText(this.txtPersonnelNumber, "");
			this.txtPersonnelNumber.Padding = new Padding(2, 0, 0, 0);
			this.presentationProvider.SetPresentationFormat(this.txtPersonnelNumber, "{0}:");
			this.presentationProvider.SetPresentationKey(this.txtPersonnelNumber, "HumanResourcesView.PersonnelNumber");
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtPersonnelNumber, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			this.txtPersonnelNumber.Size = new Size(486, 22);
			this.txtPersonnelNumber.TabIndex = 1;
			// 
			// HumanResourcesView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.flowLayoutHumanResourcesData);
			this.Name = "HumanResourcesView";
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
			this.flowLayoutHumanResourcesData.ResumeLayout(false);
			this.panelEmployee.ResumeLayout(false);
			this.panelEmployee.PerformLayout();
			this.panelPersonalNumber.ResumeLayout(false);
			((ISupportInitialize)this.bindingSource).EndInit();
			((ISupportInitialize)this.bindingSourceComboCompany).EndInit();
			this.ResumeLayout(false);
		}
	}
}
#pragma warning restore 1591
