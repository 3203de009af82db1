/*
 * Base control for index masks that owns three never-blinking ErrorProviders for information,
 * warning and error icons, plus a marker provider and a presentation provider, and hands each out
 * through traced getters for the owner interfaces. Subclasses fill in the empty virtual hooks for
 * bindings, filling, formatting and search columns. SetComboBoxLoading sends a combo to FillCombo,
 * either at once or on the combo's Load event. ComboBeforeShowDropDown runs on the first
 * drop-down: it loads the full lazy list, rebinds the combo, restores the earlier selection and
 * text, unsubscribes itself and then calls FormatCombo.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Torderel.PeldeRel.DocTrayPlugIn.Common;
	using Torderel.PeldeRel.DocTrayPlugIn.Interface;
	using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface;
	using Torderel.Framework.Collections;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.Windows.Controls.ExtenderProviders;
	using Torderel.Framework.Diagnostics;

	public class IndexMaskBaseView : UserControl, ISmartPart, IWindow, IKeyedObject, IMarkerProviderOwner, IErrorProviderOwner, IPresentationProviderOwner
	{
		#region Private Members

		/// <summary>
		/// Container created with the presentation provider and the three ErrorProviders, so
		/// disposing it in Dispose releases those components too.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected MarkerProvider markerProvider;
		protected PresentationProvider presentationProvider;
		protected ErrorProvider informationProvider;
		protected ErrorProvider warningProvider;
		protected ErrorProvider errorProvider;

		#endregion

		#region Events  

		public event EventHandler ChildControlSizeChanged;

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Releases the components container only on explicit disposal, not when called from a
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every provider is wrapped in BeginInit and EndInit so its properties are applied as one
		/// batch, with layout suspended until the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.markerProvider = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
			this.presentationProvider = new Torderel.PeldeRel.DocTrayPlugIn.Presentation.PresentationProvider(this.components);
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
			// IndexMaskBaseView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "IndexMaskBaseView";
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

		#endregion

		#region Constructors
		/// <summary>
		/// The trace scope covers only the InitializeComponent call.
		/// </summary>
		public IndexMaskBaseView()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
			InitializeComponent();
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Marked with ServiceDependency for injection; this class does not read it.
		/// </summary>
		[ServiceDependency]
		public IDmsGridPresentation GridPresentation { get; set; }

		[ServiceDependency]
		public IDmsErrorProviderPresentation ErrorProviderPresentation { get; set; }

		#region IMarkerProviderOwner Members

		/// <summary>
		/// Each owner-interface getter records the field it returns in the trace before returning
		/// it.
		/// </summary>
		public MarkerProvider MarkerProvider
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(markerProvider);
					return markerProvider;
				}
			}
		}
		#endregion

		#region IErrorProviderOwner Members

		public ErrorProvider ErrorProvider
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(errorProvider);
					return errorProvider;
				}
			}
		}

		public ErrorProvider InformationProvider
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(informationProvider);
					return informationProvider;
				}
			}
		}

		public ErrorProvider WarningProvider
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(warningProvider);
					return warningProvider;
				}
			}
		}

		#endregion

		#region IPresentationProvider Members

		public PresentationProvider PresentationProvider
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(presentationProvider);
					return presentationProvider;
				}
			}
		}

		#endregion
		#endregion

		#region ISmartPart Members

		[ServiceDependency]
		public ISmartPartManager SmartPartManager { get; set; }

		/// <summary>
		/// Always false, because the control itself is the smart part rather than a wrapper around
		/// another object.
		/// </summary>
		public bool IsAdapter
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(false);
					return false;
				}
			}
		}

		/// <summary>
		/// Returns the control itself as the platform object, so callers can host it directly as a
		/// Windows Forms control.
		/// </summary>
		public object PlatformObject
		{
			get
			{
				using (IMethodTrace __tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					__tracer.SetMethodReturnValue(this);
					return this;
				}
			}
		}

		#endregion
		
		#region IKeyedObject Members

		/// <summary>
		/// Identifier set by the caller and not interpreted by this class.
		/// </summary>
		public string Key { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Methode, die bei Initialisierung der Maske gerufen wird, überschreibbare
		/// Bindings aufbaut.
		/// </summary>
		protected virtual void SetBindings()
		{
		}

		/// <summary>
		/// Füllt einzelne Grids auf der Maske.
		/// </summary>
		protected virtual void FillCombo(ExtendedGridComboBox comboBox)
		{
		}

		/// <summary>
		/// Formatiert ein Combo.
		/// </summary>
		protected virtual void FormatCombo(ExtendedGridComboBox targetCombo)
		{
		}

		/// <summary>
		/// Setzt die Such-Spalten des TextBox-Teils des Controlls.
		/// </summary>
		/// <param name="comboBox">Comboxbox, von der die Sucheigenschaften entnommen werden sollen.</param>
		protected virtual void SetSearchColumns(ExtendedGridComboBox comboBox)
		{
		}

		/// <summary>
		/// Setzt beim übergebenen ComboBox-Control den ComboBoxLoad-EventHandler, der einen 
		/// asynchron arbeitenden Loader für die ComboBox aktiviert. 
		/// </summary>
		/// <param name="comboBox">Combo, das geladen werden soll.</param>
		protected void SetComboBoxLoading(ExtendedGridComboBox comboBox)
		{
			// For a combo whose handle already exists, the Load event will not come again, so
			// FillCombo is reached synchronously through ComboBoxLoad. Otherwise filling waits
			// until the combo is created, and calling this method twice beforehand still leaves a
			// single subscription.
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, comboBox))
			{
				if (comboBox.Created)
				{
				ComboBoxLoad(comboBox, EventArgs.Empty);
			}
				else
				{
				// Einmalig beim Laden der Maske gehen wir sicher, dass keine ComboBox-Load-Handler vorhanden sind.
					comboBox.Load -= ComboBoxLoad;
				comboBox.Load += ComboBoxLoad;
			}
		}
		}


		/// <summary>
		/// Vor dem Anzeigen der Drop-Down-Liste werden Vorbereitung getroffen, damit beim ersten Aufklappen
		/// die Liste voll ist. 
		/// </summary>
		/// <param name="sender">Objekt, dessen Liste angezeigt wird.</param>
		/// <param name="e">Event-Argumente.</param>
		protected virtual void ComboBeforeShowDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
			{
				// Senders of any other type, and combos not bound through a BindingSource, are
				// ignored without unsubscribing or formatting.
				ExtendedGridComboBox curExtendedGridComboBox = sender as ExtendedGridComboBox;
				if (curExtendedGridComboBox == null)
				{
					return;
				}

				BindingSource curBindingSource = curExtendedGridComboBox.DataSource as BindingSource;
				if (curBindingSource == null)
				{
					return;
				}

				ILazyLoadCollection curLazyLoadCollection = curBindingSource.DataSource as ILazyLoadCollection;

				// Die Combo hat genug Zeit gehabt, die drei "best matching" Zeilen zu laden. Jetzt aber
				// sollen die restlichen Zeilen noch nachgeladen werden.

				if (curLazyLoadCollection != null)
				{
					// Lets the drop-down grid format columns automatically for the full list that
					// is about to load.
					curExtendedGridComboBox.DropDownControl.AutoColumnFormatting = true;

					// The selection and text are captured before LoadFullList, because replacing
					// the list contents can reset both.
					object curSelectedValue = curExtendedGridComboBox.SelectedValue;
					string curText = curExtendedGridComboBox.Text;

					curLazyLoadCollection.LoadFullList();

					// http://msdn.microsoft.com/de-de/library/system.windows.forms.combobox.selectedvalue.aspx
					// "When setting SelectedValue, the new value must be a valid item in the dropdown list and 
					// the DisplayMember property must be set to a column that exists in the data source. 
					// DisplayMember, ValueMember, and ValueType are normally set by data binding."
					// Oops! Aber genau unter den beiden Umständen müssen wir arbeiten. 

					Binding selectedValueBinding = curExtendedGridComboBox.DataBindings["SelectedValue"];

					// The suspend and resume below apply only when SelectedValue is bound through
					// a BindingSource; any other binding source is left running.
					BindingSource selectedValueBindingSource = null;
					if (selectedValueBinding != null)
					{
						selectedValueBindingSource = selectedValueBinding.DataSource as BindingSource;
					}

					if (selectedValueBindingSource != null)
					{
						// Binding zwischenzeitlich aussetzen, weil in der temporären Liste sonst null gesetzt würde.
						selectedValueBindingSource.SuspendBinding();
					}

					// muss nach dem Aussetzen des Bindings passieren, sonst wird in der temporären Liste ein null gesetzt
					curExtendedGridComboBox.DataSource = curBindingSource;

					// Restores the value captured before the reload, which can now be found in the
					// full list.
					curExtendedGridComboBox.SelectedValue = curSelectedValue;

					if (selectedValueBindingSource != null)
					{
						// Binding wieder einsetzen
						selectedValueBindingSource.ResumeBinding();
					}

					// Text is written back only if it differs beyond letter case. For example,
					// typed "abc" against a displayed "ABC" is kept as is, but an empty display
					// after the reload gets "abc" back.
					if (String.Compare(curExtendedGridComboBox.Text, curText, StringComparison.OrdinalIgnoreCase) != 0)
					{
						curExtendedGridComboBox.Text = curText;
					}
				}

				// Unsubscribing makes the full load and FormatCombo run once per combo even if the
				// list is not lazy.
				curExtendedGridComboBox.BeforeShowDropDown -= ComboBeforeShowDropDown;
				FormatCombo(curExtendedGridComboBox);
			}
		}

		/// <summary>
		/// Subclasses call this to tell listeners that a child control changed size; nothing is
		/// raised when no handler is attached.
		/// </summary>
		protected void FireChildControlSizeChanged()
		{
			if (ChildControlSizeChanged != null)
			{
				ChildControlSizeChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Private Helper

		/// <summary>
		/// Abarbeitung des asynchronen Ladeverhaltens bei ComboBoxen: füllt die einzelnen ComboBoxen.
		/// </summary>
		/// <param name="sender">Objekt, das geladen werden soll.</param>
		/// <param name="e">Event-Argumente.</param>
		private void ComboBoxLoad(object sender, EventArgs e)
		{
			// A sender that is not an ExtendedGridComboBox is ignored, so FillCombo always
			// receives a combo.
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, sender, e))
			{
				ExtendedGridComboBox curExtendedGridComboBox = sender as ExtendedGridComboBox;
				if (curExtendedGridComboBox != null)
				{
					FillCombo(curExtendedGridComboBox);
				}
			}
		}

		#endregion
	}
}
