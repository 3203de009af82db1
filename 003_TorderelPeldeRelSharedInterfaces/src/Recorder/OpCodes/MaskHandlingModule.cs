/*
 * Numbers the traced operations of native mask handling: finding a mask window, subclassing it,
 * tracking its state object and adjusting dialog modality. Codes are grouped in blocks of ten: 1
 * to 18 for setup and lookup, 20 to 23 for the native mask's lifetime, 30 to 32 for mask state
 * storage, and 40 to 43 for dialog ownership and modality. Every value goes through Create with 2
 * and 30 as its middle arguments.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class MaskHandlingModule : SharedLayerComponent
    {
        private const Module MODULE = Module.MaskHandling;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 30, code, tags);
        }

        public static readonly OPCode MaskHandlerInit = Create(1);
        public static readonly OPCode GetViaForegroundWindow = Create(2);
        public static readonly OPCode CheckWindowStyle = Create(3);
        public static readonly OPCode GetTopLevelWindow = Create(4);
        public static readonly OPCode GetViaChildControl = Create(5);
        public static readonly OPCode GetViaWindowTitle = Create(6);
        public static readonly OPCode SubclassNativeMask = Create(7);
        public static readonly OPCode GetContainerWindow = Create(8);
        public static readonly OPCode InitializeMaskStateObject = Create(9);
        public static readonly OPCode RemoveMaskStateObject = Create(10);
        public static readonly OPCode InitializeMaskStateObjectFromMask = Create(11);
        public static readonly OPCode PerformMaskInitialization = Create(12);
        public static readonly OPCode InitializeResponsibleEmployeeSemantik = Create(13);
        public static readonly OPCode TrackMaskAsInitialized = Create(14);
        public static readonly OPCode IsMaskInitialized = Create(15);
        public static readonly OPCode SetDmsDialogModality = Create(16);
        public static readonly OPCode ResetModalityOfParentDialog = Create(17);
        /// <summary>
        /// Code 19 is left free, so the first block can grow by one entry before it reaches the
        /// lifetime block at 20.
        /// </summary>
        public static readonly OPCode InitializeMaskCorrection = Create(18);
        public static readonly OPCode NativeMaskConstructor = Create(20);
        public static readonly OPCode DoMaskDestroyProcessing = Create(21);
        public static readonly OPCode NativeMaskDispose = Create(22);
        public static readonly OPCode NativeMaskWndProc = Create(23);
        /// <summary>
        /// CreateMaskState, RemoveMaskState and GetMaskState are separate codes from
        /// InitializeMaskStateObject and RemoveMaskStateObject at 9 and 10, so a trace can tell the
        /// two levels apart.
        /// </summary>
        public static readonly OPCode CreateMaskState = Create(30);
        public static readonly OPCode RemoveMaskState = Create(31);
        public static readonly OPCode GetMaskState = Create(32);
        public static readonly OPCode ResetOwnerWindowForDialog = Create(40);
        public static readonly OPCode ResetSetModal = Create(41);
        public static readonly OPCode SetDialogParent = Create(42);
        public static readonly OPCode TrySetModal = Create(43);
    }
}
