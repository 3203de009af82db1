/*
 * Marks that a native save-as is running by setting one static flag to true when a
 * NativeSaveAsGuard is created and back to false when it is disposed. Other code reads
 * IsInNativeSaveAs, and the save is wrapped in a using block around the guard.
 */
using System;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Besondere Disposable-Klasse, die kennzeichnet, dass gerade ein natives SaveAs ausgeführt wird.
    /// </summary>
    internal sealed class NativeSaveAsGuard : IDisposable
    {
        #region Ctors

        internal NativeSaveAsGuard()
        {
            NativeSaveAsGuardian.SetInNativeAsFlag(true);
        }

        #endregion Ctors

        #region Dispose

        public void Dispose()
        {
            // The flag is a plain bool, not a count, so disposing any guard clears it even while
            // another guard is still alive.
            NativeSaveAsGuardian.SetInNativeAsFlag(false);
        }

        #endregion Dispose
    } // NativeSaveAsGuard

    /// <summary>
    /// Steuerung der Flags.
    /// </summary>
    internal static class NativeSaveAsGuardian
    {
        private static bool _isInNativeSaveAs;
        /// <summary>
        /// Steht für das Flag.
        /// </summary>
        internal static bool IsInNativeSaveAs { get { return _isInNativeSaveAs; } }

        /// <summary>
        /// Setzt das In-Native-Save-As-Flag
        /// </summary>
        /// <param name="inNativeSaveAs">InSaveAsFlag.</param>
        /// <returns>Bool-Wert.</returns>
        internal static bool SetInNativeAsFlag(bool inNativeSaveAs)
        {
            return _isInNativeSaveAs = inNativeSaveAs;
        }

        internal static NativeSaveAsGuard GetNativeSaveAsGuard()
        {
            return new NativeSaveAsGuard();
        }
    }
}
