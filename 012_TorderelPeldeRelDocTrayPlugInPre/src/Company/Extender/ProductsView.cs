/*
 * Shows a product number picker and a read-only product description for the active products
 * extender of the company entry form. On load, the view finds that extender and binds the
 * description text box to its SelectedProductName. It then fills the grid combo from the
 * extender's Products and binds the selected number to SelectedProductNumber. Both bindings update
 * the source on every property change, so picking a number refreshes the description through the
 * extender. FillCombo depends on productsExtender, so it must run after OnLoad has set that field.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
	[SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ProductsView")]
	public class ProductsView : CompanyMaskBaseView
	{
		/// <summary>
		/// First active IProductsExtender of the company mask presentation; it is the data source
		/// for both bindings and the combo's product list.
		/// </summary>
		private IProductsExtender productsExtender;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.BindingSource bindingSource;

		private System.Windows.Forms.FlowLayoutPanel flowLayoutProductData;

		private Torderel.Framework.Windows.Controls.ExtendedTextBox txtProductName;

		private System.Windows.Forms.Panel panelArticleName;

		private System.Windows.Forms.Panel panelArticleNumber;

		private System.Windows.Forms.Label lblProductNr;

		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbProducts;

		/// <summary>
		/// Holds the extender's Products list as the combo's rows, separate from bindingSource,
		/// which carries the selected values.
		/// </summary>
		private System.Windows.Forms.BindingSource bindingSourceComboCompany;

		[ServiceDependency]
		public Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager InstalledEnvironmentManager
		{
			get;
			set;
		}

		public ProductsView()
		{
			using (Tracer.TraceMethod(Level.Function, Namespace.TraceCategory, this))
			{
				this.InitializeComponent();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			using (Tracer.TraceMethod(Level.Function, Namespace.TraceCategory, this, new object[]
			{
				e
			}))
			{
				base.OnLoad(e);
				// First() throws if the presentation has no active products extender.
				this.productsExtender = ((IExtendable)base.Controller.CompanyMaskPresentation).GetActiveExtenders<IProductsExtender>().First<IProductsExtender>();
				// Binds only while bindingSource has no data source yet, so a second load does not
				// add a duplicate Text binding.
				if (this.bindingSource.DataSource == null && base.Controller.CompanyMaskPresentation != null)
				{
					this.SetBindings();
				}
				this.FillCombo(this.cmbProducts);
				this.presentationProvider.OwnerWorkItem = base.Controller.WorkItem;
			}
		}

		protected override void SetBindings()
		{
			using (Tracer.TraceMethod(Level.Function, Namespace.TraceCategory, this))
			{
				this.bindingSource.DataSource = this.productsExtender;
				this.txtProductName.DataBindings.Add("Text", this.bindingSource, "SelectedProductName", true, DataSourceUpdateMode.OnPropertyChanged);
			}
		}

		protected override void FillCombo(ExtendedGridComboBox comboBox)
		{
			using (Tracer.TraceMethod(Level.Function, Namespace.TraceCategory, this, new object[]
			{
				comboBox
			}))
			{
				comboBox.DropDownControl.AutoColumnFormatting = true;
				comboBox.DropDownControl.ShowNoDataPrompt = false;
				// Removing before adding keeps exactly one handler attached when FillCombo runs
				// more than once.
				comboBox.BeforeShowDropDown -= new EventHandler<System.ComponentModel.CancelEventArgs>(this.ComboBeforeShowDropDown);
				comboBox.BeforeShowDropDown += new EventHandler<System.ComponentModel.CancelEventArgs>(this.ComboBeforeShowDropDown);
				if (comboBox == this.cmbProducts)
				{
					// Display and value are both Number, so SelectedValue is the product number
					// written to SelectedProductNumber.
					this.cmbProducts.DisplayMember = "Number";
					this.cmbProducts.ValueMember = "Number";
					this.bindingSourceComboCompany.DataSource = this.productsExtender.Products;
					this.cmbProducts.DataSource = this.bindingSourceComboCompany;
					// The list is assigned before this binding so the bound number can be matched
					// to a row when the binding is created.
					if (this.cmbProducts.DataBindings["SelectedValue"] == null)
					{
						this.cmbProducts.DataBindings.Add("SelectedValue", this.bindingSource, "SelectedProductNumber", true, DataSourceUpdateMode.OnPropertyChanged);
					}
				}
			}
		}

		protected override void FormatCombo(ExtendedGridComboBox targetCombo)
		{
			using (Tracer.TraceMethod(Level.Function, Namespace.TraceCategory, this, new object[]
			{
				targetCombo
			}))
			{
				GridPresentation.FormatGridCombo(targetCombo);
				this.SetSearchColumns(targetCombo);
			}
		}

		protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
		{
			using (Tracer.TraceMethod(Level.Function, Namespace.TraceCategory, this, new object[]
			{
				comboBox
			}))
			{
				comboBox.SearchColumnsOption = SearchColumnsOption.AllColumns;
				if (comboBox == this.cmbProducts)
				{
					// Users can find a product by typing either its number or its description.
					comboBox.SetSearchColumns(new string[]
					{
						"Number",
						"Description"
					});
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				// components owns both binding sources, so they are disposed here.
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disabling txtProductName makes the description display-only, and its value changes only
		/// through the binding.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.flowLayoutProductData = new System.Windows.Forms.FlowLayoutPanel();
			this.panelArticleNumber = new System.Windows.Forms.Panel();
			this.lblProductNr = new System.Windows.Forms.Label();
			this.cmbProducts = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.panelArticleName = new System.Windows.Forms.Panel();
			this.txtProductName = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.bindingSourceComboCompany = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)this.markerProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.presentationProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.informationProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.warningProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.errorProvider).BeginInit();
			this.flowLayoutProductData.SuspendLayout();
			this.panelArticleNumber.SuspendLayout();
			this.panelArticleName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.bindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.bindingSourceComboCompany).BeginInit();
			base.SuspendLayout();
			this.flowLayoutProductData.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutProductData.Controls.Add(this.panelArticleNumber);
			this.flowLayoutProductData.Controls.Add(this.panelArticleName);
			this.flowLayoutProductData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutProductData.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutProductData.Name = "flowLayoutProductData";
			this.presentationProvider.SetPresentationKey(this.flowLayoutProductData, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.flowLayoutProductData, null);
			this.flowLayoutProductData.Size = new System.Drawing.Size(498, 495);
			this.flowLayoutProductData.TabIndex = 0;
			this.presentationProvider.SetUseImage(this.flowLayoutProductData, true);
			this.presentationProvider.SetUseText(this.flowLayoutProductData, true);
			this.presentationProvider.SetUseToolTip(this.flowLayoutProductData, true);
			this.panelArticleNumber.Controls.Add(this.lblProductNr);
			this.panelArticleNumber.Controls.Add(this.cmbProducts);
			this.panelArticleNumber.Location = new System.Drawing.Point(0, 0);
			this.panelArticleNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.panelArticleNumber.Name = "panelArticleNumber";
			this.presentationProvider.SetPresentationKey(this.panelArticleNumber, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelArticleNumber, null);
			this.panelArticleNumber.Size = new System.Drawing.Size(498, 23);
			this.panelArticleNumber.TabIndex = 1;
			this.presentationProvider.SetUseImage(this.panelArticleNumber, true);
			this.presentationProvider.SetUseText(this.panelArticleNumber, true);
			this.presentationProvider.SetUseToolTip(this.panelArticleNumber, true);
			this.lblProductNr.AutoSize = true;
			this.lblProductNr.Location = new System.Drawing.Point(2, 5);
			this.lblProductNr.Name = "lblProductNr";
			this.presentationProvider.SetPresentationFormat(this.lblProductNr, "{0}:");
			this.presentationProvider.SetPresentationKey(this.lblProductNr, "HumanResourcesView.ProductNr");
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.lblProductNr, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			this.lblProductNr.Size = new System.Drawing.Size(39, 13);
			this.lblProductNr.TabIndex = 5;
			this.lblProductNr.Text = "Artikel:";
			this.presentationProvider.SetUseImage(this.lblProductNr, true);
			this.presentationProvider.SetUseText(this.lblProductNr, true);
			this.presentationProvider.SetUseToolTip(this.lblProductNr, true);
			this.cmbProducts.AccessibleName = "ExtendedGridComboBox";
			this.cmbProducts.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.cmbProducts.DisplayMember = null;
			this.cmbProducts.Location = new System.Drawing.Point(125, 1);
			this.cmbProducts.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbProducts.Name = "cmbProducts";
			this.markerProvider.SetNoteLinkText(this.cmbProducts, "");
			this.markerProvider.SetNoteText(this.cmbProducts, "");
			this.cmbProducts.OwnerWorkItem = null;
			this.presentationProvider.SetPresentationKey(this.cmbProducts, "HumanResourcesView.ProductNr");
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.cmbProducts, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			this.cmbProducts.SelectedItem = null;
			this.cmbProducts.SelectedRow = null;
			this.cmbProducts.SelectedValue = null;
			this.cmbProducts.Size = new System.Drawing.Size(363, 21);
			this.cmbProducts.TabIndex = 1;
			this.presentationProvider.SetUseText(this.cmbProducts, true);
			this.cmbProducts.ValueMember = null;
			this.panelArticleName.Controls.Add(this.txtProductName);
			this.panelArticleName.Location = new System.Drawing.Point(0, 28);
			this.panelArticleName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.panelArticleName.Name = "panelArticleName";
			this.presentationProvider.SetPresentationKey(this.panelArticleName, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.panelArticleName, null);
			this.panelArticleName.Size = new System.Drawing.Size(498, 23);
			this.panelArticleName.TabIndex = 2;
			this.presentationProvider.SetUseImage(this.panelArticleName, true);
			this.presentationProvider.SetUseText(this.panelArticleName, true);
			this.presentationProvider.SetUseToolTip(this.panelArticleName, true);
			this.txtProductName.AutoSetCaption = false;
			this.txtProductName.Caption = "Artikel-Bez.:";
			this.txtProductName.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
			this.txtProductName.CaptionWidth = 107;
			this.txtProductName.Enabled = false;
			this.txtProductName.Location = new System.Drawing.Point(2, 0);
			this.txtProductName.MaxLength = 80;
			this.txtProductName.Name = "txtProductName";
			this.markerProvider.SetNoteLinkText(this.txtProductName, "");
			this.markerProvider.SetNoteText(this.txtProductName, "");
			this.txtProductName.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.presentationProvider.SetPresentationFormat(this.txtProductName, "{0}:");
			this.presentationProvider.SetPresentationKey(this.txtProductName, "AccountingView.ProductName");
			this.presentationProvider.SetPresentationResourceDictionaryKey(this.txtProductName, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			this.txtProductName.Size = new System.Drawing.Size(486, 22);
			this.txtProductName.TabIndex = 1;
			this.presentationProvider.SetUseImage(this.txtProductName, true);
			this.presentationProvider.SetUseText(this.txtProductName, true);
			this.presentationProvider.SetUseToolTip(this.txtProductName, true);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Window;
			base.Controls.Add(this.flowLayoutProductData);
			base.Name = "ProductsView";
			this.presentationProvider.SetPresentationKey(this, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
			base.Size = new System.Drawing.Size(498, 495);
			this.presentationProvider.SetUseImage(this, true);
			this.presentationProvider.SetUseText(this, true);
			this.presentationProvider.SetUseToolTip(this, true);
			((System.ComponentModel.ISupportInitialize)this.markerProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)this.presentationProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)this.informationProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)this.warningProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)this.errorProvider).EndInit();
			this.flowLayoutProductData.ResumeLayout(false);
			this.panelArticleNumber.ResumeLayout(false);
			this.panelArticleNumber.PerformLayout();
			this.panelArticleName.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.bindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)this.bindingSourceComboCompany).EndInit();
			base.ResumeLayout(false);
		}
	}
}
