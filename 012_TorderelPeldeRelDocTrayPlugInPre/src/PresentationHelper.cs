/*
 * Holds two control helpers: one scales a size by a factor, the other walks a control tree and
 * gives a UI work item to every control that implements IExtendedDflContext and has none yet. The
 * two SetOwnerWorkItem overloads call each other, from a control to its child collection and back,
 * so the whole tree is visited depth-first.
 */
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  public static class PresentationHelper
  {
    /// <summary>
    /// Calculate a new size of a control using given resizing factor
    /// </summary>
    /// <param name="resizingFactor">Resizing factor</param>
    /// <param name="size">size which should be resized.</param>
    /// <returns>New size</returns>
    /// <remarks>TFS-Item: 416568</remarks>
    public static int CalculateNewSizeUsingResizingFactor(float resizingFactor, int size)
    {
      // A factor of exactly 1 returns the size untouched; otherwise the product is truncated
      // toward zero, so 101 at 1.5 gives 151.
      if (resizingFactor != 1)
      {
        size = (int)(size * resizingFactor);
      }
      return size;
    }

    /// <summary>
    /// Set an OwnerWorkItem in the given Context of the given control
    /// including all children controls, when they are derived from the WinForms.Control class
    /// </summary>
    /// <remarks>TFS-Item: 16181</remarks>
    public static void SetOwnerWorkItem(System.Windows.Forms.Control control, UIWorkItem uiWorkItem)
    {
      if ((uiWorkItem == null) || (control == null))
      {
        return;
      }

      var extendedDflCommandCommonControlsControlControl = control as IExtendedDflContext;
      // An owner that is already set is kept, so a later call with another work item never
      // replaces it.
      if ((extendedDflCommandCommonControlsControlControl != null) && (extendedDflCommandCommonControlsControlControl.OwnerWorkItem == null))
      {
        extendedDflCommandCommonControlsControlControl.OwnerWorkItem = uiWorkItem;
      }
      if (control.HasChildren == false)
      {
        return;
      }
      SetOwnerWorkItem(control.Controls, uiWorkItem);
    }

    /// <summary>
    /// Set an OwnerWorkItem in the given Context of all controls
    /// in the given collection, when they are derived from the WinForms.Control class
    /// </summary>
    /// <param name="col">Collection of controls</param>
    /// <remarks>TFS-Item: 16181</remarks>
    public static void SetOwnerWorkItem(System.Windows.Forms.Control.ControlCollection col, UIWorkItem uiWorkItem)
    {
      if ((uiWorkItem == null) || (col == null))
      {
        return;
      }

      foreach (object o in col)
      {
        // Each item is cast to Control, which every entry of a ControlCollection is.
        SetOwnerWorkItem((System.Windows.Forms.Control)o, uiWorkItem);
      }
    }
  }
}
