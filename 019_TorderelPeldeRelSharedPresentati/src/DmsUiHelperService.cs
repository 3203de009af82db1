/*
 * Makes a dialog modal to the main window of another process and later undoes this. TrySetModal
 * finds the caller's main window from its process id and sets that window as the dialog's owner
 * through GWL_HWNDPARENT; the handle overload also disables the caller. The previous owner and the
 * caller go into OwnerWindowMapping, keyed by the dialog handle. That mapping is the only source
 * ResetSetModal and the FormClosing handler use to restore the owner and re-enable windows. So a
 * reset acts only on dialogs whose owner was actually changed here.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading;
using System.Runtime.ExceptionServices;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Interop.WinApi.WindowsMgt;

using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Presentation {
    public static class DmsUiHelperService {

        /// <summary>
        /// Maps a dialog handle to the pair (original owner, caller window), both taken when the
        /// owner is replaced; entries are removed when the owner is reset.
        /// </summary>
        private static ConcurrentDictionary<int, Tuple<int, IntPtr>> _ownerWindowMapping = default (ConcurrentDictionary<int, Tuple<int, IntPtr>>);
        private static ConcurrentDictionary<int, Tuple<int, IntPtr>> OwnerWindowMapping { get { return LazyInitializer.EnsureInitialized (ref _ownerWindowMapping, () => { return new ConcurrentDictionary<int, Tuple<int, IntPtr>> (); }); } }

        /// <summary>
        /// Set dialog modal of calling application.
        /// </summary>
        /// <param name="control">The control within your dialog.</param>
        /// <param name="processId">Process id of calling process.</param>
        public static void TrySetModal<TControl> (TControl control, int processId) 
        where TControl : Control
        {
            // A null control or a non-positive id does nothing. This path has no try/catch, so an
            // unknown process id throws from GetProcessById. Unlike the handle overload, it does
            // not disable the caller; the owner is restored by the FormClosing handler that
            // GetFormFromControl attaches.
            if (control != default (TControl) && processId > 0) {
                Form dialog = GetFormFromControl<Control> (control);
                IntPtr handleCaller = GetMainWindowFromProcessId (processId);
                if (dialog != null && handleCaller != IntPtr.Zero) {
                    SetDialogParent (dialog, handleCaller);
                }
            }
        }

        /// <summary>
        /// Set dialog modal of calling application.
        /// </summary>
        /// <param name="hwndDialog">Handle of your dialog.</param>
        /// <param name="processId">Process id of calling process.</param>
        public static void TrySetModal (IntPtr hwndDialog, int processId) {
            try {
                if (hwndDialog != IntPtr.Zero) {
                    // A process without a main window yields zero here, and then neither the owner
                    // nor the caller's enabled state is touched.
                    IntPtr handleCaller = GetMainWindowFromProcessId (processId);
                    if (handleCaller != IntPtr.Zero) {
                        SetDialogParent (hwndDialog, handleCaller);
                        // Disabling the caller's main window blocks input there while the dialog
                        // is open; ResetSetModal enables it again.
                        EnableTopLevelWindow (handleCaller, false);
                    }
                }
            } catch (Exception ex) {
                DmsRecorder.RecordError (OpCodes.MaskHandlingModule.TrySetModal, ex);
                // Every error is recorded, but only exceptions that
                // DmsExceptionHelper.IsSystemException accepts are rethrown; the rest are
                // swallowed.
                if (DmsExceptionHelper.IsSystemException (ex)) {
                    throw;
                }
            }
        }

        /// <summary>
        /// Reset modality of calling window.
        /// </summary>
        /// <param name="hwndDialog">Handle of dialog.</param>
        public static void ResetSetModal (IntPtr hwndDialog) {
            try {
                // The owner is restored first, which also enables the original owner, and then the
                // caller stored in the mapping is enabled. Example: dialog 0x1000, owned by
                // 0x2000, was moved under caller 0x3000, so its entry is (0x2000, 0x3000); the
                // reset sets the owner back to 0x2000, then enables 0x2000 and 0x3000.
                ResetOwnerWindowForDialog (hwndDialog);
                // Without an entry, meaning the owner was never changed, nothing is enabled.
                Tuple<int, IntPtr> entry;
                if (OwnerWindowMapping.TryRemove (hwndDialog.ToInt32 (), out entry)) {
                    IntPtr windowCaller = entry.Item2;
                    if (windowCaller != IntPtr.Zero) {
                        EnableTopLevelWindow (windowCaller, true);
                    }
                }
            } catch (Exception ex) {
                DmsRecorder.RecordError (OpCodes.MaskHandlingModule.ResetSetModal, ex);
                if (DmsExceptionHelper.IsSystemException (ex)) {
                    throw;
                }
            }
        }

        /// <summary>
        /// Find a form by control hosting.
        /// </summary>
        /// <param name="control">Control being host.</param>
        private static Form GetFormFromControl<TControl> (TControl control) 
        where TControl : Control
        {
            Form formDialog = default (Form);
            if (control != default (TControl)) {
                // A Form passed in is its own dialog; otherwise the parent chain is climbed up to
                // the first ancestor that is a Form.
                formDialog = control as Form;
                if (formDialog == default (Form)) {
                    Control parent = control;
                    while (formDialog == default (Form) && parent != default (Control) && parent.Parent != default (Control)) {
                        formDialog = parent.Parent as Form;
                        parent = parent.Parent;
                    }
                }
                if (formDialog == null) {
                    // FindForm is the fallback when the climb found no Form.
                    formDialog = control.FindForm ();
                }
                if (formDialog != null) {
                    // Every call adds another subscription, so calling TrySetModal twice for one
                    // form runs the owner reset twice when the form closes.
                    formDialog.FormClosing += OnParentFormClosing;
                }
            }
            return formDialog;
        }

        /// <summary>
        /// Retrieving the main window's handle from process-id of calling process.
        /// </summary>
        /// <param name="processId"></param>
        /// <returns></returns>
        private static IntPtr GetMainWindowFromProcessId (int processId) {
            IntPtr handleCaller = IntPtr.Zero;
            if (processId > 0) {
                // GetProcessById throws ArgumentException for a process that isn't running.
                // Refresh drops cached process data so MainWindowHandle is read fresh; it is zero
                // when the process has no main window.
                using (var currentProcess = Process.GetProcessById (processId)) {
                    currentProcess.Refresh ();
                    handleCaller = currentProcess.MainWindowHandle;
                }
            }
            return handleCaller;
        }

        /// <summary>
        /// Setting the given form modal to the calling window.
        /// </summary>
        /// <param name="formDialog">Modal Form</param>
        /// <param name="handleCaller">The caller window.</param>
        private static void SetDialogParent (Form formDialog, IntPtr handleCaller) {
            if (formDialog != null && handleCaller != IntPtr.Zero) {
                try {
                    // With GWL_HWNDPARENT the value read is the current owner, which is kept so it
                    // can be written back later.
                    IntPtr originalOwner = Windowing.GetWindowLong (formDialog.Handle, Windowing.GetWindowLongFlag.GWL_HWNDPARENT);
                    // When the caller already owns the dialog, nothing changes and no entry is
                    // made, so a later reset finds nothing to restore.
                    if (originalOwner != handleCaller) {
                        #pragma warning disable 0618
                        Windowing.SetWindowLong (formDialog.Handle, Windowing.GetWindowLongFlag.GWL_HWNDPARENT, handleCaller.ToInt32 ());
                        #pragma warning restore 0618
                        // The update lambda ignores the old tuple, so registering the same dialog
                        // again overwrites the recorded original owner with the current one.
                        OwnerWindowMapping.AddOrUpdate (formDialog.Handle.ToInt32 (), new Tuple<Int32, IntPtr> (originalOwner.ToInt32 (), handleCaller), (key, value) => new Tuple<int, IntPtr> (originalOwner.ToInt32 (), handleCaller));
                    }
                } catch (Exception ex) {
                    DmsRecorder.RecordError (OpCodes.MaskHandlingModule.SetDialogParent, ex);
                    if (DmsExceptionHelper.IsSystemException (ex)) {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Setting the given dialog modal to the calling window.
        /// </summary>
        /// <param name="hwndDialog">Handle of the modal dialog.</param>
        /// <param name="handleCaller">The caller window.</param>
        private static void SetDialogParent (IntPtr hwndDialog, IntPtr handleCaller) {
            if (hwndDialog != IntPtr.Zero && handleCaller != IntPtr.Zero) {
                try {
                    IntPtr originalOwner = Windowing.GetWindowLong (hwndDialog, Windowing.GetWindowLongFlag.GWL_HWNDPARENT);
                    if (originalOwner != handleCaller) {
                        #pragma warning disable 0618
                        Windowing.SetWindowLong (hwndDialog, Windowing.GetWindowLongFlag.GWL_HWNDPARENT, handleCaller.ToInt32 ());
                        #pragma warning restore 0618
                        // Same bookkeeping as the Form overload, keyed by the raw dialog handle.
                        OwnerWindowMapping.AddOrUpdate (hwndDialog.ToInt32 (), new Tuple<Int32, IntPtr> (originalOwner.ToInt32 (), handleCaller), (key, value) => new Tuple<int, IntPtr> (originalOwner.ToInt32 (), handleCaller));
                    }
                } catch (Exception ex) {
                    DmsRecorder.RecordError (OpCodes.MaskHandlingModule.SetDialogParent, ex);
                    if (DmsExceptionHelper.IsSystemException (ex)) {
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Enable or disable modal of owner, topmost window.
        /// </summary>
        /// <param name="callersHandle">Calling process' window-handle.</param>
        /// <param name="enable">True: enabling, otherwise: disabling.</param>
        private static void EnableTopLevelWindow (IntPtr callersHandle, bool enable) {
            // Convert.ToInt32 turns true into 1 and false into 0, the flag EnableWindow takes.
            Windowing.EnableWindow (callersHandle, Convert.ToInt32 (enable));
        }

        /// <summary>
        /// Resets the original owner of the dialog.
        /// </summary>
        /// <param name="hwndDialog">HWND of the dialog.</param>
        private static void ResetOwnerWindowForDialog (IntPtr hwndDialog) {
            try {
                if (hwndDialog != IntPtr.Zero) {
                    if (OwnerWindowMapping.ContainsKey (hwndDialog.ToInt32 ())) {
                        // Item1 is the owner the dialog had before SetDialogParent. Writing it
                        // back through GWL_HWNDPARENT undoes the change, and that owner is then
                        // enabled.
                        Int32 handleOwner = OwnerWindowMapping[hwndDialog.ToInt32 ()].Item1;
#pragma warning disable 0618
                        Windowing.SetWindowLong (hwndDialog, Windowing.GetWindowLongFlag.GWL_HWNDPARENT, handleOwner);
#pragma warning restore 0618
                        Windowing.EnableWindow (new IntPtr (handleOwner), Convert.ToInt32 (true));
                    }
                }
            } catch (Exception ex) {
                DmsRecorder.RecordError (OpCodes.MaskHandlingModule.ResetOwnerWindowForDialog, ex);
                if (DmsExceptionHelper.IsSystemException (ex)) {
                    throw;
                }
            }
        }

        private static void OnParentFormClosing (Object sender, FormClosingEventArgs formArgs) {
            Form formDialog = sender as Form;
            try {
                // IsHandleCreated is checked first, because reading Handle on a form without one
                // would create a new window. Errors are swallowed so the reset can't throw out of
                // the closing event.
                if (formDialog != null && formDialog.IsHandleCreated) {
                    ResetOwnerWindowForDialog (formDialog.Handle);
                    Tuple<int, IntPtr> removed;
                    OwnerWindowMapping.TryRemove (formDialog.Handle.ToInt32 (), out removed);
                }
            } catch { }
        }

    } // class

}
