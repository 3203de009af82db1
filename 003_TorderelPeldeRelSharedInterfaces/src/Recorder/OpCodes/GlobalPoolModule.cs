/*
 * Gives the traced operations on global pools of the archive server their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class GlobalPoolModule : SaperionComponent
    {
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionGlobalPool;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        public static readonly OPCode Condition = Create(1);
        public static readonly OPCode Default = Create(2);
        public static readonly OPCode Delete = Create(3);
        public static readonly OPCode Name = Create(4);
        public static readonly OPCode Pool = Create(5);
        public static readonly OPCode Refresh = Create(6);
        public static readonly OPCode Server = Create(7);
    }
}
