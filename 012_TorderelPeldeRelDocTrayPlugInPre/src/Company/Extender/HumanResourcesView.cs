/*
 * Shows the personnel mask on the company mask base view. OnLoad takes the first active
 * human-resources extender, binds the disabled personnel-number text box to its PersonnelNumber,
 * and fills the employee combo from its Personnel list. The combo's SelectedValue is bound to the
 * same PersonnelNumber through the same binding source, so picking an employee also updates the
 * text box. The extender lookup must come before SetBindings and FillCombo, because both read the
 * cached field.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
	#pragma warning restore 1591

	/// <summary>
	/// Maske Personalwesen.
	/// </summary>
	/// <remarks/>
	[SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.HumanResourcesView")]
	#pragma warning disable 1591
	public partial class HumanResourcesView : CompanyMaskBaseView
	{
		#region Membervariables

		/// <summary>
		/// Set once in OnLoad and read by SetBindings and FillCombo. It stays null until OnLoad
		/// runs, so neither method can be called before then.
		/// </summary>
		private IHumanResourcesExtender humanResourcesExtender;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Standardkonstruktor der View.
		/// </summary>
		/// <remarks/>
		public HumanResourcesView()
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this))
			{
				InitializeComponent();
			}
		}

		#endregion

		#region ServiceDependencies

		/// <summary>
		/// Gets or sets the InstalledEnvironmentManager
		/// </summary>
		/// <remarks/>
		[ServiceDependency]
		public IInstalledEnvironmentManager InstalledEnvironmentManager
		{ get; set; }

		#endregion

		#region Overrides

		/// <inheritdoc/>
		protected override void OnLoad(EventArgs e)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, e))
			{
				base.OnLoad(e);

				// First() throws InvalidOperationException when no human-resources extender is
				// active, so the mask cannot load without one.
				humanResourcesExtender =
					Controller.CompanyMaskPresentation.GetActiveExtenders<IHumanResourcesExtender>().First();

				// Bindings are added only while the binding source has no data source. This keeps
				// a repeated load from adding a second Text binding, which DataBindings.Add
				// rejects with an exception.
				if (this.bindingSource.DataSource == null && Controller.CompanyMaskPresentation != null)
				{
					this.SetBindings();
				}

				this.FillCombo(cmbEmployee);

				// Presentation
				this.presentationProvider.OwnerWorkItem = this.Controller.WorkItem;
			}
		}

		#endregion

		#region Interne Methoden

		/// <inheritdoc />
		protected override void SetBindings()
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this))
			{
				this.bindingSource.DataSource = humanResourcesExtender;
				this.txtPersonnelNumber.DataBindings.Add("Text", this.bindingSource, "PersonnelNumber", true, DataSourceUpdateMode.OnPropertyChanged);
			}
		}

		/// <inheritdoc />
		protected override void FillCombo(ExtendedGridComboBox comboBox)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, comboBox))
			{
				comboBox.DropDownControl.AutoColumnFormatting = true;
				comboBox.DropDownControl.ShowNoDataPrompt = false;

				// Removing the handler before adding it leaves exactly one subscription, even if
				// FillCombo runs more than once for the same combo.
				comboBox.BeforeShowDropDown -= ComboBeforeShowDropDown;
				comboBox.BeforeShowDropDown += ComboBeforeShowDropDown;

				if (comboBox == this.cmbEmployee)
				{
					// The combo shows Description and yields Number as its value. For example,
					// picking the row with Number 4711 makes SelectedValue 4711, and the binding
					// below then writes 4711 to PersonnelNumber.
					cmbEmployee.DisplayMember = "Description";
					cmbEmployee.ValueMember = "Number";

					this.bindingSourceComboCompany.DataSource = humanResourcesExtender.Personnel;

					cmbEmployee.DataSource = this.bindingSourceComboCompany;

					// Personalnummer in Mitarbeiter.
					if (this.cmbEmployee.DataBindings["SelectedValue"] == null)
					{
						this.cmbEmployee.DataBindings.Add("SelectedValue", this.bindingSource, "PersonnelNumber", true, DataSourceUpdateMode.OnPropertyChanged);
					}
				}
			}
		}

		/// <inheritdoc />
		protected override void FormatCombo(ExtendedGridComboBox targetCombo)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, targetCombo))
			{
				GridPresentation.FormatGridCombo(targetCombo);

				this.SetSearchColumns(targetCombo);
			}
		}

		/// <inheritdoc />
		protected override void SetSearchColumns(ExtendedGridComboBox comboBox)
		{
			using (Tracer.TraceMethod(Level.Detail, Namespace.TraceCategory, this, comboBox))
			{
				// Every combo gets the explicit search-columns option, but only the employee combo
				// receives columns, so typing matches either Number or Description.
				comboBox.SearchColumnsOption = SearchColumnsOption.SetSearchColumns;

				if (comboBox == this.cmbEmployee)
				{
					comboBox.SetSearchColumns("Number", "Description");
				}
			}
		}

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's component container is disposed here, and that also disposes the
			// two binding sources created in it. The base class handles the rest.
			if (disposing && components != null) { components.Dispose(); }
			base.Dispose(disposing);
		}

		#endregion
	}
}
#pragma warning restore 1591
