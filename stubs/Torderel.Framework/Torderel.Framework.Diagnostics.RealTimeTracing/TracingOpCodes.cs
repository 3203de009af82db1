// Stand-in for Torderel.Framework (real-time tracing): the domain of the generated macro codes.
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public static class TracingOpCodes
    {
        public const OPDomain OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain.Dms;
    }
}
