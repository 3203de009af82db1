/*
 * Subclasses a hosted native window so that destroying it triggers cleanup. On WM_DESTROY it asks
 * the owning DmsMaskHandler to reset the parent dialog's modality and to forget this window. It
 * then calls the registered finalize helper, if there is one, and releases the handle before the
 * message goes on to base processing.
 */
using System;
using System.Windows.Forms;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Presentation {

    internal sealed class DmsNativeMaskWindow : NativeWindow, IDisposable {

        internal DmsNativeMaskWindow (DmsMaskHandler maskHandler) {
            this.MaskHandler = maskHandler;
        }

        public void Dispose () {
            Dispose (true);
            GC.SuppressFinalize (this);
        }

        protected override void WndProc (ref Message m) {
         switch (m.Msg) {
               // Cleanup must run before Dispose, because ReleaseHandle resets Handle to zero and
               // both handler calls need the live handle.
               case WinApi.WM_DESTROY:
                  this.DoMaskDestroyProcessing ();
                  this.Dispose ();
                  break;
               default:
                  break;
            }
            // Every message, WM_DESTROY included, still goes to the base so the window keeps its
            // normal processing.
            base.WndProc (ref m);
        }

        private void Dispose (bool disposing) {
            using (DmsRecorder.RecordScope (Reasons.StandardVerhalten, OpCodes.MaskHandlingModule.NativeMaskDispose, disposing.ToString ())) {
                // Only the explicit Dispose path releases the handle; the flag is recorded in
                // either case.
                if (disposing) {
                    base.ReleaseHandle ();
                }
            }
        }

        private void DoMaskDestroyProcessing () {
            using (var recorder = DmsRecorder.RecordScope (Reasons.StandardVerhalten, OpCodes.MaskHandlingModule.DoMaskDestroyProcessing, null)) {
                this.MaskHandler.ResetModalityOfParentDialog (this.Handle);
                this.MaskHandler.RemoveNativeMaskWindow (this.Handle);
                var finHelper = DmsServiceProvider.GetService<IDmsFinalizeHelper> ();
                if (finHelper != default (IDmsFinalizeHelper)) {
                    finHelper.TriggerGarbageCollection ();
                } else {
                    recorder.RecordInformation ("finalize-helper is <null>!");
                }
            }
        }

        private DmsMaskHandler MaskHandler { get; set; }

    }

}
