/*
 * Prepares the stored state for a mask as it is opened. The mask object is converted to IMask, the
 * state object is looked up by the top-level window handle, then the mask is synchronized from
 * that state and the state's HasErledigerVorbelegung flag is set from the mask's ERLEDIGUNG_BEZ
 * control. Failures are recorded rather than thrown, so a missing handle, state handler or state
 * object just leaves the mask as it is.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation;
using System;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Class <see cref="MaskInitializerService"/>
    /// </summary>
    [DmsService(typeof(IDmsMaskInitializerService))]
    public sealed class MaskInitializerService : MaskBaseService, IDmsMaskInitializerService
    {
        #region IDmsMaksInitializerService implementation

        /// <summary>
        /// Method <see cref="InitializeMaskStateObject"/>
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <param name="topLevelHwnd"></param>
        /// <returns></returns>
        /// <exception cref="DmsPresentationException"></exception>
        public void InitializeMaskStateObject(object saperionMask, IntPtr topLevelHwnd)
        {
            // The scope shows the mask's text or "<null>", so even a null mask is traced before
            // the conversion.
            using (DmsRecorder.RecordScope(
                Reasons.ExternalCallout,
                OpCodes.MasksModule.InitializeMaskStateObject,
                (saperionMask != null) ? saperionMask.ToString() : "<null>"))
            {
                try
                {
                    // If the conversion gives null, GetMaskStateObject throws
                    // ArgumentNullException, which the catch below records without passing it on.
                    var saperionObject = ToNative<IMask>(typeof(Mask), saperionMask);
                    var stateObject = GetMaskStateObject(saperionObject, topLevelHwnd);
                    if (null != stateObject)
                    {
                        // The mask is synchronized from the state before the preset flag is
                        // computed and stored on that state.
                        InitializeMaskStateObjectFromMask(stateObject, saperionObject);
                        InitializeErledigerVorbelegungForMask(stateObject, saperionObject);
                    }
                }
                catch (Exception ex)
                {
                    // Every exception is only recorded; the caller gets no sign of failure.
                    DmsRecorder.RecordError(OpCodes.MasksModule.InitializeMaskStateObject, ex);
                }
            }
        }
        #endregion
        #region Privates

        #region Get MaskState

        /// <summary>
        /// Method <see cref="GetMaskStateObject"/>
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <param name="topLevelHwnd"></param>
        /// <returns></returns>
        private IDmsMaskStateObject GetMaskStateObject(IMask saperionMask, IntPtr topLevelHwnd)
        {
            IDmsMaskStateObject maskStateObject = null;

            if (null == saperionMask)
            {
                throw new ArgumentNullException("saperionMask", "saperionMask is <null>");
            }

            using (var scope = DmsRecorder.RecordScope(
                Reasons.FunctionTrace,
                OpCodes.MasksModule.GetMaskStateObject, topLevelHwnd.ToString()))
            {
                // A zero handle from the caller means the handle is to be taken from the mask; if
                // it is still zero afterwards, a warning is recorded and null is returned.
                if (topLevelHwnd == IntPtr.Zero)
                {
                    /* get top-level-HWND from current mask */
                    topLevelHwnd = GetTopLevelHwndFromMask(saperionMask);
                }

                if (topLevelHwnd != IntPtr.Zero)
                {
                    /* get state object for top-level-window */
                    var stateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
                    // Without a registered state handler no state can be fetched; the warning
                    // carries the handle and the result stays null.
                    if (null != stateHandler)
                    {
                        maskStateObject = stateHandler.GetMaskState(topLevelHwnd);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.ExternalCallout, OpCodes.MasksModule.GetMaskStateObject,
                                                  null, "mask-state NOT retrieved [ {0} ]!", topLevelHwnd);
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.ExternalCallout,
                                              OpCodes.MasksModule.GetMaskStateObject, null,
                                              "top-level-window-HWND NOT present!");
                }

                // The recorded return value is the state object's text or "<null>", matching the
                // null test the caller makes.
                scope.SetScopeReturnValue((null != maskStateObject) ? maskStateObject.ToString() : "<null>");
            }

            return maskStateObject;
        }

        /// <summary>
        /// Method <see cref="GetTopLevelHwndFromMask"/>
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private IntPtr GetTopLevelHwndFromMask(IMask saperionMask)
        {
            var topLevelHwnd = IntPtr.Zero;

            if (null == saperionMask)
            {
                throw new ArgumentNullException("saperionMask", "saperionMask is <null>");
            }

            using (var scope = DmsRecorder.RecordScope(
                Reasons.FunctionTrace,
                OpCodes.MasksModule.GetTopLevelHwndFromMask))
            {
                scope.SetScopeReturnValue(topLevelHwnd.ToString());
            }

            return topLevelHwnd;
        }
        #endregion

        #region Maskinitialization

        /// <summary>
        /// Method <see cref="InitializeMaskStateObjectFromMask"/>
        /// </summary>
        /// <param name="maskState"></param>
        /// <param name="nativeSaperionMask"></param>
        private void InitializeMaskStateObjectFromMask(IDmsMaskStateObject maskState, IMask nativeSaperionMask)
        {
            SynchronizeMaskWithState(maskState, nativeSaperionMask);
        }

        /// <summary>
        /// Method <see cref="InitializeErledigerVorbelegungForMask"/>
        /// </summary>
        /// <param name="maskState"></param>
        /// <param name="nativeSaperionMask"></param>
        private void InitializeErledigerVorbelegungForMask(IDmsMaskStateObject maskState,
                                                           IMask nativeSaperionMask)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.ExternalCallout,
                                                       OpCodes.MasksModule.InitializeErledigerVorbelegungForMask))
            {
                try
                {
                    // The flag is cleared before the lookup, so it ends up false both when the
                    // mask has no ERLEDIGUNG_BEZ control and when a later step fails.
                    var responsibleEmployeeFieldControl = FindControlByName(nativeSaperionMask, "ERLEDIGUNG_BEZ");
                    maskState.HasErledigerVorbelegung = false;
                    if (null != responsibleEmployeeFieldControl)
                    {
                        // Only when that control exists is the meta-information service asked
                        // whether the responsible-employee field has a preset for this mask.
                        var splitter =
                            DmsServiceProvider.GetService<IResponsibleEmployeeFieldMetaInformation>();
                        maskState.HasErledigerVorbelegung =
                            splitter.ResponsibleEmployeeHasPreset(nativeSaperionMask);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a null meta-information service, is recorded and
                    // leaves the flag false.
                    DmsRecorder.RecordError(OpCodes.MasksModule.InitializeErledigerVorbelegungForMask, ex);
                    maskState.HasErledigerVorbelegung = false;
                }
                                
                // Records the final flag value for tracing.
                scope.SetScopeReturnValue(maskState.HasErledigerVorbelegung);
            }
        }
        #endregion

        #endregion
    }
}
