/*
 * Shared base for mask semantics that wraps access to a native Saperion mask: finding input
 * controls by name, reading and writing their field values, converting raw controls into wrapper
 * objects and locating controls by id or window handle. SetFieldByName and GetSafeFieldValue both
 * look the field up first with FindControlByName, so only input controls with an exactly matching
 * name can be read or written; all others read as empty and ignore writes. The remaining helpers
 * connect a mask to its state and context objects through services resolved from
 * DmsServiceProvider, either copying control values into a state object or finding that state from
 * a child control's window handle.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    using System;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Presentation;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

    /// <summary>
    /// Holds no instance state; every helper takes the mask as an argument, so one instance can be
    /// used across masks.
    /// </summary>
    public abstract class MaskBaseService
    {
        /// <summary>
        /// Represents the value indicating the offset, that should be substracted from HWND to get the control-Id of relevant controls in SAPERION
        /// </summary>
        private const int MaskControlOffset = 8192;

        /// <summary>
        /// Converts the given instance of a type to an instance of a desired class.
        /// </summary>
        /// <typeparam name="TNativeType">type of the wrapping class</typeparam>
        /// <param name="wrapperType">the type to be converted to</param>
        /// <param name="instance">the type to be converted</param>
        /// <returns>converted value</returns>
        protected TNativeType ToNative<TNativeType>(Type wrapperType, object instance)
            where TNativeType : class
        {
            // Both arguments are required. The wrapper is built by calling the constructor of
            // wrapperType that accepts the instance, and the 'as' cast yields null, not an
            // exception, when the created object is not a TNativeType.
            if (wrapperType == null)
            {
                throw new ArgumentNullException("wrapperType", "type-info of wrapper not given!");
            }
            if (instance == null)
            {
                throw new ArgumentNullException("instance", "instance to wrap NOT given!");
            }

            return Activator.CreateInstance(wrapperType, instance) as TNativeType;
        }

        /// <summary>
        /// Retrieves the native Control via a ControlId that is *not* the "ID1" as it is visible in the mask-editor but the MaskControlOffset is subtracted from HWND
        /// </summary>
        /// <param name="nativeMask">The current mask</param>
        /// <param name="currentControlId">control-id</param>
        /// <returns>native SAPERION Control, or null, if not found</returns>
        protected Torderel.PeldeRel.Shared.Saperion.IControl GetControlFromId(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask, int currentControlId)
        {
            Torderel.PeldeRel.Shared.Saperion.IControl retVal = null;

            if (nativeMask != null)
            {
                // Example: a control id of 8200 looks up item 8 of the Controls collection;
                // checked arithmetic throws OverflowException instead of wrapping around if the
                // subtraction leaves the int range.
                object ctrl = nativeMask.Controls.Item(checked(currentControlId - MaskControlOffset));
                if (ctrl != null)
                {
                    // The raw item is wrapped in the LowLevel.Api.Control class through ToNative,
                    // so callers only see the shared IControl interface.
                    retVal = this.ToNative<Torderel.PeldeRel.Shared.Saperion.IControl>(typeof(Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Control), ctrl);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the control of a mask by name.
        /// </summary>
        /// <param name="nativeMask">the Native SAPERION maks.</param>
        /// <param name="controlName">the name of the controls.</param>
        /// <returns>the SAPERION control, if found, else null</returns>
        protected Torderel.PeldeRel.Shared.Saperion.IControl FindControlByName(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask, string controlName)
        {
            Torderel.PeldeRel.Shared.Saperion.IControl retVal = null;
            // A null mask or an empty name returns null without enumerating the controls.
            if ((nativeMask != null) && (string.IsNullOrEmpty(controlName) == false))
            {
                foreach (Torderel.PeldeRel.Shared.Saperion.IControl current in nativeMask.Controls)
                {
                    // Only input controls are considered, and names are compared with ==, which is
                    // ordinal and case-sensitive; the first match wins, so a duplicate name
                    // further down is never found.
                    if (current.Type == Torderel.PeldeRel.Shared.Saperion.ControlFieldTypes.Input && current.Name == controlName)
                    {
                        retVal = current;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Determines whether field of given mask with given name exists.
        /// </summary>
        /// <param name="nativeMask">The native Saperion mask.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>true if so, false if not</returns>
        protected bool FieldExists(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask, string fieldName)
        {
            // The same rule as in FindControlByName applies: a control of another type with this
            // name still counts as missing.
            return this.FindControlByName(nativeMask, fieldName) != null;
        }

        /// <summary>
        /// Sets the value of a control, that is identified by its Name (see mask editor)
        /// </summary>
        /// <param name="fieldName">name of the field.</param>
        /// <param name="nativeMask">the Native SAPERION maks.</param>
        /// <param name="valueToSet">value to set.</param>
        /// <returns>true if value has been set, false otherwise</returns>
        protected bool SetFieldByName(string fieldName, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask, string valueToSet)
        {
            bool valueHasBeenSet = false;

            // Returns true whenever the input control exists, including when its value already
            // equals valueToSet, so the flag reports that the field is present, not that it
            // changed.
            if (nativeMask != null && (string.IsNullOrEmpty(fieldName) == false))
            {
                if (this.FindControlByName(nativeMask, fieldName) != null)
                {
                    // Writing only on an ordinal difference means that setting an equal value
                    // leaves the mask untouched and triggers no SetField call.
                    if (string.Equals(nativeMask.Field(fieldName), valueToSet, StringComparison.Ordinal) == false)
                    {
                        nativeMask.SetField(fieldName, valueToSet);
                    }

                    valueHasBeenSet = true;
                }
            }

            return valueHasBeenSet;
        }

        /// <summary>
        /// Reads the value of a specified field of a mask and returns String.Empty if name of control does not exist
        /// </summary>
        /// <param name="fieldName">name of the field.</param>
        /// <param name="nativeMask">the Native SAPERION maks.</param>
        /// <returns>content of field or string.empty</returns>
        protected string GetSafeFieldValue(string fieldName, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            string returnvalue = string.Empty;
            // A null mask, an empty name or a field with no matching input control all yield
            // string.Empty, so callers cannot tell a missing field from an empty one.
            if (nativeMask != null && (string.IsNullOrEmpty(fieldName) == false))
            {
                if (this.FindControlByName(nativeMask, fieldName) != null)
                {
                    returnvalue = nativeMask.Field(fieldName);
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Synchronizes the data of the masks-controls with the state object
        /// </summary>
        /// <param name="maskState">The mask state object</param>
        /// <param name="nativeSaperionMask">The native saperion mask.</param>
        protected void SynchronizeMaskWithState(IDmsMaskStateObject maskState, Torderel.PeldeRel.Shared.Saperion.IMask nativeSaperionMask)
        {
            // Unlike the other helpers, this one throws on null arguments instead of returning
            // quietly.
            if (maskState == null)
            {
                throw new ArgumentNullException("maskState", "maskState is <null>!");
            }

            if (nativeSaperionMask == null)
            {
                throw new ArgumentNullException("nativeSaperionMask", "nativeSaperionMask is <null>");
            }

            foreach (Torderel.PeldeRel.Shared.Saperion.IControl currentControl in nativeSaperionMask.Controls)
            {
                // Only input controls are copied. Each becomes an entry keyed by its name, and a
                // later control with the same name overwrites an earlier one.
                if (currentControl.Type == Torderel.PeldeRel.Shared.Saperion.ControlFieldTypes.Input)
                {
                    string currentControlName = currentControl.Name;
                    maskState[currentControlName] = nativeSaperionMask.Field(currentControlName);
                }
            }
        }

        /// <summary>
        /// retrieves the state-object that is represented by the given control we established a context in yet.
        /// </summary>
        /// <param name="controlHandle">handle (native OS-Handle) to the control we established a context in yet</param>
        /// <returns>the state of the mask the given control ist member of, or null, of none found</returns>
        protected IDmsMaskStateObject GetStateObjectViaControl(int controlHandle)
        {
            IDmsMaskStateObject retVal = null;
            // Resolution runs in three steps: the mask handler, then the state handle from the
            // child control, then the mask state handler. A failure at any step is recorded as an
            // error and null is returned.
            var maskHandler = DmsServiceProvider.GetService<IDmsMaskHandler>();
            if (maskHandler != null)
            {
                IntPtr stateHandle = maskHandler.GetViaChildControl(controlHandle, null);
                // IntPtr.Zero means the mask handler found no mask for the window that owns this
                // control.
                if (stateHandle != IntPtr.Zero)
                {
                    var mskStateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
                    if (mskStateHandler != null)
                    {
                        retVal = mskStateHandler.GetMaskState(stateHandle);
                        DmsRecorder.Record(Reasons.Functions, OpCodes.MasksModule.GetStateObjectViaControl, retVal != null ? retVal.ToString() : "<null>");
                    }
                    else
                    {
                        DmsRecorder.RecordError(OpCodes.MasksModule.GetStateObjectViaControl, "mask-state-handler is <null>!");
                    }
                }
                else
                {
                    DmsRecorder.RecordError(OpCodes.MasksModule.GetStateObjectViaControl, "top-level-window-HWND is <null>!");
                }
            }
            else
            {
                DmsRecorder.RecordError(OpCodes.MasksModule.GetStateObjectViaControl, "mask-handler is <null>!");
            }

            return retVal;
        }

        /// <summary>
        /// Retrieves the context container for the given native saperion mask
        /// </summary>
        /// <param name="saperionMask">The native saperion mask.</param>
        /// <returns>The Context of the target mask, or null, if none found.</returns>
        protected IContextContainer GetContextContainer(object saperionMask)
        {
            // Delegates entirely to IDmsContextContainerService and passes the mask object
            // unchanged.
            return DmsServiceProvider.GetService<IDmsContextContainerService>().GetContextContainerBasedOnMask(saperionMask);
        }

        /// <summary>
        /// Retrieve the id of the SAPERION-control of the given mask, that belongs to the specified windows hwnd
        /// </summary>
        /// <param name="nativeMask">The current mask</param>
        /// <param name="hwnd">Hwnd of the window wanted</param>
        /// <returns>id of the control that belongs to the given hwnd</returns>
        protected int GetControlIdByWindowHandleChildControl(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask, int hwnd)
        {
            int id = 0;
            if (nativeMask != null)
            {
                foreach (Torderel.PeldeRel.Shared.Saperion.IControl ctrl in nativeMask.Controls)
                {
                    if (ctrl != null)
                    {
                        // The loop does not stop at a match, so if several controls share the
                        // handle the last one's IdNr is returned; when nothing matches, the result
                        // is 0.
                        if (ctrl.HWnd == hwnd)
                        {
                            id = ctrl.IdNr;
                        }
                    }
                }
            }

            return id;
        }
    }
}
