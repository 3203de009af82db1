/*
 * Gives the traced operations on the archive server their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class ServerModule : SaperionComponent
    {
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionServer;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        public static readonly OPCode Caches = Create(1);
        public static readonly OPCode Connect = Create(2);
        public static readonly OPCode Connected = Create(3);
        public static readonly OPCode DefaultServer = Create(4);
        public static readonly OPCode Drives = Create(5);
        public static readonly OPCode GetDrive = Create(6);
        public static readonly OPCode GlobalPools = Create(7);
        public static readonly OPCode MediaDirectory = Create(8);
        public static readonly OPCode Protocols = Create(9);
        public static readonly OPCode ServerPools = Create(10);
        public static readonly OPCode ServerProblems = Create(11);
        public static readonly OPCode SetPassword = Create(12);
        public static readonly OPCode Shutdown = Create(13);
    }
}
