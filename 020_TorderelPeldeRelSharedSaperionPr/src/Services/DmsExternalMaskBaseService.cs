/*
 * Exposes mask helper operations to external callers through IDmsExternalMaskBaseService. Only the
 * conversion of a raw mask object to IMask is public on the class. Every other member is an
 * explicit interface implementation that forwards its arguments unchanged to the inherited
 * MaskBaseService member of the same name and returns that member's result. Those operations are
 * therefore reachable only through an IDmsExternalMaskBaseService reference.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Services
{
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Presentation;

  /// <summary>
  /// The DMS external mask based service.
  /// </summary>
  [DmsService(typeof(IDmsExternalMaskBaseService))]
  public class DmsExternalMaskBaseService : MaskBaseService, IDmsExternalMaskBaseService
  {
    /// <summary>Converts the mask to a native mask.</summary>
    /// <param name="saperionMask">The native Saperion mask.</param>
    /// <returns>The native mask.</returns>
    public IMask ConvertMaskToNativeMask(object saperionMask)
    {
      // This is the same conversion DmsContextContainerService uses, with LowLevel.Api.Mask as the
      // target type; whatever ToNative returns, null included, is passed straight to the caller
      // without a check.
      return this.ToNative<IMask>(typeof(LowLevel.Api.Mask), saperionMask);
    }

    /// <summary>Gets the control by the given control id - this is useful when you are provided with a saperion cookie.</summary>
    /// <param name="nativeMask">The native mask.</param>
    /// <param name="currentControlId">The control id.</param>
    /// <returns>The control.</returns>
    IControl IDmsExternalMaskBaseService.GetControlFromId(IMask nativeMask, int currentControlId)
    {
      // Because this member is an explicit implementation, the call on this binds to the inherited
      // member rather than back to this method, so it does not recurse; the same holds for every
      // forwarder below.
      return this.GetControlFromId(nativeMask, currentControlId);
    }

    /// <summary>Finds the control by name.</summary>
    /// <param name="nativeMask">The native mask.</param>
    /// <param name="controlName">The name of the control.</param>
    /// <returns>The control.</returns>
    IControl IDmsExternalMaskBaseService.FindControlByName(IMask nativeMask, string controlName)
    {
      return this.FindControlByName(nativeMask, controlName);
    }

    /// <summary>Does the mask have a field with a given field name?</summary>
    /// <param name="nativeMask">The native mask.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <returns>True if field exists, else false.</returns>
    bool IDmsExternalMaskBaseService.FieldExists(IMask nativeMask, string fieldName)
    {
      return this.FieldExists(nativeMask, fieldName);
    }

    /// <summary>Sets the field by name.</summary>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="nativeMask">The native mask.</param>
    /// <param name="valueToSet">The value to set.</param>
    /// <returns>True if field exists, else false.</returns>
    bool IDmsExternalMaskBaseService.SetFieldByName(string fieldName, IMask nativeMask, string valueToSet)
    {
      // The argument order, field name first and mask second, differs from FieldExists and is kept
      // unchanged when forwarding.
      return this.SetFieldByName(fieldName, nativeMask, valueToSet);
    }

    /// <summary>Gets a save field value of the mask - no exception raise if the field is not found.</summary>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="nativeMask">The native mask.</param>
    /// <returns>The field value.</returns>
    string IDmsExternalMaskBaseService.GetSafeFieldValue(string fieldName, IMask nativeMask)
    {
      return this.GetSafeFieldValue(fieldName, nativeMask);
    }

    /// <summary>Synchronizes the mask with the state-object.</summary>
    /// <param name="maskState">State of the mask.</param>
    /// <param name="nativeSaperionMask">The native saperion mask.</param>
    void IDmsExternalMaskBaseService.SynchronizeMaskWithState(IDmsMaskStateObject maskState, IMask nativeSaperionMask)
    {
      this.SynchronizeMaskWithState(maskState, nativeSaperionMask);
    }

    /// <summary>Gets the state-object containing all preset-values via a window-handle to a control.</summary>
    /// <param name="controlHandle">The window-handle to a control (e.g. a button).</param>
    /// <returns>The state-object.</returns>
    IDmsMaskStateObject IDmsExternalMaskBaseService.GetStateObjectViaControl(int controlHandle)
    {
      // No mask is passed here; only the control's window handle reaches the inherited method.
      return this.GetStateObjectViaControl(controlHandle);
    }

    /// <summary>Gets the context-container.</summary>
    /// <param name="saperionMask">The native mask.</param>
    /// <returns>The container.</returns>
    IContextContainer IDmsExternalMaskBaseService.GetContextContainer(object saperionMask)
    {
      // Takes the raw mask object rather than an IMask, so converting it is left to the inherited
      // method.
      return this.GetContextContainer(saperionMask);
    }

    /// <summary>Gets the control by window handle for a given child control.</summary>
    /// <param name="nativeMask">The native mask.</param>
    /// <param name="hwnd">The hwnd.</param>
    /// <returns>The id.</returns>
    int IDmsExternalMaskBaseService.GetControlIdByWindowHandleChildControl(IMask nativeMask, int hwnd)
    {
      return this.GetControlIdByWindowHandleChildControl(nativeMask, hwnd);
    }
  }
}
