/*
 * Fills the text, image and tooltip of form controls from display definitions held by a
 * presentation manager, and can restore the controls' earlier values. Each control gets a
 * PresentationItem that holds its key, its switches and backups of its original image and text.
 * The designer or SetValues configures the item, and FillValues then adds bindings to the matching
 * presentation through adapters that write values by reflection. Until OwnerWorkItem supplies the
 * manager, FillValues does nothing; assigning it fills every control that already has a key.
 * DeleteData and the control's Disposed event remove the item again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Utility;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.Framework.WorkItemModel;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// PresentationProvider
    /// </summary>
    [ProvideProperty("PresentationKey", typeof(Control))]
    [ProvideProperty("PresentationResourceDictionaryKey", typeof(Control))]
    [ProvideProperty("PresentationFormat", typeof(Control))]
    [ProvideProperty("UseText", typeof(Control))]
    [ProvideProperty("UseImage", typeof(Control))]
    [ProvideProperty("UseToolTip", typeof(Control))]
    public class PresentationProvider : Component, IExtenderProvider, ISupportInitialize, IExtenderProviderRuntime
    {
        #region Nested Classes

        /// <summary>
        /// Per-control settings: the presentation key, format and switches, the original image and
        /// text, and the bindings created for each part so they can be removed later.
        /// </summary>
        private class PresentationItem
        {
            #region Private Fields

            private readonly Dictionary<string, IPresentationBinding> manualPresentationBindings;

            #endregion Private Fields

            #region Public Properties

            public string Key { get; set; }

            public string ResourceDictionaryKey { get; set; }

            public string Format { get; set; }

            public bool UseImage { get; set; }

            public bool UseText { get; set; }

            public bool UseToolTip { get; set; }

            public Image BackUpImage { get; set; }

            public string BackUpText { get; set; }

            public IPresentationBinding UseImageBinding { get; set; }

            public IPresentationBinding UseTextBinding { get; set; }

            public IPresentationBinding UseToolTipBinding { get; set; }

            public Dictionary<string, IPresentationBinding> ManualPresentationBindings
            {
                get { return manualPresentationBindings; }
            }

            #endregion Public Properties

            #region Constructors

            public PresentationItem(bool useTextDefault, bool useImageDefault, bool useToolTipDefault)
            {
                UseText = useTextDefault;
                UseImage = useImageDefault;
                UseToolTip = useToolTipDefault;
                manualPresentationBindings = new Dictionary<string, IPresentationBinding>();
            }
            #endregion Constructors

        }

        /// <summary>
        /// Connects a presentation property to a property supplied by another extender, such as a
        /// ToolTip component, by calling the extender's Get and Set methods through reflection
        /// instead of a property on the control itself.
        /// </summary>
        private class ExtenderPropertyAdapter : IPresentationAdapter
        {
            #region Private Fields

            private readonly Control control;
            private readonly IExtenderProvider extender;
            private readonly MethodInfo extenderPropertySet;
            private readonly string key;
            private readonly object oldValue;
            private IPresentation presentation;
            private readonly PropertyInfo sourcePropertyInfo;

            #endregion Private Fields

            #region Constructors

            public ExtenderPropertyAdapter(Control control, IExtenderProvider extender, IPresentation presentation, string extenderPropertyName,
                                           string sourcePropertyName)
            {
                this.control = control;
                // Each instance gets a unique key, e.g. "ExtenderPropertyAdapter_" followed by a
                // new GUID.
                key = String.Format("{0}_{1}", GetType().Name, Guid.NewGuid());
                this.extender = extender;
                // For extenderPropertyName "ToolTip" and a ToolTip extender this finds
                // SetToolTip(Control, string).
                extenderPropertySet = extender.GetType().GetMethod("Set" + extenderPropertyName);
                sourcePropertyInfo = presentation.GetType().GetProperty(sourcePropertyName);

                MethodInfo getValueMethod = extender.GetType().GetMethod("Get" + extenderPropertyName);
                // The extender's current value is captured here so Unbind can put back what was
                // shown before this adapter existed.
                oldValue = getValueMethod.Invoke(this.extender, new object[] { this.control });
            }

            #endregion Constructors

            #region IPresentationAdapter Members

            public void Bind()
            {
                // Reads the presentation's source property, e.g. Hint, and passes it to the
                // extender for this control.
                var renderedString = sourcePropertyInfo.GetValue(presentation, null);
                extenderPropertySet.Invoke(extender, new object[] { control, renderedString });
            }

            public void Unbind()
            {
                extenderPropertySet.Invoke(extender, new object[] { control, oldValue });
            }

            public object Element
            {
                get { return null; }
                set { }
            }

            public IPresentation Presentation
            {
                get { return presentation; }
                set { presentation = value; }
            }

            public string Key
            {
                get { return key; }
            }

            #endregion
        }

        /// <summary>
        /// Writes one presentation property into a control property, using a fallback source when
        /// the first is null, then an optional format and token replacement. Unbind leaves the
        /// control as it is; the provider's Deactivate methods reset values instead.
        /// </summary>
        private class FormattedPropertyAdapter : IPresentationAdapter, IDisposable
        {
            #region Private Fields

            private Control control;
            private readonly ITokenReplacer tokenReplacer;
            private readonly string targetPropertyName;
            private readonly string sourcePropertyName;
            private readonly string fallbackSourcePropertyName;
            private readonly string format;
            private bool disposed;

            #endregion Private Fields

            #region Constructors

            public FormattedPropertyAdapter(Control control, ITokenReplacer tokenReplacer, IPresentation presentation, string targetPropertyName,
                                            string sourcePropertyName, string fallbackSourcePropertyName, string format)
            {
                this.control = control;
                this.tokenReplacer = tokenReplacer;
                Presentation = presentation;
                this.targetPropertyName = targetPropertyName;
                this.sourcePropertyName = sourcePropertyName;
                this.fallbackSourcePropertyName = fallbackSourcePropertyName;
                this.format = format;
            }
            #endregion Constructors

            #region IPresentationAdapter Members

            public void Bind()
            {
                // The source property is looked up by name on the presentation's runtime type on
                // each Bind, so later changes to the presentation are picked up.
                object value = Presentation.GetType().GetProperty(sourcePropertyName).GetValue(Presentation, null);
                // Example: with Text null and Hint "Enter name", the hint is shown instead.
                if (value == null && !String.IsNullOrEmpty(fallbackSourcePropertyName))
                {
                    value = Presentation.GetType().GetProperty(fallbackSourcePropertyName).GetValue(Presentation, null);
                }

                if (!String.IsNullOrEmpty(format))
                {
                    // Example: format "{0}:" and value "Name" give "Name:".
                    value = String.Format(format, value);
                }

                // Token replacement runs only when a replacer was found and the text is not empty.
                if (value != null && tokenReplacer != null && !String.IsNullOrEmpty(value.ToString()))
                {
                    value = tokenReplacer.ReplaceTokens(value.ToString());
                }

                // The target is the property name chosen by GetControlTextProperty, e.g. Caption
                // or Text.
                control.GetType().GetProperty(targetPropertyName).SetValue(control, value, null);
            }

            public void Unbind()
            {
            }

            public object Element
            {
                get { return null; }
                set { }
            }

            public IPresentation Presentation { get; set; }

            public string Key { get; private set; }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The flag makes repeated Dispose calls do nothing; only the control reference is
            /// released.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposed)
                {
                    return;
                }

                if (disposing)
                {
                    control = null;
                }
                disposed = true;
            }
            #endregion
        }

        #endregion Nested Classes

        #region Fields
        /// <summary>
        /// True between BeginInit and EndInit; it suppresses the missing-manager exception in
        /// BindPropertyHelper.
        /// </summary>
        private bool _initialization;
        private UIWorkItem _ownerWorkItem;
        /// <summary>
        /// All three defaults are false, so a new item fills nothing until a switch is set.
        /// </summary>
        private const bool USE_IMAGE_DEFAULT = false;
        private const bool USE_TEXT_DEFAULT = false;
        private const bool USE_TOOL_TIP_DEFAULT = false;
        /// <summary>
        /// One entry per registered control, created by GetPresentationItem and removed by
        /// DeleteData or ControlDisposed.
        /// </summary>
        private readonly Dictionary<Control, PresentationItem> _presentationKeys;
        private IPresentationManager _presentationManager;
        private ITokenReplacer _tokenReplacer;
        /// <summary>
        /// One ToolTip component shared by all controls and used as the extender for tooltip
        /// bindings.
        /// </summary>
        private readonly ToolTip _toolTip;
        private bool _restoreBackUpValues;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// When true, deactivating text or image puts back the values saved at registration; when
        /// false, it clears them to empty or null.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool RestoreBackUpValues
        {
            get
            {
                return _restoreBackUpValues;
            }
            set
            {
                _restoreBackUpValues = value;
            }
        }

        #endregion Public Properties

        #region IExtenderProvider Members

        /// <summary>
        /// Any Control receives the extender properties named in the ProvideProperty attributes.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is Control;
        }

        #endregion

        #region Constructors

        public PresentationProvider()
        {
            _presentationKeys = new Dictionary<Control, PresentationItem>();
            _toolTip = new ToolTip();
        }

        public PresentationProvider(IContainer container)
        {
            // Adding itself to the container lets the container dispose this component together
            // with its owner.
            container.Add(this);
            _presentationKeys = new Dictionary<Control, PresentationItem>();
            _toolTip = new ToolTip();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set by service injection when available; the setter pulls the manager and token replacer
        /// from the work item's services.
        /// </summary>
        [ServiceDependency(Required = false), Browsable(false), DefaultValue(null)]
        public UIWorkItem OwnerWorkItem
        {
            get
            {
                return _ownerWorkItem;
            }
            set
            {
                _ownerWorkItem = value;
                if (value != null)
                {
                    _presentationManager = value.Services.Get<IPresentationManager>();
                    _tokenReplacer = value.Services.Get<ITokenReplacer>();
                }

                // Without a manager no presentation can be looked up, so the controls are left as
                // they are.
                if (_presentationManager == null)
                {
                    return;
                }

                // Keys set in the designer before the work item arrived are applied now;
                // handleFalseValues is false, so disabled parts are not reset.
                foreach (var itemPair in _presentationKeys.Where(kvp => !string.IsNullOrEmpty(kvp.Value.Key)))
                {
                    FillValues(itemPair.Key, itemPair.Value, false);
                }
            }
        }

        /// <summary>
        /// Returns empty for unregistered controls, which matches the DefaultValue so the designer
        /// does not serialize it.
        /// </summary>
        [DefaultValue(""), Category("PresentationProvider"), RefreshProperties(RefreshProperties.Repaint)]
        public string GetPresentationKey(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            if (item == null)
            {
                return string.Empty;
            }

            return item.Key;
        }

        /// <summary>
        /// An empty value unregisters the control and resets its text, image and tooltip; any other
        /// value registers it if needed and fills it at once.
        /// </summary>
        public void SetPresentationKey(Control control, string value)
        {
            if (control == null)
            {
                return;
            }

            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            if (string.IsNullOrEmpty(value))
            {
                // Remove presentation
                if (item != null)
                {
                    DeleteData(control, item);
                    return;
                }

                return;
            }

            if (item == null)
            {
                // Registering here also saves the control's current image and text as backups.
                item = GetPresentationItem(control);
            }

            item.Key = value;
            FillValues(control, item, true);
        }

        [DefaultValue(""), Category("PresentationProvider"), RefreshProperties(RefreshProperties.Repaint)]
        public string GetPresentationResourceDictionaryKey(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            if (item == null)
            {
                return string.Empty;
            }

            return item.ResourceDictionaryKey;
        }

        /// <summary>
        /// Creates an item even when no key exists yet; the control is filled only once it has a
        /// key.
        /// </summary>
        public void SetPresentationResourceDictionaryKey(Control control, string value)
        {
            PresentationItem item = GetPresentationItem(control);

            if (item == null)
            {
                return;
            }

            item.ResourceDictionaryKey = value;

            if (!String.IsNullOrEmpty(item.Key))
            {
                FillValues(control, item, true);
            }
        }

        [DefaultValue(""), Category("PresentationProvider"), RefreshProperties(RefreshProperties.Repaint)]
        public string GetPresentationFormat(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            if (item == null)
            {
                return string.Empty;
            }

            return item.Format;
        }

        /// <summary>
        /// Stores the format used by the text adapter; a key already set causes an immediate
        /// refill.
        /// </summary>
        public void SetPresentationFormat(Control control, string value)
        {
            PresentationItem item = GetPresentationItem(control);

            if (item == null)
            {
                return;
            }

            item.Format = value;

            if (!String.IsNullOrEmpty(item.Key))
            {
                FillValues(control, item, true);
            }
        }

        [DefaultValue(false), Category("PresentationProvider")]
        public bool GetUseImage(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            return item != null && item.UseImage;
        }

        /// <summary>
        /// Registers the control if needed, so the switch is kept until a key is set later.
        /// </summary>
        public void SetUseImage(Control control, bool value)
        {
            PresentationItem item = GetPresentationItem(control);

            item.UseImage = value;

            if (!String.IsNullOrEmpty(item.Key))
            {
                FillValues(control, item, true);
            }
        }

        [DefaultValue(false), Category("PresentationProvider")]
        public bool GetUseText(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            return item != null && item.UseText;
        }

        public void SetUseText(Control control, bool value)
        {
            PresentationItem item = GetPresentationItem(control);

            item.UseText = value;

            if (!String.IsNullOrEmpty(item.Key))
            {
                FillValues(control, item, true);
            }
        }

        [DefaultValue(false), Category("PresentationProvider")]
        public bool GetUseToolTip(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            return item != null && item.UseToolTip;
        }

        public void SetUseToolTip(Control control, bool value)
        {
            PresentationItem item = GetPresentationItem(control);

            item.UseToolTip = value;

            if (!String.IsNullOrEmpty(item.Key))
            {
                FillValues(control, item, true);
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sets key and all three switches in one call from a flags value; an empty key unregisters
        /// the control the same way SetPresentationKey does.
        /// </summary>
        public void SetValues(Control control, string presentationKey, PresentationSetters presentationSetter)
        {
            if (control == null)
            {
                return;
            }

            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            if (string.IsNullOrEmpty(presentationKey))
            {
                // Remove presentation
                if (item != null)
                {
                    DeleteData(control, item);
                    return;
                }

                return;
            }

            if (item == null)
            {
                item = GetPresentationItem(control);
            }

            item.Key = presentationKey;
            // Example: UseText | UseToolTip is 0x06; 0x06 & 0x01 is 0, so UseImage is false, while
            // the text and tooltip tests match, so both are true.
            item.UseImage = (presentationSetter & PresentationSetters.UseImage) == PresentationSetters.UseImage;
            item.UseText = (presentationSetter & PresentationSetters.UseText) == PresentationSetters.UseText;
            item.UseToolTip = (presentationSetter & PresentationSetters.UseToolTip) == PresentationSetters.UseToolTip;

            FillValues(control, item, true);
        }

        /// <summary>
        /// Adds a manual binding for one named control property using the control's existing
        /// presentation key; BindPropertyHelper throws if no key is set.
        /// </summary>
        public void BindProperty(Control control, String propertyName, Type propertyType,
                                 PresentationTypes presentationType)
        {
            PresentationItem item = GetPresentationItem(control);

            BindPropertyHelper(control, propertyName, propertyType, presentationType, item);
        }

        public void BindProperty(Control control, String propertyName, Type propertyType,
                                 PresentationTypes presentationType, String presentationKey)
        {
            // Registers the control if needed so the key can be stored on its item.
            PresentationItem item = GetPresentationItem(control);

            // create a binding if its the same presentation key as for the whole
            // control or if the control has no different on
            if (String.IsNullOrEmpty(item.Key) || String.Equals(item.Key, presentationKey))
            {
                // A control maps to one key only; binding with a different key throws.
                item.Key = presentationKey;
                BindPropertyHelper(control, propertyName, propertyType, presentationType, item);
            }
            else
            {
                throw new PresentationProviderException("BindProperty(): Different PresentationKey for this Control is already set.");
            }
        }

        /// <summary>
        /// Removes only the stored manual binding and writes defaultValue into the property; it
        /// throws when the control was never registered.
        /// </summary>
        public void UnbindProperty(Control control, String propertyName, Type propertyType, Object defaultValue)
        {
            if (_presentationKeys.ContainsKey(control))
            {
                PresentationItem item = _presentationKeys[control];
                if (item.ManualPresentationBindings.ContainsKey(propertyName))
                {
                    if (_presentationManager != null)
                    {
                        foreach (IPresentation presentation in _presentationManager.Presentations.Where(presentation => item.Key == presentation.Key))
                        {
                            presentation.RemovePresentationBinding(item.ManualPresentationBindings[propertyName]);
                        }
                    }
                    item.ManualPresentationBindings.Remove(propertyName);
                    SetProperty(control, propertyName, propertyType, defaultValue);
                }
            }
            else
            {
                throw new PresentationProviderException("UnbindProperty(): Control not found.");
            }
        }

        /// <summary>
        /// Matches a public instance, non-indexed property by name and exact type; false means the
        /// control has no such property and nothing was written.
        /// </summary>
        public static bool SetProperty(object control, string name, Type type, object value)
        {
            PropertyInfo method = control.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance, null, type, Type.EmptyTypes, null);
            if (method == null)
            {
                return false;
            }

            method.SetValue(control, value, null);
            return true;
        }

        public static object GetProperty(object control, string name, Type type)
        {
            // These two control types are skipped and yield null, so no backup value is taken from
            // them.
            if (control.GetType().Name == "ExtendedGridComboBox" || control.GetType().Name == "XGridComboBox")
            {
                return null;
            }

            PropertyInfo method = control.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance, null, type, Type.EmptyTypes, null);
            if (method != null)
            {
                return method.GetValue(control, null);
            }

            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs when a registered control is disposed: detaches and disposes its bindings, drops
        /// its entry, clears its tooltip and unsubscribes.
        /// </summary>
        private void ControlDisposed(object sender, EventArgs e)
        {
            var control = sender as Control;
            if (control == null)
            {
                return;
            }

            if (_presentationKeys.ContainsKey(control))
            {
                PresentationItem item = _presentationKeys[control];

                // Bindings can only be found through the manager, so without a key or manager only
                // the entry is removed.
                if (!string.IsNullOrEmpty(item.Key) && _presentationManager != null)
                {
                    IPresentation presentation = _presentationManager.GetPresentation(item.Key, _ownerWorkItem);
                    if (presentation != null)
                    {
                        RemoveItemBindings(presentation, item);
                    }
                }

                _presentationKeys.Remove(control);
            }

            DeactivateToolTip(control);

            control.Disposed -= ControlDisposed;
        }

        /// <summary>
        /// Switches off text and image, restores or clears the control's values, and unregisters
        /// it; unsubscribing here keeps ControlDisposed from running later for a removed entry.
        /// </summary>
        private void DeleteData(Control control, PresentationItem currentPresentationItem)
        {
            if (!string.IsNullOrEmpty(currentPresentationItem.Key) && _presentationManager != null)
            {
                IPresentation presentation = _presentationManager.GetPresentation(currentPresentationItem.Key, _ownerWorkItem);
                if (presentation != null)
                {
                    RemoveItemBindings(presentation, currentPresentationItem);
                }
            }

            currentPresentationItem.UseImage = false;
            currentPresentationItem.UseText = false;

            DeactivateText(control, currentPresentationItem);
            DeactivateImage(control, currentPresentationItem);
            DeactivateToolTip(control);

            _presentationKeys.Remove(control);
            control.Disposed -= ControlDisposed;
        }

        /// <summary>
        /// Detaches and disposes only the bindings stored on the given item.
        /// </summary>
        private static void RemoveItemBindings(IPresentation presentation, PresentationItem item)
        {
            var ownBindings = new List<IPresentationBinding> { item.UseTextBinding, item.UseImageBinding, item.UseToolTipBinding };
            ownBindings.AddRange(item.ManualPresentationBindings.Values);

            // A snapshot is iterated so that removing bindings inside the loop does
            // not change the sequence being enumerated.
            foreach (var presentationBinding in presentation.PresentationBindings.ToList().Where(binding => ownBindings.Contains(binding)))
            {
                var adapterDisp = presentationBinding.PresentationAdapter as IDisposable;
                if (adapterDisp != null)
                {
                    adapterDisp.Dispose();
                }
                presentation.RemovePresentationBinding(presentationBinding);
            }
        }

        /// <summary>
        /// Returns the existing item or creates, registers and returns a new one, so callers never
        /// receive null.
        /// </summary>
        private PresentationItem GetPresentationItem(Control control)
        {
            PresentationItem item = null;
            if (_presentationKeys.ContainsKey(control))
            {
                item = _presentationKeys[control];
            }

            if (item == null)
            {
                item = new PresentationItem(USE_TEXT_DEFAULT, USE_IMAGE_DEFAULT, USE_TOOL_TIP_DEFAULT);

                // Backups are taken before any presentation writes to the control, so they hold
                // the original values later restored by DeactivateImage and DeactivateText.
                item.BackUpImage = GetProperty(control, "Image", typeof(Image)) as Image;
                item.BackUpText = GetProperty(control, GetControlTextProperty(control), typeof(string)) as string;
                item.Format = string.Empty;

                // Subscribed once per registration; DeleteData and ControlDisposed remove the
                // handler again.
                control.Disposed += ControlDisposed;
                _presentationKeys.Add(control, item);
            }

            return item;
        }

        /// <summary>
        /// Creates a binding for each enabled part. With handleFalseValues true, disabled parts that
        /// are bound have their bindings removed and their control values reset; OwnerWorkItem
        /// passes false so that the first fill changes only enabled parts.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void FillValues(Control control, PresentationItem currentPresentationItem, bool handleFalseValues)
        {
            if (_presentationManager == null)
            {
                return;
            }

            // Returns silently when no presentation exists for the key.
            IPresentation presentation = _presentationManager.GetPresentation(currentPresentationItem.Key, OwnerWorkItem);
            if (presentation == null)
            {
                return;
            }

            // for text
            if (currentPresentationItem.UseText)
            {
                string textProperty = GetControlTextProperty(control);
                // Only controls with a public string property of that name get a text binding.
                if (control.GetType().GetProperty(textProperty, BindingFlags.Public | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null) !=
                    null)
                {
                    var sourcePropertyName = "Text";

                    // Text comes from the presentation's Text, or from Hint when Text is null.
                    if (currentPresentationItem.UseTextBinding != null)
                    {
                        presentation.RemovePresentationBinding(currentPresentationItem.UseTextBinding);
                    }
                    var adapter = new FormattedPropertyAdapter(control, _tokenReplacer, presentation, textProperty, sourcePropertyName, "Hint", currentPresentationItem.Format);
                    currentPresentationItem.UseTextBinding = presentation.AddNewPresentationBinding(adapter);
                }
            }
            else if (handleFalseValues && currentPresentationItem.UseTextBinding != null)
            {
                presentation.RemovePresentationBinding(currentPresentationItem.UseTextBinding);
                DeactivateText(control, currentPresentationItem);
            }

            // for image
            if (currentPresentationItem.UseImage)
            {
                if (control.GetType().GetProperty("Image", BindingFlags.Public | BindingFlags.Instance, null, typeof(Image), Type.EmptyTypes, null) !=
                    null)
                {
                    // The image binding goes through the presentation's own method with control
                    // property and source property both named Image.
                    if (currentPresentationItem.UseImageBinding != null)
                    {
                        presentation.RemovePresentationBinding(currentPresentationItem.UseImageBinding);
                    }
                    currentPresentationItem.UseImageBinding = presentation.AddNewPresentationBinding(control, "Image", "Image");
                }
            }
            else if (handleFalseValues && currentPresentationItem.UseImageBinding != null)
            {
                presentation.RemovePresentationBinding(currentPresentationItem.UseImageBinding);
                DeactivateImage(control, currentPresentationItem);
            }

            // for tool tip
            if (currentPresentationItem.UseToolTip)
            {
                // The tooltip shows the presentation's Hint through the shared ToolTip component.
                if (currentPresentationItem.UseToolTipBinding != null)
                {
                    presentation.RemovePresentationBinding(currentPresentationItem.UseToolTipBinding);
                    currentPresentationItem.UseToolTipBinding.PresentationAdapter.Unbind();
                }
                var toolTipAdapter = new ExtenderPropertyAdapter(control, _toolTip, presentation, "ToolTip", "Hint");
                currentPresentationItem.UseToolTipBinding = presentation.AddNewPresentationBinding(toolTipAdapter);
            }
            else if (handleFalseValues && currentPresentationItem.UseToolTipBinding != null)
            {
                presentation.RemovePresentationBinding(currentPresentationItem.UseToolTipBinding);
                DeactivateToolTip(control);
            }
        }

        /// <summary>
        /// ExtendedTextBox and ExtendedCollapsiblePanel use Caption, other controls Text; a null
        /// control and the two grid combo types give an empty name.
        /// </summary>
        private static string GetControlTextProperty(Control control)
        {
            if (control == null || control.GetType().Name == "ExtendedGridComboBox" || control.GetType().Name == "XGridComboBox")
            {
                return string.Empty;
            }

            return control.GetType().Name == "ExtendedTextBox" || control.GetType().Name == "ExtendedCollapsiblePanel" ? "Caption" : "Text";
        }

        /// <summary>
        /// Binds the named property for every presentation whose key equals the item's key. Without
        /// a manager it throws only outside the designer and outside BeginInit and EndInit.
        /// </summary>
        private void BindPropertyHelper(Control control, string propertyName, Type propertyType, PresentationTypes presentationType, PresentationItem currentPresentationItem)
        {
            if (_presentationManager != null)
            {
                if (!String.IsNullOrEmpty(currentPresentationItem.Key))
                {
                    foreach (IPresentation presentation in _presentationManager.Presentations.Where(presentation => currentPresentationItem.Key == presentation.Key))
                    {
                        // The property must exist with exactly propertyType, otherwise the binding
                        // is refused with an exception.
                        if (control.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance, null, propertyType, Type.EmptyTypes, null) == null)
                        {
                            throw new PresentationProviderException("BindPropertyHelper(): Property of control is not found.");
                        }

                        // An earlier binding for the same property is replaced, because
                        // Dictionary.Add throws on a duplicate key.
                        if (currentPresentationItem.ManualPresentationBindings.ContainsKey(propertyName))
                        {
                            currentPresentationItem.ManualPresentationBindings.Remove(propertyName);
                        }

                        currentPresentationItem.
                            ManualPresentationBindings.Add(propertyName, presentation.AddNewPresentationBinding(control, propertyName, presentationType.ToString()));
                    }
                }
                else
                {
                    throw new PresentationProviderException("BindPropertyHelper(): PresentationKey for Control is not set.");
                }
            }
            else if (!DesignMode && !_initialization)
            {
                throw new PresentationProviderException("BindPropertyHelper(): IPresentationManager is null. Check if manually code was added at Form Constructor (e.g.: workItem.Items.Add(presentationProvider1))!");
            }
        }

        private void DeactivateImage(IDisposable control, PresentationItem currentPresentationItem)
        {
            // With RestoreBackUpValues the saved image returns; otherwise the image is cleared to
            // null.
            SetProperty(control, "Image", typeof(Image), _restoreBackUpValues ? currentPresentationItem.BackUpImage : null);
        }

        private void DeactivateText(Control control, PresentationItem currentPresentationItem)
        {
            // With RestoreBackUpValues the saved text returns; otherwise the text becomes empty.
            SetProperty(control, GetControlTextProperty(control), typeof(string), _restoreBackUpValues ? currentPresentationItem.BackUpText : string.Empty);
        }

        /// <summary>
        /// Setting an empty string through the shared ToolTip removes the control's tooltip text.
        /// </summary>
        private void DeactivateToolTip(Control control)
        {
            _toolTip.SetToolTip(control, string.Empty);
        }
        #endregion

        /// <summary>
        /// The designer calls this before applying property settings; until EndInit,
        /// missing-manager errors are not raised.
        /// </summary>
        public void BeginInit()
        {
            _initialization = true;
        }

        public void EndInit()
        {
            _initialization = false;
        }
        /// <summary>
        /// Bit flags for SetValues; values combine with |, and UseAll is 0x07.
        /// </summary>
        [Flags]
        public enum PresentationSetters
        {
            None = 0x00,
            UseImage = 0x01,
            UseText = 0x02,
            UseToolTip = 0x04,
            UseAll = UseImage | UseText | UseToolTip
        }

        /// <summary>
        /// The name of each value, from ToString, is used as the source property name on the
        /// presentation in BindPropertyHelper.
        /// </summary>
        public enum PresentationTypes
        {
            Image = 0x00,
            Text = 0x01,
            ToolTip = 0x02
        }
    }

    [Serializable]
    public class PresentationProviderException : Exception
    {
        #region Constructors

        public PresentationProviderException()
        {
        }

        /// <summary>
        /// The provider's full type name is prefixed to the message so the source of the error is
        /// visible.
        /// </summary>
        public PresentationProviderException(string message)
            : base("Torderel.PeldeRel.DocTrayPlugIn.Presentation.PresentationProvider: " + message)
        {
        }

        public PresentationProviderException(string message, Exception innerException)
            : base("Torderel.PeldeRel.DocTrayPlugIn.Presentation.PresentationProvider: " + message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor of the standard exception pattern, needed because the class is
        /// marked Serializable.
        /// </summary>
        protected PresentationProviderException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
