// Stand-in for Torderel.Framework (real-time tracing): tags carried by an operation code.
using System;

namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    [Flags]
    public enum OPCodeTags
    {
        None = 0,
        NoTags = 0,
        NONE = 0,
        Unknown = 1
    }
}
