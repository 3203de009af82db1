/*
 * Provides the base index mask control that shows validation messages next to fields and manages
 * combo boxes whose pick lists load lazily. InitializeComponent creates a marker provider, a
 * presentation provider and three ErrorProviders for information, warnings and errors, and the
 * owner interfaces expose them so an injected error-provider presentation can place messages on
 * this control. Assigning Controller subscribes the view to the controller's PropertyChanged: a
 * presentation state change calls SetBindings, and a validation change passes the controller's
 * ValidationResults to ShowErrors. Combo boxes are filled through SetComboBoxLoading, then
 * ComboBoxLoad, then FillCombo, either at once or when the combo raises Load. On a combo's first
 * drop-down, ComboBeforeShowDropDown loads the full lazy list, restores the selection and text,
 * detaches itself and calls FormatCombo. Derived masks supply SetBindings, FillCombo, FormatCombo
 * and SetSearchColumns, which do nothing in this class.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    #region Using Directives

    using Torderel.PeldeRel.DocTrayPlugIn.Common;
    using Torderel.Framework.Diagnostics;
	using Torderel.Framework.ServiceModel;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.Windows.Controls.ExtenderProviders;
    using Torderel.Framework.Windows.Controls;

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Markup;

    #endregion

    /// <summary>
    /// Generic Gui of the IndexMask.
    /// </summary>
    public class AssociationMaskBaseView : UserControl, ISmartPart, IMarkerProviderOwner, IErrorProviderOwner, IPresentationProviderOwner
    {
        #region Event
        /// <summary>
        /// Triggered when the User size of the control or one of his children is changed
        /// </summary>
        public event EventHandler ChildControlSizeChanged;
        #endregion


		/// <summary>
        /// Gets or sets the dms grid presentation.
        /// </summary>
        /// <value>The dms grid presentation.</value>
        [ServiceDependency]
        public IDmsGridPresentation GridPresentation { get; set; }

		/// <summary>
		/// Gets or sets the dms error privider presentation.
		/// </summary>
		/// <value>The dms error presentation.</value>
		[ServiceDependency]
		public IDmsErrorProviderPresentation ErrorProviderPresentation { get; set; }

        #region Support For Document Type Masks

        /// <summary>
        /// Holds the controller whose PropertyChanged this view listens to, and only through the
        /// Controller setter, so that subscriptions stay balanced.
        /// </summary>
        private AssociationMaskController _controller;

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        [CreateNew]
        public AssociationMaskController Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                // The old controller is detached only when a different controller replaces it;
                // reassigning the same instance is handled by the remove-then-add pair below.
                if (_controller != value && _controller != null)
                {
                    _controller.PropertyChanged -= ControllerPropertyChanged;
                }

                _controller = value;

                if (_controller != null)
                {
                    // Removing before adding keeps exactly one subscription even when the same
                    // controller is assigned twice, so each change runs ControllerPropertyChanged
                    // once. Assigning null leaves no controller and no handler attached.
                    _controller.PropertyChanged -= ControllerPropertyChanged;
                    _controller.PropertyChanged += ControllerPropertyChanged;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationMaskBaseView"/> class.
        /// </summary>
        public AssociationMaskBaseView()
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this))
            {
                // Creates the components container and all providers; the provider properties
                // below return these instances, so they are available as soon as the constructor
                // returns.
                this.InitializeComponent();
            }
        }

        #region Properties

        /// <summary>
        /// Gets the marker provider.
        /// </summary>
        /// <value>The marker provider.</value>
        public MarkerProvider MarkerProvider
        {
            get
            {
                return this.markerProvider;
            }
        }

        /// <summary>
        /// Gets the error privider.
        /// </summary>
        /// <value>The error privider.</value>
        public ErrorProvider ErrorProvider
        {
            get
            {
                return this.errorProvider;
            }
        }

        /// <summary>
        /// Gets the information privider.
        /// </summary>
        /// <value>The information privider.</value>
        public ErrorProvider InformationProvider
        {
            get
            {
                return this.informationProvider;
            }
        }

        /// <summary>
        /// Gets the warning privider.
        /// </summary>
        /// <value>The warning privider.</value>
        public ErrorProvider WarningProvider
        {
            get
            {
                return this.warningProvider;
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
                return this.presentationProvider;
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
        /// <value><c>true</c> if this instance is adapter; otherwise, <c>false</c>.</value>
        public bool IsAdapter
        {
            get
            {
                // Always false: the view is the Windows Forms control itself, not an adapter
                // wrapping another control.
                return false;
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
                // Returns the control itself, since the view needs no separate platform object.
                return this;
            }
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Sets up the complete binding of the Mask Controls.
        /// To be overriden in a inherited class if neccessary.
        /// </summary>
        protected virtual void SetBindings()
        {
            // Do Nothing
        }

        /// <summary>
        /// Fills the combo.
        /// This function loads the next 100 rows into the combo.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        protected virtual void FillCombo(ExtendedGridComboBox comboBox)
        {
            // Do Nothing
        }


        /// <summary>
        /// Formats the combo.
        /// </summary>
        /// <param name="targetCombo">The target combo.</param>
        protected virtual void FormatCombo(ExtendedGridComboBox targetCombo)
        {
            // Do Nothing
        }

        /// <summary>
        /// Sets the search columns.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        protected virtual void SetSearchColumns(
            ExtendedGridComboBox comboBox)
        {
            // Do Nothing
        }

        /// <summary>
        /// Sets the combo box to loading mode.
        /// Loads the control with defaults, if it is already loaded.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        protected void SetComboBoxLoading(ExtendedGridComboBox comboBox)
        {
            // Fills the combo exactly once, either now or when it is created.
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, comboBox))
            {
                // lade die Loading-Daten.
                if (comboBox.Created)
                {
                    // A combo that is already created will not raise Load again, so the handler is
                    // called directly and runs FillCombo at once.
                    this.ComboBoxLoad(comboBox, EventArgs.Empty);
                }
                else
                {
                    // Removing before adding means repeated calls made before the combo is created
                    // still register ComboBoxLoad only once, so FillCombo runs once when Load
                    // fires.
                    comboBox.Load -= this.ComboBoxLoad;
                    comboBox.Load += this.ComboBoxLoad;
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
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, sender, e))
            {
                ExtendedGridComboBox targetCombo = sender as ExtendedGridComboBox;
                if (targetCombo == null)
                {
                    // Only ExtendedGridComboBox senders are handled; any other sender changes
                    // nothing and stays subscribed.
                    return;
                }

                // Do the lazy loading of the DepositIndexKey
                BindingSource targetComboBindingSource = targetCombo.DataSource as BindingSource;

                // this line should never occur --> if the combo is not databound the combo could
                // not be updated. so the combo has to be databound ;-)
                if (targetComboBindingSource == null)
                {
                    // Returning here also keeps the handler attached and skips FormatCombo, so the
                    // same check runs again on every drop-down of an unbound combo.
                    return;
                }

                // Only a lazy-load collection needs the full list; other data sources go straight
                // to the detach and format steps below.
                ILazyLoadCollection lazyLoadCollection
                    = targetComboBindingSource.DataSource as ILazyLoadCollection;

                // load complete list if neccessary
                if (lazyLoadCollection != null)
                {
                    // Set ExtendedGridComboBox to use full featured Column formatting algorithm
                    targetCombo.DropDownControl.AutoColumnFormatting = true;

                    // The selection and the typed text are saved before LoadFullList, because
                    // refilling the list and reassigning the data source can reset both.
                    object selectedValue = targetCombo.SelectedValue;
                    string comboText = targetCombo.Text;

                    lazyLoadCollection.LoadFullList();

                    // The outer binding writes SelectedValue back to the bound record. It is
                    // suspended while the data source is reassigned, so the record does not
                    // receive the temporary positions the combo passes through.
                    Binding selectedValueBinding = targetCombo.DataBindings["SelectedValue"];
                    BindingSource outerTargetSource = null;
                    if (selectedValueBinding != null)
                    {
                        outerTargetSource = selectedValueBinding.DataSource as BindingSource;
                    }

                    if (outerTargetSource != null)
                    {
                        // Suspension applies only when the SelectedValue binding goes through a
                        // BindingSource; otherwise the reset below runs unguarded.
                        outerTargetSource.SuspendBinding();
                    }

                    // Reset the value of the combo boxes. 
                    targetCombo.DataSource = targetComboBindingSource;

                    // Necessary if we've selected a default value, which isn't the first in the
                    // DataView (e.g. Farbe at IndexMask).
                    targetCombo.SelectedValue = selectedValue;

                    // Binding resumes after the saved value is restored, so the record sees the
                    // restored selection rather than the transient one.
                    if (outerTargetSource != null)
                    {
                        outerTargetSource.ResumeBinding();
                    }

                    // The text is written back only when it differs ignoring case; for example
                    // "abc" against "ABC" counts as equal, and the text is left as it is.
                    if (String.Compare(targetCombo.Text, comboText, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        targetCombo.Text = comboText;
                    }
                }

                // Detaching makes the full load and the formatting happen once per combo; later
                // drop-downs use the list that is already loaded.
                targetCombo.BeforeShowDropDown -= this.ComboBeforeShowDropDown;

                // Format the Combo's rows
                this.FormatCombo(targetCombo);
            }
        }

        protected void FireChildControlSizeChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot make the call fail.
            EventHandler changed = this.ChildControlSizeChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Combos the box load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ComboBoxLoad(
            object sender,
            EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, sender, e))
            {
                // A sender that is not an ExtendedGridComboBox is ignored, so FillCombo only ever
                // receives a combo box.
                ExtendedGridComboBox targetCombo = sender as ExtendedGridComboBox;
                if (targetCombo != null)
                {
                    this.FillCombo(targetCombo);
                }
            }
        }

        /// <summary>
        /// Propertys the controller changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, this, sender, e))
            {
                // Names other than these two state keys are ignored.
                switch (e.PropertyName)
                {
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation":
                    {
                        // A new presentation state means the bound object may have changed, so
                        // derived masks rebind all controls.
                        this.SetBindings();
                        break;
                    }
                    case "PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults":
                    {
                        // Without an injected error-provider presentation, validation results are
                        // not shown at all.
                        if (this.ErrorProviderPresentation != null)
                        {
                            // The view passes itself both as provider owner and as control, so
                            // ShowErrors can reach the error, warning and information providers
                            // and mark this control's fields.
                            IErrorProviderOwner owner = this as IErrorProviderOwner;
                            this.ErrorProviderPresentation.ShowErrors(owner,
                                                          this,
                                                              this.Controller.ValidationResults);
                        }
                        break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.ScrollableControl"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        /// <filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases the presentation provider and the three
            // ErrorProviders, which were created with it in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private System.ComponentModel.IContainer components;
		/// <summary>
		/// The provider fields are protected so that derived masks and their designer code can
		/// attach providers to their own controls.
		/// </summary>
		protected MarkerProvider markerProvider;
        protected PresentationProvider presentationProvider;
        protected ErrorProvider informationProvider;
        protected ErrorProvider warningProvider;
        protected ErrorProvider errorProvider;
        /// <summary>
        /// BeginInit and EndInit bracket the provider setup. Each ErrorProvider uses this control
        /// as its ContainerControl and never blinks, so icons stay still beside the fields. The
        /// marker provider is given colours for legacy and note fields, and the presentation
        /// provider is set to use image, text and tooltip for this control.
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
            // AssociationMaskBaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AssociationMaskBaseView";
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

    }
}
