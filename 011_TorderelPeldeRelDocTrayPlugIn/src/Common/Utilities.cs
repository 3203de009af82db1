/*
 * Helpers of the index mask views: moving the focus on with Enter and finding the presentation
 * provider that a control's view owns.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    using System.Windows.Forms;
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
    }
}
