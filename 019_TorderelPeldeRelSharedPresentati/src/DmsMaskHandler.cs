/*
 * Subclasses the windows of an archive input form and makes the form's top-level window modal
 * towards the process that opened it, then runs the form's setup strategies. Init is the entry
 * point. It subclasses the child control's direct parent, finds the top-level popup window (parent
 * chain, then title, then foreground window) and marks it initialized. It then creates the
 * window's state object and applies modality from the mask's context container. Last, it runs the
 * three strategies in fixed order and deletes that context container. NativeWindows and
 * InitializationContainer are lazily created dictionaries keyed by window handle, shared by every
 * call.
 */
#region Using Directives

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

#endregion

namespace Torderel.PeldeRel.Shared.Presentation
{
    /// <summary>
    /// Handles the windows masks of saperion, which lead to
    /// subclassing of their windows, in order to control their
    /// modality and to inject some global mask-behavior.
    /// </summary>
    [DmsService(typeof(IDmsMaskHandler))]
    public sealed class DmsMaskHandler : IDmsMaskHandler
    {
        #region Private Fields

        /// <summary>
        /// Container for all native windows that have been
        /// subclassed to control window messages.
        /// </summary>
        private IDictionary<IntPtr, DmsNativeMaskWindow> _nativeMaskWindows;

        /// <summary>
        /// Initialization strategies.
        /// </summary>
        private IEnumerable<Action<Object, Int32>> _initializationActions;

        /// <summary>
        /// Holds all handles of Saperion-Masks that have been initialized.
        /// ConcurrencyEnum: Writer
        /// </summary>
        private IDictionary<IntPtr, String> _initializationContainer;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the mask handler with the given saperion mask.
        /// </summary>
        /// <param name="saperionMask">Saperion mask to handle.</param>
        /// <param name="hwndChildControl">Control handle that resides on the top-level window.</param>
        /// <param name="windowTitle">Window title.</param>
        public void Init(Object saperionMask, Int32 hwndChildControl, String windowTitle)
        {
            // The scope logs the child handle as eight hex digits plus the title. Everything
            // inside runs under one try, so a failure is recorded and no exception leaves Init.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.MaskHandling, OpCodes.MaskHandlingModule.MaskHandlerInit, "{0:X08} | {1}", hwndChildControl, windowTitle))
            {
                try
                {
                    // The container is only the direct parent of the child control, not
                    // necessarily the top-level window. A zero result, for example for
                    // hwndChildControl 0, skips subclassing.
                    IntPtr containerWindow = this.GetContainerWindow(new IntPtr(hwndChildControl));
                    if(containerWindow != IntPtr.Zero)
                    {
                        // Subclassing happens before and independently of the top-level lookup, so
                        // it still takes place when no top-level window is found below.
                        this.SubclassNativeMask(containerWindow);
                    }

                    // Lookup falls back from the parent chain to the window title to the current
                    // foreground window. When the first two fail, the handle may belong to a
                    // window that is not an ancestor of the control.
                    IntPtr topLevelHwnd = GetTopLevelWindow(hwndChildControl, windowTitle);
                    if(topLevelHwnd != IntPtr.Zero)
                    {
                        // track intialization
                        TrackMaskAsInitialized(topLevelHwnd);

                        // Tracking happens before the state object is created, so the handle
                        // counts as initialized even if a later step throws. The state object is
                        // keyed by the same top-level handle that tracking stored.
                        this.InitializeMaskStateObject(topLevelHwnd, saperionMask);

                        // Modality must be set before PerformMaskInitialization, because that
                        // method deletes the mask's context container at its end and this step
                        // reads it. A null mask makes GetContextContainer throw, which jumps to
                        // the catch and skips the strategies entirely.
                        this.SetDmsDialogModality(topLevelHwnd, saperionMask);
                    }
                    else
                    {
                        scope.RecordInformation("TOP-LEVEL-window NOT found! ({0:X8} | {1})", hwndChildControl, windowTitle);
                    }

                    // The strategies run even when no top-level window was found. They receive the
                    // raw child handle, not the resolved window.
                    PerformMaskInitialization(saperionMask, hwndChildControl);
                }
                catch(Exception ex)
                {
                    // Errors are only recorded here. The caller never sees an exception from Init.
                    DmsRecorder.RecordError(OpCodes.MaskHandlingModule.MaskHandlerInit, ex);
                }
            }
        }

        /// <summary>
        /// Gets the top-level window handle via any child control window handle given.
        /// </summary>
        /// <param name="hwndChildControl">Child control window handle.</param>
        /// <param name="windowTitle">Window title.</param>
        /// <returns>Returns top-level window handle.</returns>
        public IntPtr GetViaChildControl(Int32 hwndChildControl, String windowTitle)
        {
            // Starting at zero means a failed traversal returns IntPtr.Zero, which every caller
            // treats as "not found".
            IntPtr hwndWindow = IntPtr.Zero;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.WindowHierarchy,
                OpCodes.MaskHandlingModule.GetViaChildControl,
                "{0:X8} | {1}",
                hwndChildControl, windowTitle)
                )
            {
                // Example: for a button inside a panel inside a popup dialog, the walk starts at
                // the panel. The panel lacks WS_POPUP, so the walk moves on to the dialog, which
                // has it and is returned.
                IntPtr hwndParent = TraverseWindowsHierarchyToTopLevel(new IntPtr(hwndChildControl));
                if(hwndParent != IntPtr.Zero)
                {
                    hwndWindow = hwndParent;
                }
                else
                {
                    scope.RecordInformation("NO top-level-window!");
                }

                // record window handle
                scope.SetScopeReturnValue(String.Format(CultureInfo.CurrentCulture, "{0:X8}", hwndWindow));
            }

            return hwndWindow;
        }

        /// <summary>
        /// Checks, whether the mask with given control handle has a state assigned and is initialized.
        /// </summary>
        /// <param name="hwndChildControl">Control handle of the mask.</param>
        /// <returns>Returns true, if mask is initialized, otherwise false.</returns>
        public Boolean IsMaskInitialized(Int32 hwndChildControl)
        {
            Boolean isInit = false;
            // Zero and negative handles are rejected up front. They are recorded as an error and
            // reported as not initialized.
            if(hwndChildControl > 0)
            {
                // A null title makes GetViaWindowTitle return zero at once, so only the parent
                // chain and then the foreground window are tried.
                IntPtr hwndWindow = this.GetTopLevelWindow(hwndChildControl, null);
                // TrackMaskAsInitialized never stores IntPtr.Zero, so an unresolved window always
                // yields false here.
                isInit = InitializationContainer.ContainsKey(hwndWindow);
                DmsRecorder.Record(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.IsMaskInitialized, "mask-init = {0}", isInit);
            }
            else
            {
                DmsRecorder.RecordError(OpCodes.MaskHandlingModule.IsMaskInitialized, "NO valid control-HWND");
            }

            return isInit;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Resets the native mask and removes it from the saperion-object.
        /// </summary>
        /// <param name="hwnd">Window handle of the native mask.</param>
        internal void RemoveNativeMaskWindow(IntPtr hwnd)
        {
            // Only handles added by SubclassNativeMask are in NativeWindows. An unknown handle is
            // ignored, and no state object is removed for it.
            if(NativeWindows.ContainsKey(hwnd))
            {
                // The entry is removed before the state object, and the state lookup walks up from
                // this handle to its popup ancestor.
                NativeWindows.Remove(hwnd);

                // destroy state-object of mask
                this.RemoveMaskStateObject(hwnd);
            }
        }

        /// <summary>
        /// Resets the modality of the parent window of this control.
        /// </summary>
        /// <param name="hwndControl">The control (window).</param>
        internal void ResetModalityOfParentDialog(IntPtr hwndControl)
        {
            try
            {
                // The control handle is walked up to its popup ancestor. Title lookup is skipped
                // by passing null.
                IntPtr topLevelWindow = GetViaChildControl(hwndControl.ToInt32(), null);
                if(topLevelWindow != IntPtr.Zero)
                {
                    // Nothing is reset when the control has no popup ancestor.
                    DmsUiHelperService.ResetSetModal(topLevelWindow);
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.MaskHandlingModule.ResetModalityOfParentDialog, ex);
                // Only exceptions that DmsExceptionHelper reports as system exceptions are
                // rethrown, with the original stack trace. All others are recorded and swallowed.
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Container for all native windows that have been
        /// subclassed to control window messages.
        /// </summary>
        private IDictionary<IntPtr, DmsNativeMaskWindow> NativeWindows
        {
            get
            {
                // Created on first access without locking. The keys are the container window
                // handles passed to SubclassNativeMask.
                if(_nativeMaskWindows == null)
                {
                    _nativeMaskWindows = new Dictionary<IntPtr, DmsNativeMaskWindow>();
                }

                return _nativeMaskWindows;
            }
        }

        /// <summary>
        /// <para>Gets the container holding the information, whether masks from Saperion have been initialized.</para>
        /// <para>Concurrency: read/write</para>
        /// </summary>
        private IDictionary<IntPtr, String> InitializationContainer
        {
            get
            {
                // The outer null check skips the call once the field is set. If several threads
                // reach EnsureInitialized at once, only one dictionary is stored and all of them
                // get that one.
                if(_initializationContainer == null)
                {
                    _initializationContainer = LazyInitializer.EnsureInitialized(
                        ref _initializationContainer,
                        () => new Dictionary<IntPtr, String>());
                }

                return _initializationContainer;
            }
        }

        /// <summary>
        /// Gets the list of initialization actions.
        /// </summary>
        private IEnumerable<Action<Object, Int32>> InitializationActions
        {
            get
            {
                if(_initializationActions == null)
                {
                    // List order is execution order in PerformMaskInitialization: external
                    // information, then responsible employee, then missing-value correction last.
                    // The method groups are bound to this instance, and the list is built once per
                    // handler.
                    _initializationActions = LazyInitializer.EnsureInitialized(ref _initializationActions,
                        () => new List<Action<Object, Int32>>()
                        {
                            this.InitializeMaskWithExternalInformation,
                            this.InitializeResponsibleEmployeeSemantik,
                            this.InitializeMaskCorrection,
                        });
                }

                return _initializationActions;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the window-handle of the top-level window, which is the parent
        /// of the given child control.
        /// </summary>
        /// <param name="hwndChildControl">Handle of the child control.</param>
        /// <param name="windowTitle">Window title.</param>
        /// <returns>Returns the top-level window handle.</returns>
        private IntPtr GetTopLevelWindow(Int32 hwndChildControl, String windowTitle)
        {
            IntPtr hwndTopLevelWindow;
            using (DmsRecorder.RecordScope(
                Reasons.MaskHandling,
                OpCodes.MaskHandlingModule.GetTopLevelWindow,
                "{0:X8} | {1}",
                hwndChildControl, windowTitle))
            {
                // obtain parent hwnd
                hwndTopLevelWindow = this.GetViaChildControl(hwndChildControl, windowTitle);
                // The title is tried only when the parent chain yields no popup ancestor.
                if(hwndTopLevelWindow == IntPtr.Zero)
                {
                    // try window title
                    hwndTopLevelWindow = this.GetViaWindowTitle(windowTitle);
                }
                // The foreground window is the last resort and is accepted only if it has
                // WS_POPUP. It need not be related to hwndChildControl at all.
                if(hwndTopLevelWindow == IntPtr.Zero)
                {
                    // try foreground window
                    hwndTopLevelWindow = this.GetViaForegroundWindow();
                }
            }

            // IntPtr.Zero when all three lookups fail.
            return hwndTopLevelWindow;
        }

        /// <summary>
        /// Gets the active foreground window handle.
        /// </summary>
        /// <returns>Returns the window handle of the active foreground window.</returns>
        private IntPtr GetViaForegroundWindow()
        {
            IntPtr hwndWindow = IntPtr.Zero;

            // The try turns any interop failure into a recorded error and a zero result.
            try
            {
                IntPtr hwndForeground = WinApi.GetForegroundWindow();
                if(hwndForeground != IntPtr.Zero)
                {
                    // A foreground window without WS_POPUP is rejected, and only a warning is
                    // recorded.
                    if(this.CheckWindowStyle(hwndForeground, (UInt32)WindowStyles.WS_POPUP))
                    {
                        hwndWindow = hwndForeground;
                        DmsRecorder.Record(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.GetViaForegroundWindow, "WS_POPUP found!");
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.GetViaForegroundWindow, null,  "foreground-window NOT WS_POPUP");
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.GetViaForegroundWindow, null,  "NO foreground-window");
                }
            }
            catch(Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.MaskHandlingModule.GetViaForegroundWindow, ex);
            }

            return hwndWindow;
        }

        /// <summary>
        /// Checks whether the given window has the given window style applied.
        /// </summary>
        /// <param name="hwnd">Window handle of the window to check.</param>
        /// <param name="windowStyleToCheck">The window style to check.</param>
        /// <returns>true if window has style applied, otherwise false.</returns>
        private Boolean CheckWindowStyle(IntPtr hwnd, UInt32 windowStyleToCheck)
        {
            Boolean foundExpectedStyle = false;
            // A zero handle or a zero style short-circuits to false, so asking for no style never
            // matches.
            if(hwnd != IntPtr.Zero && windowStyleToCheck != 0)
            {
                // A style value of 0, which GetWindowLong also returns on failure such as an
                // invalid handle, is treated as "no styles". It yields false with a warning.
                UInt32 styles = WinApi.GetWindowLong(hwnd, (Int32)WindowLongValues.GWL_STYLE);
                if(styles != 0)
                {
                    // All requested bits must be set. With styles 0x3, checking 0x1 gives 0x1 ==
                    // 0x1, so true; checking 0x5 gives 0x1 != 0x5, so false.
                    if((styles & windowStyleToCheck) == windowStyleToCheck)
                    {
                        foundExpectedStyle = true;
                        DmsRecorder.RecordInformation(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.CheckWindowStyle, "SUCCESS: window-style set!");
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.CheckWindowStyle, "FAIL: window-style NOT set!");
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.CheckWindowStyle, null,  "NO window-styles");
                }
            }

            return foundExpectedStyle;
        }

        /// <summary>
        /// Travers up the hierarchy of windows until top-level window is found.
        /// </summary>
        /// <param name="hwndChildControl">Hwnd of window or control to analyze.</param>
        /// <returns>Returns hwnd of top-level window or IntPtr.Zero, if not found.</returns>
        private IntPtr TraverseWindowsHierarchyToTopLevel(IntPtr hwndChildControl)
        {
            // A zero input returns zero without any window call.
            IntPtr hwndToplevel = IntPtr.Zero;
            if(hwndChildControl != IntPtr.Zero)
            {
                // The search starts at the parent, so the given handle itself is checked only when
                // it has no parent.
                IntPtr hwndParent = WinApi.GetParent(hwndChildControl);
                // A parent equal to the child is treated as no parent, which stops the recursion
                // from looping on that handle.
                if(hwndParent != IntPtr.Zero && hwndParent != hwndChildControl)
                {
                    // The first ancestor with WS_POPUP wins, even if windows further up also have
                    // it.
                    if(this.CheckWindowStyle(hwndParent, (UInt32)WindowStyles.WS_POPUP))
                    {
                        hwndToplevel = hwndParent;
                    }
                    else
                    {
                        // Recursion depth equals the number of non-popup ancestors passed on the
                        // way up.
                        hwndToplevel = this.TraverseWindowsHierarchyToTopLevel(hwndParent);
                    }
                }
                else
                {
                    // At the root of the chain the window itself is checked. A root without
                    // WS_POPUP means no top-level window, and zero is returned.
                    if(this.CheckWindowStyle(hwndChildControl, (UInt32)WindowStyles.WS_POPUP))
                    {
                        // itself is top-level
                        hwndToplevel = hwndChildControl;
                    }
                    else
                    {
                        hwndToplevel = IntPtr.Zero;
                    }
                }
            }

            return hwndToplevel;
        }

        /// <summary>
        /// Gets the top-level window via window title.
        /// </summary>
        /// <param name="windowTitle">Window title to use for finding the window.</param>
        /// <returns>Returns top-level window handle, or IntPtr.Zero, if not found.</returns>
        private IntPtr GetViaWindowTitle(String windowTitle)
        {
            IntPtr hwndWindow = IntPtr.Zero;
            // The title itself is used as the scope's log message.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.GetViaWindowTitle, windowTitle))
            {
                // Null or empty titles skip the lookup and return zero.
                if(!String.IsNullOrEmpty(windowTitle))
                {
                    // FindWindow with a null class matches top-level windows by exact title alone,
                    // with no class filter.
                    IntPtr hwndFound = WinApi.FindWindow(null, windowTitle);
                    // A window found by title is accepted only if it has WS_POPUP. Otherwise zero
                    // is returned and the reason is logged.
                    if(hwndFound != IntPtr.Zero)
                    {
                        // check for popup
                        if(CheckWindowStyle(hwndFound, (UInt32)WindowStyles.WS_POPUP))
                        {
                            // found top-level window
                            hwndWindow = hwndFound;
                            scope.RecordInformation("FOUND via title!");
                        }
                        else
                        {
                            scope.RecordInformation("NO WS_POPUP set!");
                        }
                    }
                    else
                    {
                        scope.RecordInformation("window NOT FOUND (via title)!");
                    }
                }

                // record return value
                scope.SetScopeReturnValue(String.Format(CultureInfo.CurrentCulture, "{0:X8}", hwndWindow));
            }

            return hwndWindow;
        }

        /// <summary>
        /// Subclasses the native mask, which means that windows messages can get
        /// intercepted for more control and special behavior.
        /// </summary>
        /// <param name="topLevelHwnd">Window handle of the native mask.</param>
        private void SubclassNativeMask(IntPtr topLevelHwnd)
        {
            // Init passes the child control's direct parent here, and that handle becomes the key
            // in NativeWindows.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.MaskHandling, OpCodes.MaskHandlingModule.SubclassNativeMask, "{0:X8}", topLevelHwnd))
            {
                try
                {
                    if(NativeWindows.ContainsKey(topLevelHwnd))
                    {
                        scope.RecordInformation("already subclassed...");
                        return;
                    }

                    // create and assign native window
                    DmsNativeMaskWindow nativeMaskWindow = new DmsNativeMaskWindow(this);
                    // AssignHandle routes the window's messages through the DmsNativeMaskWindow,
                    // which holds this handler so it can call back into it.
                    nativeMaskWindow.AssignHandle(topLevelHwnd);

                    // add to container
                    NativeWindows.Add(topLevelHwnd, nativeMaskWindow);

                    scope.RecordInformation("subclass done...");
                }
                catch(Exception ex)
                {
                    // If the handle is already in NativeWindows, subclassing is skipped above. Errors
                    // are only recorded and any earlier entry stays in place.
                    DmsRecorder.RecordError(OpCodes.MaskHandlingModule.SubclassNativeMask, ex);
                }
            }
        }


        /// <summary>
        /// Gets the container window.
        /// </summary>
        /// <param name="hwndChildControl">The control-hwnd.</param>
        /// <returns>Returns the parent-hwnd of the child-control handle.</returns>
        private IntPtr GetContainerWindow(IntPtr hwndChildControl)
        {
            IntPtr hwndWindow = IntPtr.Zero;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.GetContainerWindow, "{0:X8}", hwndChildControl))
            {
                // Only one level is walked, unlike TraverseWindowsHierarchyToTopLevel. GetParent
                // may itself return zero, which makes Init skip subclassing.
                if(hwndChildControl != IntPtr.Zero)
                {
                    hwndWindow = WinApi.GetParent(hwndChildControl);
                }
                else
                {
                    scope.RecordInformation("passed hwndChildControl is <null>!");
                }

                // record window handle
                scope.SetScopeReturnValue(String.Format(CultureInfo.CurrentCulture, "{0:X8}", hwndWindow));
            }

            return hwndWindow;
        }

        /// <summary>
        /// Initializes the mask state object.
        /// </summary>
        /// <param name="topLevelHwnd">The top-level hwnd to add the object to it.</param>
        /// <param name="saperionMask">Necessary later to retrieve more details from mask handler factory.</param>
        private void InitializeMaskStateObject(IntPtr topLevelHwnd, Object saperionMask)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.InitializeMaskStateObject, "{0:X8}", topLevelHwnd))
            {
                // Without a registered state handler, neither the state nor its data is created;
                // the step is only logged.
                IDmsMaskStateHandler maskStateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
                if(maskStateHandler != null)
                {
                    // initialize mask-state container first, so that it can be filled with data
                    maskStateHandler.CreateMaskState(topLevelHwnd);

                    InitializeMaskStateObjectFromMask(topLevelHwnd, saperionMask);
                }
                else
                {
                    scope.RecordInformation("mask-state-handler is <null>!");
                }
            }
        }

        /// <summary>
        /// Initializes the mask state object from mask.
        /// </summary>
        /// <param name="topLevelHwnd">The top-level window to store the initialized state-object to, based on the saperion mask.</param>
        /// <param name="saperionMask">The saperion mask.</param>
        private void InitializeMaskStateObjectFromMask(IntPtr topLevelHwnd, Object saperionMask)
        {
            // The handle is logged in decimal via ToInt32, unlike the hex format used by the other
            // scopes. A null mask is logged as <null>.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.InitializeMaskStateObjectFromMask, "{0} | {1}", topLevelHwnd.ToInt32(), saperionMask != null ? saperionMask.ToString() : "<null>"))
            {
                IDmsMaskInitializerService maskInitializer = DmsServiceProvider.GetService<IDmsMaskInitializerService>();
                if(maskInitializer != null)
                {
                    // The initializer takes the mask first and the handle second, the reverse of
                    // this method's parameter order.
                    maskInitializer.InitializeMaskStateObject(saperionMask, topLevelHwnd);
                    scope.RecordInformation("mask-state-object INITIALIZED!");
                }
                else
                {
                    // A missing initializer leaves the state created by CreateMaskState unfilled
                    // and records a warning.
                    DmsRecorder.RecordWarning(Reasons.MaskHandling, OpCodes.MaskHandlingModule.InitializeMaskStateObjectFromMask, null,  "mask-initializer-service is <null>!");
                }
            }
        }

        /// <summary>
        /// Initializes the mask correction.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <param name="hwndChildControl">The window-handle for the child-control.</param>
        private void InitializeMaskCorrection(Object saperionMask, Int32 hwndChildControl)
        {
            // The scope logs only whether a mask is present, plus the handle if positive or
            // "invalid" otherwise.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.WindowHierarchy,
                OpCodes.MaskHandlingModule.InitializeMaskCorrection, "{0} | {1}", 
                saperionMask != null ? "Mask OK" : "<null>", hwndChildControl > 0 ? hwndChildControl.ToString(CultureInfo.CurrentCulture) : "invalid"))
            {
                try
                {
                    // The strategy is looked up by name on every run. As the last entry in
                    // InitializationActions, it runs after the other two strategies have had their
                    // turn.
                    IDmsMaskInitializationStrategy strategy = DmsServiceProvider.GetService<IDmsMaskInitializationStrategy>("InitializeMissingValues");
                    if(strategy != null)
                    {
                        strategy.Execute(saperionMask, hwndChildControl);
                    }
                    else
                    {
                        scope.RecordInformation("ERROR: could NOT get strategy '{0}'!", "InitializeMissingValues");
                    }
                }
                catch(Exception ex)
                {
                    // Errors are recorded and swallowed, so PerformMaskInitialization still goes
                    // on to delete the context container.
                    DmsRecorder.RecordError(OpCodes.MaskHandlingModule.InitializeMaskCorrection, ex);
                }
            }
        }

        /// <summary>
        /// Removes the mask state object.
        /// </summary>
        /// <param name="hwndControl">The window-handle of the control.</param>		
        private void RemoveMaskStateObject(IntPtr hwndControl)
        {
            // The scope reuses the InitializeMaskStateObject op code.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.WindowHierarchy,
                OpCodes.MaskHandlingModule.InitializeMaskStateObject, "Control: {0:X8}",
                hwndControl))
            {
                // State is keyed by top-level window, so a handle that is not itself a popup is
                // first walked up to its popup ancestor. With no such ancestor, RemoveMaskState
                // receives IntPtr.Zero.
                IntPtr topLevelHwnd = this.CheckWindowStyle(hwndControl, (UInt32)WindowStyles.WS_POPUP)
                    ? hwndControl
                    : this.GetViaChildControl(hwndControl.ToInt32(), null);
                InitializationContainer.Remove(topLevelHwnd);
                IDmsMaskStateHandler maskStateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
                if(maskStateHandler != null)
                {
                    maskStateHandler.RemoveMaskState(topLevelHwnd);
                }
                else
                {
                    scope.RecordInformation("mask-state-handler is <null>!");
                }
            }
        }

        /// <summary>
        /// <para>Performs mask initialization after the mask is fully initialized and loaded into the environment.</para>
        /// <para>Strategies are executed in order given in the queue. The masks only gets corrected as the last step, after
        /// any other information has been provided and bound.</para>
        /// <para>Attention: do not change order of strategies.</para>
        /// </summary>
        /// <param name="saperionMask">The saperion mask to handle.</param>
        /// <param name="hwndChildControl">Window-handle of the child-control.</param>
        private void PerformMaskInitialization(Object saperionMask, Int32 hwndChildControl)
        {
            // The try wraps the whole loop, so an exception escaping one action would stop the
            // later actions and skip DeleteContextContainer. Each shown action catches its own
            // errors, so the loop runs all three.
            try
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.WindowHierarchy,
                    OpCodes.MaskHandlingModule.PerformMaskInitialization,
                    saperionMask != null ? "Mask OK" : "<null>"))
                {
                    // run each action
                    foreach (Action<Object, Int32> action in this.InitializationActions)
                    {
                        // Every action gets the same mask and the raw child handle, not the
                        // resolved top-level window.
                        action(saperionMask, hwndChildControl);
                        // Method.Name logs the method-group name, for example
                        // InitializeMaskCorrection.
                        scope.RecordInformation("strategy '{0}' run", action.Method.Name);
                    }

                    // Runs after all strategies, so they can still read the context container. A
                    // null mask throws here, and the catch below records it.
                    this.DeleteContextContainer(saperionMask);
                }
            }
            catch(Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.MaskHandlingModule.PerformMaskInitialization, ex);
            }
        }

        /// <summary>
        /// Runs first in the order. Unlike the other two wrappers, it records nothing itself,
        /// neither for a missing strategy nor for an exception.
        /// </summary>
        private void InitializeMaskWithExternalInformation(Object saperionMask, Int32 hwndChildControl)
        {
            try
            {
                IDmsMaskInitializationStrategy strategy = DmsServiceProvider.GetService<IDmsMaskInitializationStrategy>("ExternalInformation");
                if(strategy != null)
                {
                    strategy.Execute(saperionMask, hwndChildControl);
                }
            }
            catch(Exception)
            {
                // Fehlerbehandlung hier nicht nötig. Der aufgerufene Handler
                // schreibt bereits den Fehler nach draussen.
            }
        }

        /// <summary>
        /// Initializes the responsible employee semantik.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <param name="hwndChildControl">The window-handle for the child-control.</param>
        private void InitializeResponsibleEmployeeSemantik(Object saperionMask, Int32 hwndChildControl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.WindowHierarchy,
                OpCodes.MaskHandlingModule.InitializeResponsibleEmployeeSemantik,
                "{0} | {1}",
                saperionMask != null ? "Mask OK" : "<null>",
                hwndChildControl > 0 ? hwndChildControl.ToString(CultureInfo.CurrentCulture) : "invalid"
                ))
            {
                try
                {
                    // Looked up under the key ResponsibleEmployee. It runs second, after external
                    // information and before missing-value correction.
                    IDmsMaskInitializationStrategy strategy = 
                        DmsServiceProvider.GetService<IDmsMaskInitializationStrategy>("ResponsibleEmployee");

                    if(strategy != null)
                    {
                        strategy.Execute(saperionMask, hwndChildControl);
                    }
                    else
                    {
                        scope.RecordInformation("ERROR: could NOT get strategy '{0}'!", "ResponsibleEmployee");
                    }
                }
                catch(Exception ex)
                {
                    // Errors are recorded and swallowed, so the correction strategy after it still
                    // runs.
                    DmsRecorder.RecordError(OpCodes.MaskHandlingModule.InitializeResponsibleEmployeeSemantik, ex);
                }
            }
        }

        /// <summary>
        /// Adds the given saperion-mask-handle to the initialization container, if not yet initialized.
        /// </summary>
        /// <param name="saperionMaskHwnd">The window-handle of the saperion-mask-object.</param>
        private void TrackMaskAsInitialized(IntPtr saperionMaskHwnd)
        {
            // Zero is refused, which keeps IntPtr.Zero out of the container and lets
            // IsMaskInitialized treat a failed lookup as false.
            if(saperionMaskHwnd != IntPtr.Zero)
            {
                // Duplicates are tolerated: a second Init for the same window only logs and keeps
                // the first entry.
                if(!InitializationContainer.ContainsKey(saperionMaskHwnd))
                {
                    // The value is always the marker "INIT"; only the presence of the key carries
                    // meaning.
                    InitializationContainer.Add(saperionMaskHwnd, "INIT");
                    DmsRecorder.Record(Reasons.MaskHandling, OpCodes.MaskHandlingModule.TrackMaskAsInitialized, "saperion-mask INIT");
                }
                else
                {
                    DmsRecorder.Record(Reasons.WindowHierarchy, OpCodes.MaskHandlingModule.TrackMaskAsInitialized, "saperion-mask-object ALREADY initialized!");
                }
            }
            else
            {
                DmsRecorder.RecordError(OpCodes.MaskHandlingModule.TrackMaskAsInitialized, "NO saperion-mask-object");
            }
        }

        /// <summary>
        /// Sets the dms dialog modality.
        /// </summary>
        /// <param name="topLevelHwnd">The top level HWND.</param>
        /// <param name="saperionMask">The saperion mask.</param>
        private void SetDmsDialogModality(IntPtr topLevelHwnd, Object saperionMask)
        {
            // ToString logs the handle in decimal.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProcessHandling, OpCodes.MaskHandlingModule.SetDmsDialogModality, topLevelHwnd.ToString()))
            {
                if(topLevelHwnd != IntPtr.Zero)
                {
                    // Throws ArgumentNullException for a null mask, which escapes to Init's catch
                    // and skips the strategies.
                    IContextContainer context = this.GetContextContainer(saperionMask);
                    if(context != null)
                    {
                        // Modality applies when the context's Application equals the
                        // ApplicationContext value tested here, or when a caller process id is
                        // positive. For example, that application with ProcessId 0 still passes
                        // and hands 0 on, while another application with ProcessId 0 is logged as
                        // not relevant.
                        if(context.Application == ApplicationContext.MicrosoftOutlook || context.ProcessId > 0)
                        {
                            this.SetDmsDialogModalityForCallerProcess(topLevelHwnd, context.ProcessId);
                        }
                        else
                        {
                            scope.RecordInformation("NOT a relevant context!");
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO context-container!");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the context container.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <returns>Returns the context container of the given mask.</returns>
        private IContextContainer GetContextContainer(Object saperionMask)
        {
            // The guard keeps a null mask from reaching the context container service.
            if(saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", "NO mask given");
            }

            return DmsServiceProvider.GetService<IDmsContextContainerService>().GetContextContainerBasedOnMask(saperionMask);
        }

        /// <summary>
        /// Deletes the context container.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        private void DeleteContextContainer(Object saperionMask)
        {
            // The same null guard as GetContextContainer; the exception is caught by
            // PerformMaskInitialization.
            if(saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", "NO mask given");
            }

            // Called once per Init, as the final step of PerformMaskInitialization after every
            // strategy has run.
            DmsServiceProvider.GetService<IDmsContextContainerService>().DeleteContextContainerBasedOnMask(saperionMask);
        }

        /// <summary>
        /// Sets the dms dialog modality for caller process.
        /// </summary>
        /// <param name="topLevelHwnd">The top level HWND.</param>
        /// <param name="processId">The process id.</param>				
        private void SetDmsDialogModalityForCallerProcess(IntPtr topLevelHwnd, Int32 processId)
        {
            // Only the top-level handle and the process id reach the helper; the context container
            // itself is not passed on.
            DmsUiHelperService.TrySetModal(topLevelHwnd, processId);
        }

        #endregion
    }
}
