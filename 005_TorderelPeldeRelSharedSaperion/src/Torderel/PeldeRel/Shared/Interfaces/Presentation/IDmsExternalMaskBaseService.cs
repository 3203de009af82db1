/*
 * Bridges untyped mask objects to IMask: convert one first, then find controls by id, name or
 * child window handle. Fields can be tested, read and set by name, and a mask state object can be
 * synchronized onto the mask. A state object can also be fetched by control handle, or a context
 * container by mask. Saperion.IMask here is the same IMask that the other members take.
 */
using Torderel.PeldeRel.Shared.Saperion;
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public interface IDmsExternalMaskBaseService
    {
        Saperion.IMask ConvertMaskToNativeMask(object saperionMask);
        IControl GetControlFromId(IMask nativeMask, int currentControlId);
        IControl FindControlByName(IMask nativeMask, string controlName);
        bool FieldExists(IMask nativeMask, string fieldName);
        bool SetFieldByName(string fieldName, IMask nativeMask, string valueToSet);
        string GetSafeFieldValue(string fieldName, IMask nativeMask);
        void SynchronizeMaskWithState(IDmsMaskStateObject maskState, IMask nativeSaperionMask);
        IDmsMaskStateObject GetStateObjectViaControl(int controlHandle);
        IContextContainer GetContextContainer(object saperionMask);
        int GetControlIdByWindowHandleChildControl(IMask nativeMask, Int32 hwnd);
    }
}
