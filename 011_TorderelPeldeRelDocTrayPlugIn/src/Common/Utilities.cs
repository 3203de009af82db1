/*
 * Helpers of the index mask views: moving the focus on with Enter, finding the presentation
 * provider that a control's view owns, and finding and focusing bound controls.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Torderel.Framework.Validation;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public static class Utilities
    {
        /// <summary>
        /// Moves the focus from the current control to the next one in tab order within the
        /// container, as the Tab key would; the root is the view the key was pressed in.
        /// </summary>
        public static void EnterSelectNextControl(Control root, Control container, Control current)
        {
            (container ?? root).SelectNextControl(current, true, true, true, true);
        }

        /// <summary>
        /// The presentation provider of the nearest view around the control that owns one.
        /// </summary>
        public static PresentationProvider FindPresentationProvider(Control control)
        {
            for (var current = control; current != null; current = current.Parent)
            {
                var owner = current as IPresentationProviderOwner;
                if (owner != null && owner.PresentationProvider != null)
                    return owner.PresentationProvider;
            }
            return null;
        }

        /// <summary>
        /// Whether the text is a GUID (any format Guid.TryParse reads).
        /// </summary>
        public static bool IsGuid(string text)
        {
            Guid guid;
            return Guid.TryParse(text, out guid);
        }

        /// <summary>
        /// The data binding, in the control or any control inside it, whose bound member is the
        /// item a validation result concerns; null when none is bound to it.
        /// </summary>
        public static Binding FindBinding(Control root, IValidationResult validationResult)
        {
            if (root == null || validationResult == null)
                return null;
            var binding = root.DataBindings.Cast<Binding>().FirstOrDefault(b =>
                string.Equals(b.BindingMemberInfo.BindingMember, validationResult.ValidationItemName, StringComparison.Ordinal));
            if (binding != null)
                return binding;
            foreach (Control child in root.Controls)
            {
                binding = FindBinding(child, validationResult);
                if (binding != null)
                    return binding;
            }
            return null;
        }

        /// <summary>
        /// Focuses, once the message loop runs again, the control bound to the item a validation
        /// result concerns.
        /// </summary>
        public static void ActivateControlByValidationResultAsync(Control root, IValidationResult validationResult)
        {
            var binding = FindBinding(root, validationResult);
            if (binding == null || binding.Control == null)
                return;
            Action activate = () => binding.Control.Focus();
            if (binding.Control.IsHandleCreated)
                binding.Control.BeginInvoke(activate);
            else
                activate();
        }

        /// <summary>
        /// Focuses the first enabled, visible control in tab order that has a data binding; with
        /// selectAll a text box's text is selected as well.
        /// </summary>
        public static bool ActivateFirstBoundInputControl(Control root, bool selectAll, bool includeReadOnly)
        {
            if (root == null)
                return false;
            foreach (Control child in root.Controls.Cast<Control>().OrderBy(c => c.TabIndex))
            {
                var textBox = child as TextBoxBase;
                if (child.DataBindings.Count > 0 && child.Enabled && child.Visible && (includeReadOnly || textBox == null || !textBox.ReadOnly))
                {
                    child.Focus();
                    if (selectAll && textBox != null)
                        textBox.SelectAll();
                    return true;
                }
                if (ActivateFirstBoundInputControl(child, selectAll, includeReadOnly))
                    return true;
            }
            return false;
        }
    }
}
