// Stand-in for Torderel.Framework (real-time tracing): a timed scope around one operation; writes
// its start, extra lines and its end with the elapsed milliseconds through TraceEvent.
using System;
using System.Diagnostics;

namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public class TraceScope : IDisposable
    {
        private readonly OPCode _opCode;
        private readonly Stopwatch _watch = Stopwatch.StartNew();
        private bool _done;

        public TraceScope(OPCode opCode, string text)
        {
            _opCode = opCode;
            TraceEvent.Write(_opCode, "BEGIN", text);
        }

        public TraceScope(OPCode opCode, string text, params int[] counters)
            : this(opCode, text)
        {
        }

        public void Error(Exception exception)
        {
            TraceEvent.Write(_opCode, "ERROR", exception == null ? string.Empty : exception.Message);
        }

        public void ExtraTrace(string text)
        {
            TraceEvent.Write(_opCode, "EXTRA", text);
        }

        public void Done()
        {
            if (_done)
                return;
            _done = true;
            TraceEvent.Write(_opCode, "END", _watch.ElapsedMilliseconds + " ms");
        }

        public void Dispose()
        {
            Done();
        }
    }
}
