/*
 * Re-applies a window's stored mask state to a mask on request. Both entry points convert the mask
 * object to IMask, find the state object from a window handle and call the shared
 * SynchronizeMaskWithState; they differ only in where the handle comes from. Each returns true
 * only when conversion, lookup and synchronization all ran, and false when any step finds nothing.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation;


namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Class <see cref="MaskSynchronizerService"/>
    /// </summary>
    [DmsService(typeof(IMaskSynchronizerService))]
    public class MaskSynchronizerService : MaskBaseService, IMaskSynchronizerService
    {
        /// <summary>
        /// Method <see cref="SynchronizeMaskState"/>
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <param name="currentControlId"></param>
        /// <returns></returns>
        public bool SynchronizeMaskState(object saperionMask, int currentControlId)
		{
            bool bSynronized = false;
            var currentMask = ToNative<IMask>(typeof (Mask), saperionMask);
            if (null != currentMask)
            {
                // The control id is resolved to a control on this mask, and that control's HWnd is
                // used for the state lookup.
                var currentControl = GetControlFromId(currentMask, currentControlId);
                if (null != currentControl)
                {
                    var stateObject = GetStateObjectViaControl(currentControl.HWnd);
                    if (null != stateObject)
                    {
                        SynchronizeMaskWithState(stateObject, currentMask);
                        bSynronized = true;
                    }
                }
            }

            return bSynronized;
		}

        /// <summary>
        /// Method <see cref="SynchronizeMaskStateByWindowHandle"/>
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <param name="hwndChildControl"></param>
        /// <returns></returns>
	    public bool SynchronizeMaskStateByWindowHandle(object saperionMask, int hwndChildControl)
	    {
            bool bSynchronized = false;
            var currentMask = ToNative<IMask>(typeof (Mask), saperionMask);
            if (null != currentMask)
            {
                // Here the caller supplies the child control's window handle directly, so no
                // control lookup is needed.
                var stateObject = GetStateObjectViaControl(hwndChildControl);
                if (null != stateObject)
                {
                    SynchronizeMaskWithState(stateObject, currentMask);
                    bSynchronized = true;
                }
            }

            return bSynchronized;
        }
	}
}
