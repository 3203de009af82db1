/*
 * Lets the user pick an operation and a project from two searchable grid drop-downs and writes
 * each choice back to the active order management extender. On load the view takes the first
 * active extender from the company mask presentation and points the main binding source at it
 * once. It then fills both combos from the extender's Operations and Projects lists, showing
 * Description, carrying Number as the value and binding that value to SelectedOperation or
 * SelectedProject.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.Framework.PresentationModel.SmartParts;
using System.Windows.Forms;
using Torderel.Framework;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderManagementView")]
    public partial class OrderManagementView : CompanyMaskBaseView
    {
        #region - Fields ( private ) -
        /// <summary>
        /// The extender this view edits; it stays null until OnLoad assigns it, and both
        /// SetBindings and FillCombo read it, so neither may run earlier.
        /// </summary>
        private IOrderManagementExtender orderManagementExtender;
        #endregion

        #region  - Properties ( public ) -

        /// <summary>
        /// the installed environment manager service, injected as service dependency
        /// </summary>
        [ServiceDependency]
        public Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager InstalledEnvironmentManager
        { get; set; }
        #endregion

        #region - General ( public ) -
        /// <summary>
        /// in this constructor initialize all. please try to delegate the other
        /// initializations to appropriate moments.
        /// </summary>
        public OrderManagementView()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                InitializeComponent();
            }
        }
        /// <summary>
        /// OnLoad Event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, e))
            {
                base.OnLoad(e);

                // First throws when no IOrderManagementExtender is active, so the view cannot load
                // without one; when several are active only the first is used.
                orderManagementExtender = Controller.CompanyMaskPresentation.GetActiveExtenders<IOrderManagementExtender>().First();

                // Binding only while the source is still empty keeps a later load from replacing a
                // data source that is already in place.
                if (bindingSource.DataSource == null && Controller.CompanyMaskPresentation != null)
                {
                    SetBindings();
                }
                // The combos are filled after SetBindings because their SelectedValue bindings go
                // through bindingSource, which must already point at the extender.
                FillCombo(cmbOperation);
                FillCombo(cmbProject);

                // Damit die Tooltips aus den ResourcesDictionaries geladen werden können
                this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
            }
        }

        protected override void SetBindings()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                bindingSource.DataSource = orderManagementExtender;
            }
        }

        /// <summary>
        ///  Fälle für die jeweiligen ComboBoxen festlegen
        /// </summary>
        /// <param name="comboBox"></param>
        protected override void FillCombo(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
            {
                comboBox.DropDownControl.AutoColumnFormatting = true;
                comboBox.DropDownControl.ShowNoDataPrompt = false;
                // Removing the handler before adding it leaves exactly one subscription even when
                // FillCombo runs again for the same combo.
                comboBox.BeforeShowDropDown -= ComboBeforeShowDropDown;
                comboBox.BeforeShowDropDown += ComboBeforeShowDropDown;

                if (comboBox == cmbOperation)
                {
                    // The user sees each item's Description, while SelectedValue returns that
                    // item's Number, so picking an entry stores its Number in SelectedOperation
                    // rather than its text.
                    cmbOperation.DisplayMember = "Description";
                    cmbOperation.ValueMember = "Number";
                    bindingSourceComboOperation.DataSource = orderManagementExtender.Operations;
                    // The list is attached before the SelectedValue binding is added, so the
                    // extender's current SelectedOperation can be matched against items that
                    // already exist.
                    cmbOperation.DataSource = bindingSourceComboOperation;

                    // OnPropertyChanged pushes each new selection into the extender at once
                    // instead of waiting until focus leaves the combo and it validates.
                    cmbOperation.DataBindings.Add("SelectedValue", bindingSource, "SelectedOperation", true, DataSourceUpdateMode.OnPropertyChanged);
                }
                if (comboBox == cmbProject)
                {
                    cmbProject.DisplayMember = "Description";
                    cmbProject.ValueMember = "Number";
                    bindingSourceComboProject.DataSource = orderManagementExtender.Projects;
                    cmbProject.DataSource = bindingSourceComboProject;

                    cmbProject.DataBindings.Add("SelectedValue", bindingSource, "SelectedProject", true, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        /// <summary>
        /// format the shown items in combos - take care that the need information already exists in the bindingsource and datasource.
        /// </summary>
        /// <param name="targetCombo"></param>
        protected override void FormatCombo(Framework.Windows.Controls.ExtendedGridComboBox targetCombo)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, targetCombo))
            {
                // Formatting works on the combo's bound data, so it only yields useful columns
                // after FillCombo has attached the Operations or Projects list.
                GridPresentation.FormatGridCombo(targetCombo);
                SetSearchColumns(targetCombo);
            }
        }

        /// <summary>
        /// set the columns shown in the popup grid and searched for "autocomplete".
        /// </summary>
        /// <param name="comboBox"></param>
        protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
            {
                // Every combo passed in is switched to Custom search, but only the two known
                // combos get a column list; any other combo keeps Custom with no columns set here.
                comboBox.SearchColumnsOption = Framework.Windows.Controls.SearchColumnsOption.Custom;
                if (comboBox == cmbOperation || comboBox == cmbProject)
                {
                    comboBox.SetSearchColumns(new string[] { "Number", "Description" });
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer creates the binding sources inside components, so disposing the
            // container releases them too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
