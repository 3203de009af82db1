// Stand-in for Torderel.Framework (real-time tracing): writes each trace event as one line
// "RTT <opcode> <kind> <text>" to System.Diagnostics.Trace, whose listeners take the place of the
// framework's real-time trace receiver.
using System;
using System.Diagnostics;

namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public static class TraceEvent
    {
        public static void Trace(OPCode opCode, string text)
        {
            Write(opCode, "TRACE", text);
        }

        public static void Trace(OPCode opCode, string text, int[] values)
        {
            Write(opCode, "TRACE", values == null || values.Length == 0 ? text : text + " [" + string.Join(",", values) + "]");
        }

        public static void TraceError(OPCode opCode, Exception exception)
        {
            Write(opCode, "ERROR", exception == null ? null : exception.GetType().Name + ": " + exception.Message);
        }

        public static void TraceException(OPCode opCode, Exception exception)
        {
            Write(opCode, "EXCEPTION", exception == null ? null : exception.ToString());
        }

        public static TException TraceException<TException>(TException exception) where TException : Exception
        {
            Write(OPCode.None, "EXCEPTION", exception == null ? null : exception.ToString());
            return exception;
        }

        internal static void Write(OPCode opCode, string kind, string text)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("RTT {0} {1} {2}", opCode ?? OPCode.None, kind, text));
        }
    }
}
