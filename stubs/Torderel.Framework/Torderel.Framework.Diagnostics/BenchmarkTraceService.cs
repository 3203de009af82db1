// Stand-in for Torderel.Framework (diagnostics): a scope writes its name and duration to the trace
// when it ends.
using System;
using System.Diagnostics;

namespace Torderel.Framework.Diagnostics
{
    public class BenchmarkTraceService : IBenchmarkTraceService
    {
        public IDisposable TraceScope(string name)
        {
            return new Scope(name);
        }

        public IDisposable TraceScope(string format, params object[] args)
        {
            return new Scope(string.Format(format, args));
        }

        private sealed class Scope : IDisposable
        {
            private readonly string name;
            private readonly Stopwatch stopwatch = Stopwatch.StartNew();

            public Scope(string name)
            {
                this.name = name;
            }

            public void Dispose()
            {
                Tracer.Information("Benchmark", "{0}: {1} ms", name, stopwatch.ElapsedMilliseconds);
            }
        }
    }
}
