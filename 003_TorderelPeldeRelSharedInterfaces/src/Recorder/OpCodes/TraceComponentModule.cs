/*
 * Defines operation codes for trace setup, shutdown, file naming and rollover, all under module
 * TraceComponent, member 7 of the shared-layer module list.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class TraceComponentModule : SharedLayerComponent
    {
        const SharedLayerComponent.Module MODULE = Module.TraceComponent;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        /// <summary>
        /// Numbers 1 to 6 are taken in order, so a new trace operation continues at 7 and existing
        /// codes keep their meaning.
        /// </summary>
        public static readonly OPCode InitializeTrace = Create(1);
        public static readonly OPCode InitializeTraceFromComponentId = Create(2);
        public static readonly OPCode TerminateTrace = Create(3);
        public static readonly OPCode MakePhysicalTraceFileName = Create(4);
        public static readonly OPCode DoRollover = Create(5);
        public static readonly OPCode VerifyRolloverOptions = Create(6);
    }
}
