/*
 * Assigns fixed trace codes 1 to 8 to the legacy tools operations. Unlike the master data module,
 * Create passes the literal 26 as its fourth argument rather than casting MODULE, and it uses 2
 * rather than 6 as its third.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyToolsModule : SharedLayerComponent
    {
        private const Module MODULE = Module.LegacyTools;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 26, code, tags);
        }

        public static readonly OPCode CToolsConstructor = Create(1);
        public static readonly OPCode GetMasksUsingMacros = Create(2);
        public static readonly OPCode ExistsModule = Create(3);
        public static readonly OPCode ExistsMask = Create(4);
        public static readonly OPCode GetFileTimeModule = Create(5);
        public static readonly OPCode GetGUID = Create(6);
        public static readonly OPCode MidEx = Create(7);
        public static readonly OPCode ShellSync = Create(8);
    }
}
