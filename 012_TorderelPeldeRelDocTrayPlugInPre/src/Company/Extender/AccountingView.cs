/*
 * The accounting section of the company mask: invoice number, date and amount, the payment date,
 * the impersonal account, cost centre and cost unit lists and the accounting account, each in a
 * panel named as the accounting extender validates and maps it. On load the view takes the first
 * active accounting extender from the company mask presentation and binds the controls to it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    /// <summary>
    /// Eight captioned rows are stacked top-down in one flow panel. OnLoad then picks the
    /// accounting extender, binds the text boxes and combos to it through one shared binding
    /// source, and points the presentation provider at the controller's work item.
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.AccountingView")]
    [TypeCatalogEntry("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.AccountingView")]
    public class AccountingView : CompanyMaskBaseView
    {
        /// <summary>
        /// All bindings of this view go through this one source. The text boxes bind to it
        /// directly, and each combo gets a child source over one of its list properties. Setting
        /// its DataSource once in SetBindings therefore feeds every control.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// With WrapContents off and AutoSize on, the panels stay in a single column and the flow
        /// panel grows with them.
        /// </summary>
        private readonly FlowLayoutPanel flowLayoutAccounting = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
        /// <summary>
        /// The invoice number is limited to 36 characters in the box itself.
        /// </summary>
        private readonly ExtendedTextBox txtInvoiceNumber = new ExtendedTextBox { Name = "txtInvoiceNumber", Caption = "Belegnummer:", MaxLength = 36 };
        private readonly ExtendedTextBox dtInvoiceDate = new ExtendedTextBox { Name = "dtInvoiceDate", Caption = "Belegdatum:", TextBoxType = ExtendedTextBox.TextBoxTypes.Date };
        private readonly ExtendedTextBox txtInvoiceAmount = new ExtendedTextBox { Name = "txtInvoiceAmount", Caption = "Betrag:" };
        private readonly ExtendedTextBox dtDateOfPayment = new ExtendedTextBox { Name = "dtDateOfPayment", Caption = "Zahlungsdatum:", TextBoxType = ExtendedTextBox.TextBoxTypes.Date };
        private readonly ExtendedGridComboBox cmbImpersonalAccount = new ExtendedGridComboBox { Name = "cmbImpersonalAccount", Caption = "Sachkonto:" };
        private readonly ExtendedGridComboBox cmbCostCenter = new ExtendedGridComboBox { Name = "cmbCostCenter", Caption = "Kostenstelle:" };
        private readonly ExtendedGridComboBox cmbCostUnit = new ExtendedGridComboBox { Name = "cmbCostUnit", Caption = "Kostenträger:" };
        private readonly ExtendedTextBox txtFibuAccount = new ExtendedTextBox { Name = "txtFibuAccount", Caption = "Fibu-Konto:" };
        /// <summary>
        /// Stays null until OnLoad assigns it, so SetBindings must not run before OnLoad.
        /// </summary>
        private IAccountingExtender accountingExtender;

        public AccountingView()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                AddPanel("panelInvoiceNumber", txtInvoiceNumber, "AccountingView.InvoiceNumber");
                AddPanel("panelInvoiceDate", dtInvoiceDate, "AccountingView.InvoiceDate");
                AddPanel("panelInvoiceAmount", txtInvoiceAmount, "AccountingView.InvoiceAmount");
                AddPanel("panelDateOfPayment", dtDateOfPayment, "AccountingView.DateOfPayment");
                AddPanel("panelImpersonalAccount", cmbImpersonalAccount, "AccountingView.ImpersonalAccount");
                AddPanel("panelCostCenter", cmbCostCenter, "AccountingView.CostCenter");
                AddPanel("panelCostUnit", cmbCostUnit, "AccountingView.CostUnit");
                AddPanel("panelFibuAccount", txtFibuAccount, "AccountingView.FibuAccount");
                Controls.Add(flowLayoutAccounting);
                // Each row takes 28 pixels: a 23-pixel panel plus a 5-pixel bottom margin. With
                // eight panels the view starts at 500 x 224.
                Size = new Size(500, flowLayoutAccounting.Controls.Count * 28);
            }
        }

        private void AddPanel(string panelName, Control control, string presentationKey)
        {
            // The 23-pixel height and 5-pixel bottom margin must stay in step with the 28 pixels
            // per row used for the view height in the constructor.
            var panel = new Panel { Name = panelName, Size = new Size(498, 23), Margin = new Padding(0, 0, 0, 5) };
            control.Dock = DockStyle.Fill;
            // Each control is given a format, a presentation key and a resource dictionary on the
            // presentation provider. Its caption is then tied to that key.
            presentationProvider.SetPresentationFormat(control, "{0}:");
            presentationProvider.SetPresentationKey(control, presentationKey);
            presentationProvider.SetPresentationResourceDictionaryKey(control, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
            panel.Controls.Add(control);
            flowLayoutAccounting.Controls.Add(panel);
        }

        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
            {
                base.OnLoad(e);

                // First() throws InvalidOperationException when the presentation has no active
                // IAccountingExtender.
                accountingExtender = Controller.CompanyMaskPresentation.GetActiveExtenders<IAccountingExtender>().First();

                // The null check means bindings are added only once. A second OnLoad would
                // otherwise try to bind the same control properties again, which Windows Forms
                // rejects with an ArgumentException.
                if (bindingSource.DataSource == null && Controller.CompanyMaskPresentation != null)
                {
                    SetBindings();
                }

                // The combos are filled after SetBindings because their child binding sources are
                // built over bindingSource, which by then holds the extender.
                FillCombo(cmbImpersonalAccount);
                FillCombo(cmbCostCenter);
                FillCombo(cmbCostUnit);

                presentationProvider.OwnerWorkItem = Controller.WorkItem;
            }
        }

        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // The data-binding calls below all use formatting and
                // DataSourceUpdateMode.OnPropertyChanged. Every edit is therefore written to the
                // extender at once, not only when focus leaves the control. The payment date binds
                // to DateOfPaymentAsDate, not to a DateOfPayment property.
                bindingSource.DataSource = accountingExtender;

                txtInvoiceNumber.DataBindings.Add("Text", bindingSource, "InvoiceNumber", true, DataSourceUpdateMode.OnPropertyChanged);
                dtInvoiceDate.DataBindings.Add("Text", bindingSource, "InvoiceDate", true, DataSourceUpdateMode.OnPropertyChanged);
                txtInvoiceAmount.DataBindings.Add("Text", bindingSource, "InvoiceAmount", true, DataSourceUpdateMode.OnPropertyChanged);
                dtDateOfPayment.DataBindings.Add("Text", bindingSource, "DateOfPaymentAsDate", true, DataSourceUpdateMode.OnPropertyChanged);
                txtFibuAccount.DataBindings.Add("Text", bindingSource, "FibuAccount", true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        protected override void FillCombo(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
            {
                // Each combo shows Description and stores Number. The extender's Selected property
                // for that combo therefore receives the Number of the chosen row.
                comboBox.DropDownControl.AutoColumnFormatting = true;
                comboBox.DropDownControl.ShowNoDataPrompt = false;
                comboBox.DisplayMember = "Description";
                comboBox.ValueMember = "Number";

                // The combo reference picks the list and selection property names. Any combo other
                // than the impersonal-account and cost-centre boxes falls through to the cost-unit
                // names. Example: cmbCostCenter gives "CostCenters" and "SelectedCostCenter".
                var list = comboBox == cmbImpersonalAccount ? "ImpersonalAccounts" : comboBox == cmbCostCenter ? "CostCenters" : "CostUnits";
                var selected = comboBox == cmbImpersonalAccount ? "SelectedImpersonalAccount" : comboBox == cmbCostCenter ? "SelectedCostCenter" : "SelectedCostUnit";
                // A BindingSource built with a parent source and a data member lists that member
                // of the parent's current item, here the extender's list property.
                comboBox.DataSource = new BindingSource(bindingSource, list);
                comboBox.DataBindings.Add("SelectedValue", bindingSource, selected, true, DataSourceUpdateMode.OnPropertyChanged);
                FormatCombo(comboBox);
            }
        }

        protected override void FormatCombo(ExtendedGridComboBox targetCombo)
        {
            // The grid is formatted first, and the search columns are then set on the formatted
            // combo.
            GridPresentation.FormatGridCombo(targetCombo);
            SetSearchColumns(targetCombo);
        }

        protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
        {
            // With the Custom option and these two columns, typed text is matched against both the
            // number and the description.
            comboBox.SearchColumnsOption = SearchColumnsOption.Custom;
            comboBox.SetSearchColumns("Number", "Description");
        }
    }
}
