/*
 * Gives the traced operations on archive queries their fixed OPCodes, built like the other archive modules
 * from the shared domain, the fixed numbers 9 and 3, the module and a number unique in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class QueriesModule : SaperionComponent
    {
        private const SaperionComponent.Module MODULE = SaperionComponent.Module.SaperionQueries;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Unknown)
        {
            return new OPCode(OPDomain.Torderel, 9, 3, (int)MODULE, code, tags);
        }

        public static readonly OPCode SelectDoc = Create(1);
        public static readonly OPCode SelectFolder = Create(2);
        public static readonly OPCode SelectQuery = Create(3);
        public static readonly OPCode SelectSql = Create(4);
    }
}
