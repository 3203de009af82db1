/*
 * Gives codes 1 to 3 to token resolution, fetching its context, and resolving tokens for a given
 * context. Create fixes 2 and 3 as the middle arguments.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class TokenResolverModule : SharedLayerComponent
    {
        private const Module MODULE = Module.TokenResolver;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 3, code, tags);
        }

        public static readonly OPCode ResolveTokens = Create(1);
        public static readonly OPCode GetContext = Create(2);
        public static readonly OPCode ResolveTokensForContext = Create(3);
    }
}
