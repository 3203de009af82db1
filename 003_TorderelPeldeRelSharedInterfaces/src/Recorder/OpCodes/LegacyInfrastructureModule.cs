/*
 * Defines the trace codes for the LegacyInfrastructure module, using the same single-factory
 * pattern as the other legacy modules. Unlike them, its numbers are not contiguous: they run 1 to
 * 8, then 20, 25, 26, 30 and 31.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyInfrastructureModule : SharedLayerComponent
    {
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyInfrastructure;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Legacy, 9, 2, (byte)MODULE, code, tags);
        public static readonly OPCode AsNativeInterface = Create(1);
        public static readonly OPCode SetBackingField = Create(2);
        public static readonly OPCode ReleaseComProxy = Create(3);
        public static readonly OPCode FromNativeInterface = Create(4);
        public static readonly OPCode ConstructorCall = Create(5);
        public static readonly OPCode Finalizer = Create(6);
        public static readonly OPCode CreateVbaCollection = Create(7);
        public static readonly OPCode LowLevelApi = Create(8);
        /// <summary>
        /// The jump from 8 to 20 leaves unused values. A new code must take a number not already
        /// listed, since only the number varies between fields here.
        /// </summary>
        public static readonly OPCode TriggerGarbageCollection = Create(20);
        public static readonly OPCode Init = Create(25);
        public static readonly OPCode SynchronizeMask = Create(26);
        public static readonly OPCode ClearMask = Create(30);
        public static readonly OPCode SynchronizeMaskState = Create(31);
    }
}
