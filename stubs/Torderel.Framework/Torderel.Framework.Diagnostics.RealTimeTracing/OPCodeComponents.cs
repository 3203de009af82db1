// Stand-in for Torderel.Framework (real-time tracing): the trace domains of the suite's components.
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public static class OPCodeComponents
    {
        public const OPDomain DMSOFFICEEXTENSION = OPDomain.AppComponents;
    }
}
