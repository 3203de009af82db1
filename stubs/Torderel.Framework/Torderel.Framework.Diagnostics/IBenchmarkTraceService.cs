// Stand-in for Torderel.Framework (diagnostics): times named scopes of work for the trace.
using System;

namespace Torderel.Framework.Diagnostics
{
    public interface IBenchmarkTraceService
    {
        IDisposable TraceScope(string name);

        IDisposable TraceScope(string format, params object[] args);
    }
}
