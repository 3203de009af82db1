/*
 * Provides a user control base for the company mask that holds a marker provider, a presentation
 * provider and three error providers, attaches itself to a CompanyMaskController, and offers hooks
 * for binding and filling ExtendedGridComboBox dropdowns. When the controller raises
 * PropertyChanged, the view either rebinds through the virtual SetBindings or hands the
 * controller's validation results to the injected error provider presentation. Subclasses call
 * SetComboBoxLoading to fill a combo once it exists. They can also attach ComboBeforeShowDropDown,
 * so that a lazily loaded list is expanded to its full content the first time the dropdown opens,
 * keeping the selected value and text. The ServiceDependency and CreateNew properties are set
 * after construction, so they are still null inside the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Validation;
using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.PeldeRel.DocTrayPlugIn.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
	/// <summary>
	/// A base view for the company mask based on a UserControl
	/// </summary>
	public class CompanyMaskBaseView : UserControl, ISmartPart, IWindow, IKeyedObject, IMarkerProviderOwner, IErrorProviderOwner, IPresentationProviderOwner
	{
		/// <summary>
		/// The container for the component objects
		/// </summary>
		private IContainer components = null;
		/// <summary>
		/// the provider for MarkerDisplayMode 
		/// </summary>
		protected MarkerProvider markerProvider;
		/// <summary>
		/// the provider for images assigned by PresentationKey
		/// </summary>
		protected PresentationProvider presentationProvider;
		/// <summary>
		/// the provider for Information errors
		/// </summary>
		protected ErrorProvider informationProvider;
		/// <summary>
		/// the provider for Warning errors
		/// </summary>
		protected ErrorProvider warningProvider;
		/// <summary>
		/// the provider for Error errors
		/// </summary>
		protected ErrorProvider errorProvider;

		/// <summary>
		/// Assigned only through the Controller property, whose setter also routes the controller's
		/// PropertyChanged notifications to this view.
		/// </summary>
		private CompanyMaskController controller = null;

		/// <summary>
		/// ChildControlSizeChanged Event
		/// </summary>
		public event EventHandler ChildControlSizeChanged;

		/// <summary>
		/// Gets or sets the <see cref="IDmsGridPresentation"/>.
		/// </summary>
		/// <value>The <see cref="IDmsGridPresentation"/>.</value>
		[ServiceDependency]
		public IDmsGridPresentation GridPresentation { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="IDmsErrorProviderPresentation"/>.
		/// </summary>
		/// <value>The <see cref="IDmsErrorProviderPresentation"/>.</value>
		[ServiceDependency]
		public IDmsErrorProviderPresentation ErrorProviderPresentation { get; set; }

		/// <summary>
		/// Gets or sets the controller.
		/// </summary>
		/// <value>The controller.</value>
		[CreateNew]
		public CompanyMaskController Controller
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(controller);
					return controller;
				}
			}
			set
			{
				using (Tracer.TraceMethod(value))
				{
					controller = value;
					// A null controller is stored without subscribing; a non-null one gets
					// ControllerPropertyChanged added on every assignment.
					if (controller != null)
					{
						controller.PropertyChanged += this.ControllerPropertyChanged;
					}
				}
			}
		}

		/// <summary>
		/// CompanyMaskBaseView Constructor
		/// </summary>
		public CompanyMaskBaseView()
		{
			// InitializeComponent creates all five providers here, so the provider properties
			// below return live instances from construction on.
			using(Tracer.TraceMethod())
			{
				// This call is required by the Windows Form Designer.
				InitializeComponent();
			}
		}

		/// <summary>
		/// Gets the marker provider.
		/// </summary>
		/// <value>The marker provider.</value>
		public MarkerProvider MarkerProvider
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(markerProvider);
					return markerProvider;
				}
			}
		}

		/// <summary>
		/// Gets the error provider.
		/// </summary>
		/// <value>The error provider.</value>
		public ErrorProvider ErrorProvider
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(errorProvider);
					return errorProvider;
				}
			}
		}

		/// <summary>
		/// Gets the information provider.
		/// </summary>
		/// <value>The information provider.</value>
		public ErrorProvider InformationProvider
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(informationProvider);
					return informationProvider;
				}
			}
		}

		/// <summary>
		/// Gets the warning provider.
		/// </summary>
		/// <value>The warning provider.</value>
		public ErrorProvider WarningProvider
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(warningProvider);
					return warningProvider;
				}
			}
		}

		/// <summary>
		/// Gets the presentation provider.
		/// </summary>
		/// <value>The presentation provider.</value>
		public PresentationProvider PresentationProvider
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(presentationProvider);
					return presentationProvider;
				}
			}
		}

		/// <summary>
		/// Gets or sets the smart part manager.
		/// </summary>
		/// <value>The smart part manager.</value>
		[ServiceDependency]
		public ISmartPartManager SmartPartManager { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance is adapter.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is adapter; otherwise, <c>false</c>.
		/// </value>
		public bool IsAdapter
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					// Always false: the control is itself the platform object rather than a
					// wrapper around one.
					Tracer.SetMethodReturnValue(false);
					return false;
				}
			}
		}

		/// <summary>
		/// Gets the platform object.
		/// </summary>
		/// <value>The platform object.</value>
		public object PlatformObject
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					Tracer.SetMethodReturnValue(this);
					return this;
				}
			}
		}
		#region IKeyedObject Members
		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		/// <value>The key.</value>
		public string Key
		{
			get;
			set;
		}

		#endregion

		/// <summary>
		/// Occurs when a resize is requested.
		/// </summary>
		public event EventHandler<EventArgs> ResizeRequested;

		/// <summary>
		/// Raises the <see cref="ResizeRequested"/> event.
		/// </summary>
		protected virtual void OnResizeRequested()
		{
			// Copying the delegate to a local first keeps a handler removed between the null check
			// and the call from causing a NullReferenceException.
			EventHandler<EventArgs> resizeRequested = ResizeRequested;
			if (resizeRequested != null)
			{
				resizeRequested(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets the data bindings.
		/// </summary>
		protected virtual void SetBindings()
		{
		}

		/// <summary>
		/// Fills the <see cref="ExtendedGridComboBox"/>.
		/// </summary>
		/// <param name="comboBox">The <see cref="ExtendedGridComboBox"/> to fill.</param>
		protected virtual void FillCombo(ExtendedGridComboBox comboBox)
		{
		}

		/// <summary>
		/// Formats the combo.
		/// </summary>
		/// <param name="targetCombo">The target combo.</param>
		protected virtual void FormatCombo(ExtendedGridComboBox targetCombo)
		{
		}

		/// <summary>
		/// Sets the search columns.
		/// </summary>
		/// <param name="comboBox">The combo box.</param>
		protected virtual void SetSearchColumns(ExtendedGridComboBox comboBox)
		{
		}

		/// <summary>
		/// Sets the combo box loading.
		/// </summary>
		/// <param name="comboBox">The combo box.</param>
		protected void SetComboBoxLoading(ExtendedGridComboBox comboBox)
		{
			using (Tracer.TraceMethod(comboBox))
			{
				// A combo that is already created is filled at once; otherwise filling is deferred
				// to its Load event, so FillCombo never runs before the combo exists.
				if (comboBox.Created)
				{
					this.ComboBoxLoad(comboBox, EventArgs.Empty);
					return;
				}
				comboBox.Load += this.ComboBoxLoad;
			}
		}

		/// <summary>
		/// Combos the box load.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ComboBoxLoad(object sender, EventArgs e)
		{
			using (Tracer.TraceMethod(sender, e))
			{
				// Senders that are not an ExtendedGridComboBox are ignored and nothing is filled.
				ExtendedGridComboBox comboBox = sender as ExtendedGridComboBox;
				if (comboBox != null)
				{
					this.FillCombo(comboBox);
				}
			}
		}

		/// <summary>
		/// Combos the before show drop down.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		protected virtual void ComboBeforeShowDropDown(object sender, CancelEventArgs e)
		{
			using (Tracer.TraceMethod(sender, e))
			{
				ExtendedGridComboBox comboBox = sender as ExtendedGridComboBox;
				// A non-combo sender returns before the unsubscription below, so this handler
				// stays attached to it.
				if (comboBox == null)
				{
					return;
				}
				BindingSource bindingSource = comboBox.DataSource as BindingSource;
				// A combo bound without a BindingSource also returns early, keeping the handler
				// attached and skipping FormatCombo.
				if (bindingSource == null)
				{
					return;
				}
				ILazyLoadCollection lazyLoadCollection = bindingSource.DataSource as ILazyLoadCollection;
				// Only a lazy-load collection is expanded; for any other list the handler still
				// unsubscribes and formats the combo below.
				if (lazyLoadCollection != null)
				{
					// Switched on before the full list arrives, so columns are formatted
					// automatically for the new data.
					comboBox.DropDownControl.AutoColumnFormatting = true;
					//Save selected value and text.
					object selectedValue = comboBox.SelectedValue;
					// Value and text are saved because loading the full list and reassigning
					// DataSource can reset both the selection and the typed text.
					string text = comboBox.Text;

					lazyLoadCollection.LoadFullList();

					// The BindingSource behind the SelectedValue binding, if there is one, is
					// suspended while the list is swapped and the value restored. This keeps the
					// intermediate selection change from being written back to the bound object.
					Binding binding = comboBox.DataBindings["SelectedValue"];
					BindingSource selectedValueProvidingBindingSource = null;
					if (binding != null)
					{
						selectedValueProvidingBindingSource = binding.DataSource as BindingSource;
					}
					if (selectedValueProvidingBindingSource != null)
					{
						selectedValueProvidingBindingSource.SuspendBinding();
					}

					// Assigning the same BindingSource again makes the combo take up the now
					// complete list.
					comboBox.DataSource = bindingSource;

					comboBox.SelectedValue = selectedValue;

					if (selectedValueProvidingBindingSource != null)
					{
						// Binding resumes only after the saved value is back, so the bound object
						// sees the original selection.
						selectedValueProvidingBindingSource.ResumeBinding();
					}
					//Restore text

					if (String.Compare(comboBox.Text, text, StringComparison.OrdinalIgnoreCase) != 0)
					{
						// The text is restored only when it differs ignoring case. For example,
						// saved text "abc" with current text "ABC" is left alone, while an empty
						// current text gets "abc" back.
						comboBox.Text = text;
					}
				}
				//Fill the combo only once!
				comboBox.BeforeShowDropDown -= this.ComboBeforeShowDropDown;
				// BeforeShowDropDown was unsubscribed just above, so the full load and this
				// formatting happen only on the first opening of the dropdown.
				FormatCombo(comboBox);
			}
		}

		/// <summary>
		/// Fires the child control size changed.
		/// </summary>
		protected void FireChildControlSizeChanged()
		{
			EventHandler childControlSizeChanged = ChildControlSizeChanged;
			if (childControlSizeChanged != null)
			{
				childControlSizeChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Controllers the property changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			using (Tracer.TraceMethod(sender, e))
			{
				// The cases are the names the controller raises from its setters.
				// IndexMaskPresentation is raised when CompanyMaskPresentation is set, and the
				// BusinessPartnerBinding name falls through with no action.
				switch (e.PropertyName)
				{
					case "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation":
						this.SetBindings();
						break;
					case "PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults":
						// Without an injected ErrorProviderPresentation, validation results are
						// not shown at all.
						if (this.ErrorProviderPresentation != null)
						{
							// The results are read back from the controller's property rather than
							// from the event arguments.
							this.ErrorProviderPresentation.ShowErrors(this, this, this.Controller.ValidationResults);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns the presentation provider and the three error providers, because
			// they were created with it in InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup. All three error providers never blink and use this control as container,
		/// and the BeginInit/EndInit pairs defer provider initialization until every property is
		/// set.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.markerProvider = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
			this.presentationProvider = new PresentationProvider(this.components);
			this.informationProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.warningProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.markerProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.informationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// markerProvider
			// 
			this.markerProvider.LegacyFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.markerProvider.NoteFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			// 
			// informationProvider
			// 
			this.informationProvider.BlinkRate = 0;
			this.informationProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.informationProvider.ContainerControl = this;
			// 
			// warningProvider
			// 
			this.warningProvider.BlinkRate = 0;
			this.warningProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.warningProvider.ContainerControl = this;
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkRate = 0;
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// CompanyMaskBaseView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CompanyMaskBaseView";
			this.presentationProvider.SetPresentationKey(this, null);
			this.presentationProvider.SetPresentationResourceDictionaryKey(this, null);
			this.Size = new System.Drawing.Size(168, 136);
			this.presentationProvider.SetUseImage(this, true);
			this.presentationProvider.SetUseText(this, true);
			this.presentationProvider.SetUseToolTip(this, true);
			((System.ComponentModel.ISupportInitialize)(this.markerProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presentationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.informationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
