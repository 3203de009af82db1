/*
 * Defines two operation codes for the current-user aggregation service. Both use component
 * Saperion (3) and module SaperionCurrentUserAggregationService, built through the same Create
 * pattern as the other module classes.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class SaperionCurrentUserAggregationService : SaperionComponent
    {
        private const Module MODULE = Module.SaperionCurrentUserAggregationService;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Dms, (int)Application.Dms, (int)Component.Saperion, (int)MODULE, code, tags);
        }

        public static readonly OPCode SaperionApplication = Create(1);
        public static readonly OPCode EnsureLogin = Create(2);
    }
}
