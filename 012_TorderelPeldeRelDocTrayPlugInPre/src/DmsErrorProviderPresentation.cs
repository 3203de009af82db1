/*
 * Marks data-bound controls that fail validation with error, warning or information icons and
 * formats the texts shown with them. ShowErrors first clears all three providers on every control
 * below the given parent. DisplayMessages then walks the validation result tree down to the leaf
 * results, and for each leaf ShowValidationIcon searches the control tree for a binding whose
 * current data object and member match it. The text comes from the control's caption resource and
 * the mapped message object, and the icon goes to the provider that matches the message severity.
 * Child controls that are themselves ISmartPartInfoProvider are skipped in both walks, so nested
 * smart parts keep their own icons. Services and icons are fetched or built on first use and
 * cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// This class represents the generic validation display service
    /// </summary>
    [Service(typeof(IDmsErrorProviderPresentation))]
    public class DmsErrorProviderPresentation : IDmsErrorProviderPresentation
    {
        /// <summary>
        /// The work item whose service collection supplies the validation message mapper and the
        /// resource data manager on first use.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// Cached icons. Each is built once from a resource bitmap by the properties below and
        /// reused on every later call.
        /// </summary>
        private Icon _errorIcon;
        private Icon _warningIcon;
        private Icon _informationIcon;
        private IResourceDataManager _resourceDataManager;
        private IValidationMessageMapper _validationMessageMapper;
        /// <summary>
        /// Stays null when no message manager is passed in. GetSpecificMessageText uses it only to
        /// fetch the fallback message.
        /// </summary>
        private readonly IMessageManager _messageManager;
        /// <summary>
        /// The controls that got an icon. Under Mono an error provider adds an icon window to the
        /// parent of every control it is asked about, so only these are cleared again.
        /// </summary>
        private static readonly HashSet<Control> ControlsWithIcon = new HashSet<Control>();

        #region Constructor
        /// <summary>
        /// Construts a new instance of the <see cref="DmsErrorProviderPresentation"/> class.
        /// </summary>
        /// <param name="workItem">The word item</param>
        /// <param name="messageManager">The current message manager</param>
        public DmsErrorProviderPresentation([ServiceDependency] WorkItem workItem, [ServiceDependency] IMessageManager messageManager)
        {
            _workItem = workItem;
            // Without a message manager the constructor stops here, so no listener is registered
            // and _messageManager stays null.
            if (messageManager == null) return;

            _messageManager = messageManager;
            // Registers a PlainTextMessageListener, whose Show only formats and returns the
            // message text rather than displaying it.
            var messageListener = new PlainTextMessageListener(Guid.NewGuid().ToString());

            messageManager.AddMessageListener(Guid.NewGuid().ToString(), messageListener);
        }
        #endregion

        #region Properties
        internal IValidationMessageMapper ValidationMessageMapper
        {
            // Looked up in the work item's services on first access and cached. If the lookup
            // yields null, it is repeated on the next access.
            get { return _validationMessageMapper ?? (_validationMessageMapper = _workItem.Services.Get<IValidationMessageMapper>()); }
        }

        internal IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = _workItem.Services.Get<IResourceDataManager>()); }
        }

        private Icon ErrorIcon
        {
            // Converts the framework's error bitmap into an icon through its icon handle. The same
            // Icon instance is then reused, which is what ShowValidationIcon compares against.
            get { return _errorIcon ?? (_errorIcon = Icon.FromHandle(ResourceDataManager.Get<Bitmap>("ErrorProvider.Error_Image", "Torderel.Framework.Resources.CommonResources").GetHicon())); }
        }

        private Icon WarningIcon
        {
            get { return _warningIcon ?? (_warningIcon = Icon.FromHandle(ResourceDataManager.Get<Bitmap>("ErrorProvider.Warning_Image", "Torderel.Framework.Resources.CommonResources").GetHicon())); }
        }

        private Icon InformationIcon
        {
            get { return _informationIcon ?? (_informationIcon = Icon.FromHandle(ResourceDataManager.Get<Bitmap>("ErrorProvider.Info_Image", "Torderel.Framework.Resources.CommonResources").GetHicon())); }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Generic method to show error icons based on <see cref="IValidationResultCollection"/> and to show error messages.
        /// </summary>
        /// <param name="errorProviderOwner">The object containing all error provider instances.</param>
        /// <param name="parentControl">The parent control.</param>
        /// <param name="validationResults">type <see cref="IValidationResultCollection"/>,contains all validation errors</param>
        public void ShowErrors(IErrorProviderOwner errorProviderOwner, Control parentControl, IValidationResultCollection validationResults)
        {
            // Clearing first removes icons left from an earlier call, so controls that are valid
            // now lose their marks. The empty parent item name starts the walk at the top level.
            ClearError(errorProviderOwner, parentControl);
            DisplayMessages(errorProviderOwner, parentControl, validationResults, string.Empty);
        }

        /// <summary>
        /// Displays the validation messages of controls that have validation errors.
        /// </summary>
        /// <param name="errorProviderOwner">The object containing all error provider instances.</param>
        /// <param name="parentControl">The parent control i.e. containing the invalid valid control</param>
        /// <param name="validationResults">The validation result</param>
        /// <param name="parentValidationItem">The parent validation item.</param>
        private void DisplayMessages(IErrorProviderOwner errorProviderOwner, Control parentControl, ICollection<IValidationResult> validationResults, string parentValidationItem)
        {
            // A null or empty result list ends this branch without touching any control.
            if (validationResults == null || validationResults.Count <= 0) return;

            // Results whose SubResults is null are skipped entirely, so a leaf only gets an icon
            // if it carries a non-null, empty SubResults collection.
            foreach (var validationResult in validationResults.Where(validationResult => validationResult.SubResults != null))
            {
                if (validationResult.SubResults.Count > 0)
                {
                    // Groups with no name, or named IEnumerable, pass down the name they
                    // inherited, so a collection wrapper does not replace the item name above it.
                    // Any other name becomes the parent item name for the children.
                    if (string.IsNullOrEmpty(validationResult.ValidationItemName) || validationResult.ValidationItemName.Equals("IEnumerable"))
                    {
                        //hierarchical structure => Validate childs
                        DisplayMessages(errorProviderOwner, parentControl, validationResult.SubResults, parentValidationItem);
                    }
                    else
                    {
                        //hierarchical structure => Validate childs
                        DisplayMessages(errorProviderOwner, parentControl, validationResult.SubResults, validationResult.ValidationItemName);
                    }
                }
                else
                {
                    // At the top level, with no named group above, a leaf is used only if it has a
                    // ParentItem. Under a named group every leaf is tried. Example: a top-level
                    // leaf with a null ParentItem is dropped, while the same leaf under group
                    // Address is passed on, and ShowValidationIcon still needs a ParentItem to
                    // match a binding.
                    if (string.IsNullOrEmpty(parentValidationItem))
                    {
                        if (validationResult.ParentItem != null)
                        {
                            ShowValidationIcon(errorProviderOwner, parentControl, validationResult);
                        }
                    }
                    else
                    {
                        ShowValidationIcon(errorProviderOwner, parentControl, validationResult);
                    }
                }
            }
        }

        /// <summary>
        /// Show the error icon of a ValidationResult.
        /// </summary>
        /// <param name="errorProviderOwner">The ErrorProviderOwner instance.</param>
        /// <param name="parentControl">The parent control i.e. containing the invalid valid control</param>
        /// <param name="validationResult">The validation result</param>
        private void ShowValidationIcon(IErrorProviderOwner errorProviderOwner, Control parentControl, IValidationResult validationResult)
        {
            // Recursion goes depth-first into every child control except nested smart parts, so
            // each control in the tree is checked against this result, not only the direct
            // children.
            if (parentControl != null && parentControl.Controls.Count > 0)
            {
                foreach (Control childControl in parentControl.Controls.Cast<Control>().Where(childControl => !(childControl is ISmartPartInfoProvider)))
                {
                    ShowValidationIcon(errorProviderOwner, childControl, validationResult);
                }
            }

            // Only controls with their own data bindings can match a result.
            if (parentControl == null || validationResult == null || parentControl.DataBindings.Count <= 0) return;
            foreach (Binding binding in parentControl.DataBindings)
            {
                // Bindings that are not attached to a control are skipped.
                if (binding.Control == null) continue;

                // Only bindings on these value-bearing properties count. A binding of, say,
                // Enabled to the same member never receives an icon.
                if (binding.PropertyName == "Text" || binding.PropertyName == "Value" || binding.PropertyName == "SelectedValue" || binding.PropertyName == "SelectedItem" || binding.PropertyName == "Checked")
                {
                    object obj = null;
                    // Works out the bound object. For a BindingSource it is the current item, or
                    // the only item when there is no current position. For any other data source
                    // it is the data source itself.
                    if (binding.DataSource is BindingSource)
                    {
                        var bindingSource = binding.DataSource as BindingSource;
                        if (bindingSource != null)
                        {
                            // Position -1 means there is no current item. A list with exactly one
                            // element still yields that element, while an empty or longer list
                            // leaves obj null, so the binding cannot match.
                            if (bindingSource.Position == -1)
                            {
                                if (bindingSource.List.Count == 1)
                                {
                                    obj = bindingSource.List[0];
                                }
                            }
                            else
                            {
                                obj = bindingSource.Current;
                            }
                        }
                    }
                    else
                    {
                        obj = binding.DataSource;
                    }

                    // The bound object must equal the result's ParentItem according to its Equals,
                    // and the binding member must equal the validated item name. Together these
                    // identify the control that shows the invalid value.
                    if (obj != null && validationResult.ParentItem != null && obj.Equals(validationResult.ParentItem))
                    {
                        if (validationResult.ValidationItemName.Equals(binding.BindingMemberInfo.BindingMember))
                        {
                            // The caption is looked up in this order: the key's _Text entry in the
                            // control's own presentation dictionary, then the same entry in the
                            // plug-in's default resources through the fallback lookup, then the
                            // raw binding member name. Example: key Name with dictionary D tries
                            // Name_Text in D, then Name_Text in the default resources, and if both
                            // are empty uses the member name.
                            string staticText = string.Empty;
                            string presentationDictionaryName = string.Empty;
                            var presentationProvider = Utilities.FindPresentationProvider(binding.Control);
                            if (presentationProvider != null)
                            {
                                staticText = presentationProvider.GetPresentationKey(binding.Control);
                                presentationDictionaryName = presentationProvider.GetPresentationResourceDictionaryKey(binding.Control);
                            }

                            string errorText = string.Empty;
                            if (!string.IsNullOrEmpty(staticText) && !string.IsNullOrEmpty(presentationDictionaryName))
                            {
                                errorText = ResourceDataManager.Get<string>(staticText + "_Text", presentationDictionaryName);
                            }

                            if (string.IsNullOrEmpty(errorText) && !string.IsNullOrEmpty(staticText))
                            {
                                errorText = ResourceDataManager.GetUsingFallback<string>(staticText + "_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                            }

                            if (string.IsNullOrEmpty(errorText))
                            {
                                errorText = binding.BindingMemberInfo.BindingMember;
                            }

                            // The mapper turns the result into a message object that carries the
                            // text pattern and the severity. The caption is filled into that
                            // pattern.
                            var msgObject = ValidationMessageMapper.ConvertToMessageObject(validationResult);
                            string message = GetSpecificMessageText(validationResult, msgObject, errorText);
                            // A literal backslash-n followed by a space becomes a real line break,
                            // and literal backslash-r sequences are removed. This lets resource
                            // texts encode line breaks as escape sequences.
                            message = message.Replace(@"\n ", Environment.NewLine); //Replace command to new line
                            message = message.Replace(@"\r", string.Empty); //Remove \r
                            ErrorProvider errorProvider = null;

                            // Severity is compared by enum name string, and any other severity
                            // leaves errorProvider null, so no icon is set. A provider's icon is
                            // reassigned only when it differs from the cached icon.
                            if (msgObject.Severity == MessageSeverity.Information.ToString())
                            {
                                errorProvider = errorProviderOwner.InformationProvider;
                                if (errorProvider != null && !errorProvider.Icon.Equals(InformationIcon)) errorProvider.Icon = InformationIcon;
                            }
                            else if (msgObject.Severity == MessageSeverity.Warning.ToString())
                            {
                                errorProvider = errorProviderOwner.WarningProvider;
                                if (errorProvider != null && !errorProvider.Icon.Equals(WarningIcon)) errorProvider.Icon = WarningIcon;
                            }
                            else if (msgObject.Severity == MessageSeverity.Error.ToString())
                            {
                                errorProvider = errorProviderOwner.ErrorProvider;
                                if (errorProvider != null && !errorProvider.Icon.Equals(ErrorIcon)) errorProvider.Icon = ErrorIcon;
                            }

                            if (errorProvider != null)
                            {
                                // Mono refuses the blink rate 0 of a provider that never blinks.
                                if (errorProvider.BlinkRate == 0) errorProvider.BlinkRate = 250;
                                // DMSPLAT-2201 Neues Hilfepanel: Schließt sich nicht, verschiebt Inhalt (Proxy: In Clean System Eigenschaften Panel "Allgemein->Jurist", Fehlermeldung "3001002" anzeigen)
                                ExtendedTextBox extendedTextBox = parentControl as ExtendedTextBox;
                                // For an ExtendedTextBox, icon placement depends on the caption.
                                // With a left caption, or an existing padding above 25, the icon
                                // goes beside the whole control. Otherwise it goes beside the
                                // inner control, two pixels further out than the padding read from
                                // the outer control. Example: padding 10 with the caption not on
                                // the left gives padding 12 on the inner control.
                                if (extendedTextBox != null)
                                {
                                    int existingPadding = errorProvider.GetIconPadding(parentControl);
                                    if (extendedTextBox.CaptionAlign == CaptionAlignment.Left || existingPadding > 25)
                                    {
                                        errorProvider.SetIconAlignment(parentControl, ErrorIconAlignment.MiddleLeft);
                                        errorProvider.SetError(parentControl, message);
                                        ControlsWithIcon.Add(parentControl);
                                    }
                                    else
                                    {
                                        if (extendedTextBox.InnerControl != null)
                                        {
                                            errorProvider.SetIconPadding(extendedTextBox.InnerControl, 2 + existingPadding);
                                            errorProvider.SetIconAlignment(extendedTextBox.InnerControl, ErrorIconAlignment.MiddleLeft);
                                            errorProvider.SetError(extendedTextBox.InnerControl, message);
                                            ControlsWithIcon.Add(extendedTextBox.InnerControl);
                                        }
                                    }
                                }
                                else
                                {
                                    // All other controls get a fixed two-pixel padding, with the
                                    // icon on the middle left.
                                    errorProvider.SetIconPadding(parentControl, 2);
                                    errorProvider.SetIconAlignment(parentControl, ErrorIconAlignment.MiddleLeft);
                                    errorProvider.SetError(parentControl, message);
                                    ControlsWithIcon.Add(parentControl);
                                }

                                // Expanding any collapsed panels up the parent chain keeps the new
                                // icon visible.
                                ExpandCollapsedPanels(parentControl);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the caption into the message object's pattern to build the text. Returns an empty
        /// string when the message object is null, or when formatting fails with an exception that
        /// is not a system exception.
        /// </summary>
        private string GetSpecificMessageText(IValidationResult validationResult, IMessageObject messageObject, string caption)
        {
            string message = string.Empty;
            try
            {
                if (messageObject != null)
                {
                    // For this message id, three parameters are taken from the result's
                    // AdditionalValues instead of the caption. If they are missing, are not a
                    // string array or are not exactly three, the unformatted pattern text is kept.
                    if (messageObject.MessageId == "DKO10072")
                    {
                        message = messageObject.Text;
                        if (validationResult.AdditionalValues.ContainsKey("MessageParamsDKO10072"))
                        {
                            var parameters = validationResult.AdditionalValues["MessageParamsDKO10072"] as string[];
                            if (parameters != null && parameters.Count() == 3)
                            {
                                message = string.Format(CultureInfo.CurrentCulture, messageObject.Text, parameters);
                            }
                        }

                        // If the text is still empty, the message object DKO10017 is fetched from
                        // the message manager and formatted with the caption instead.
                        if (string.IsNullOrEmpty(message))
                        {
                            messageObject = _messageManager.GetMessageObject("DKO10017");
                            message = string.Format(CultureInfo.CurrentCulture, messageObject.Text, caption);
                        }
                    }
                    else
                    {
                        message = string.Format(CultureInfo.CurrentCulture, messageObject.Text, caption);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Every exception is traced. Those that IsSystemException classes as system
                // exceptions are rethrown. Others are swallowed and the message built so far is
                // returned.
                Torderel.Framework.Diagnostics.Tracer.Error(Namespace.TraceCategory, ex);
                if (ex.IsSystemException())
                {
                    throw;
                }
            }

            return message;
        }

        /// <summary>
        /// Expands the collapsed CollapsiblePanels in the control tree. This ensures that the error provider icon is
        /// visible.
        /// </summary>
        /// <param name="control">The control</param>
        private static void ExpandCollapsedPanels(Control control)
        {
            // Walks from the control up through all its parents and expands any collapsed
            // ExtendedCollapsiblePanel on the way. The walk stops at the top, where Parent is
            // null.
            if (control == null) return;

            var collapsiblePanel = control as ExtendedCollapsiblePanel;
            if (collapsiblePanel != null && collapsiblePanel.PanelState == ExtendedCollapsiblePanelState.Collapsed)
            {
                collapsiblePanel.PanelState = ExtendedCollapsiblePanelState.Expanded;
            }

            ExpandCollapsedPanels(control.Parent);
        }

        /// <summary>
        /// Resets the error provider icons of the controls with validation errors.
        /// </summary>
        /// <param name="errorProviderOwner">The object containing all error provider instances.</param>
        /// <param name="parentControl">The parent control</param>
        private static void ClearError(IErrorProviderOwner errorProviderOwner, Control parentControl)
        {
            // Children are cleared before the control itself, and nested smart parts are skipped
            // just as in ShowValidationIcon, so both walks cover the same controls. The children
            // are taken first: under Mono an error provider adds its icon window to the parent.
            if (errorProviderOwner != null && parentControl != null && parentControl.Controls.Count > 0)
            {
                foreach (Control childControl in parentControl.Controls.Cast<Control>().Where(childControl => !(childControl is ISmartPartInfoProvider)).ToList())
                {
                    ClearError(errorProviderOwner, childControl);
                }
            }

            if (errorProviderOwner == null || parentControl == null || !ControlsWithIcon.Remove(parentControl)) return;
            // Setting an empty error string removes that control's icon on each of the three
            // providers. Providers that are null are skipped.
            if (errorProviderOwner.ErrorProvider != null) errorProviderOwner.ErrorProvider.SetError(parentControl, string.Empty);
            if (errorProviderOwner.WarningProvider != null) errorProviderOwner.WarningProvider.SetError(parentControl, string.Empty);
            if (errorProviderOwner.InformationProvider != null) errorProviderOwner.InformationProvider.SetError(parentControl, string.Empty);
        }

        /// <summary>
        /// Try to find the first ErrorProviderOwner up in the control hierarchy and returns the reference to the ErrorProviderOwner instance.
        /// </summary>
        /// <param name="control">Control used to find the first <see cref="IErrorProviderOwner"/> object</param>
        /// <returns>The Reference of the ErrorProviderOwner instance.</returns>
        public static IErrorProviderOwner FindParentErrorProviderOwner(Control control)
        {
            // Returns the control itself if it implements IErrorProviderOwner, otherwise the
            // nearest ancestor that does. Returns null when no control up to the top implements
            // it.
            if (control == null) return null;
            var errorProviderOwner = control as IErrorProviderOwner;
            return errorProviderOwner ?? FindParentErrorProviderOwner(control.Parent);
        }

        #endregion
    }
}
