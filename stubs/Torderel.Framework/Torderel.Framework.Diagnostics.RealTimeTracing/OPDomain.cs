// Stand-in for Torderel.Framework (real-time tracing): the domain part of an operation code.
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public enum OPDomain
    {
        None = 0,
        Torderel = 1,
        PeldeRel = 2,
        Features = 3,
        Legacy = 4,
        SharedLayerInterfaces = 5,
        DmsRs = 6,
        AppComponents = 7,
        Vendor = 8,
        F3Developing = 9,
        CLIENT__DOT__NET__APPLICATIONS = 10,
        Dms = 15
    }
}
