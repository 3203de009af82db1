/*
 * Keeps one IDmsMaskStateObject per top-level window handle in a lazily created dictionary and
 * offers it as the IDmsMaskStateHandler service. Callers create the state when a window appears
 * and fetch it by the same handle while the window lives. At the end they remove it, which also
 * disposes the object. A zero handle is never stored: create and remove only record a warning, and
 * lookup returns null for it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Presentation {
    [DmsService(typeof(IDmsMaskStateHandler))]
    public sealed class DmsMaskStateHandler : IDmsMaskStateHandler {

        private IDictionary<IntPtr, IDmsMaskStateObject> _maskStateObjects = default (IDictionary<IntPtr, IDmsMaskStateObject>);

        /// <summary>
        /// LazyInitializer creates the dictionary once, even when two threads read the property
        /// first at the same time, and every later read returns that same instance.
        /// </summary>
        private IDictionary<IntPtr, IDmsMaskStateObject> MaskStateObjects { get { return LazyInitializer.EnsureInitialized (ref _maskStateObjects, () => { return new Dictionary<IntPtr, IDmsMaskStateObject> (); }); } }

        public void CreateMaskState (IntPtr hwndTopLevel) {
            if (hwndTopLevel != IntPtr.Zero) {
                // Creating twice for the same handle replaces the old entry with a fresh, empty
                // state object, so values stored earlier are gone; the replacement is recorded.
                if (MaskStateObjects.ContainsKey (hwndTopLevel)) {
                    MaskStateObjects.Remove (hwndTopLevel);
                    DmsRecorder.RecordInformation (Reasons.Drucken, OpCodes.MaskHandlingModule.CreateMaskState, "REMOVED!");
                }
                MaskStateObjects.Add (hwndTopLevel, new DmsMaskStateObject () { Handle = hwndTopLevel });
            } else {
                DmsRecorder.RecordWarning (Reasons.Drucken, OpCodes.MaskHandlingModule.CreateMaskState, null, "HWND is <null>!");
            }
        }

        public void RemoveMaskState (IntPtr hwndTopLevelWindow) {
            if (hwndTopLevelWindow != IntPtr.Zero) {
                if (MaskStateObjects.ContainsKey (hwndTopLevelWindow)) {
                    IDmsMaskStateObject maskState = MaskStateObjects[hwndTopLevelWindow];
                    // The state is disposed before its entry is dropped, and a null entry is
                    // simply removed.
                    if (maskState != default (IDmsMaskStateObject)) {
                        maskState.Dispose ();
                    }
                    MaskStateObjects.Remove (hwndTopLevelWindow);
                } else {
                    DmsRecorder.Record (Reasons.StandardVerhalten, OpCodes.MaskHandlingModule.RemoveMaskState, null, "HWND is <zero>!");
                }
            } else {
                DmsRecorder.RecordWarning (Reasons.StandardVerhalten, OpCodes.MaskHandlingModule.RemoveMaskState, null, "HWND is <zero>!");
            }
        }

        public IDmsMaskStateObject GetMaskState (IntPtr hwndTopLevel) {
            // Stays null when the handle is zero or unknown, so callers must check the result
            // before using it.
            IDmsMaskStateObject maskState = default (IDmsMaskStateObject);
            using (var recorder = DmsRecorder.RecordScope (Reasons.StandardVerhalten, OpCodes.MaskHandlingModule.GetMaskState, hwndTopLevel.ToString ())) {
                if (hwndTopLevel != IntPtr.Zero) {
                    if (MaskStateObjects.ContainsKey (hwndTopLevel)) {
                        maskState = MaskStateObjects[hwndTopLevel];
                        recorder.RecordInformation ("mask-state for {0} FOUND!", hwndTopLevel.ToString ());
                    } else {
                        recorder.RecordInformation ("mask-state for {0} NOT found!", hwndTopLevel.ToString ());
                    }
                }
            }
            return maskState;
        }

    } // class
}
