// Stand-in for Torderel.Framework (diagnostics): method and message tracing. Lines at or below
// Tracer.MaximumLevel (environment variable TORDEREL_TRACE_LEVEL, default Warning) go to
// System.Diagnostics.Trace.
using System;
using System.Diagnostics;
using System.Linq;

namespace Torderel.Framework.Diagnostics
{
    public static class Tracer
    {
        private sealed class MethodTrace : IMethodTrace
        {
            private readonly Level level;
            private readonly string category;

            public MethodTrace(Level level, string category, string methodName)
            {
                this.level = level;
                this.category = category;
                MethodName = methodName;
                Write(level, category, "Enter " + methodName);
            }

            public string MethodName { get; private set; }

            public object ReturnValue { get; set; }

            public void SetMethodReturnValue(object returnValue)
            {
                SetReturnValue(returnValue);
            }

            public void SetReturnValue(object returnValue)
            {
                ReturnValue = returnValue;
            }

            public void Dispose()
            {
                Write(level, category, "Leave " + MethodName + (ReturnValue != null ? " = " + ReturnValue : string.Empty));
            }
        }

        public static Level MaximumLevel = ReadLevel();

        private static Level ReadLevel()
        {
            Level level;
            return Enum.TryParse(System.Environment.GetEnvironmentVariable("TORDEREL_TRACE_LEVEL") ?? string.Empty, true, out level) ? level : Level.Warning;
        }

        public static bool ShouldTrace(Level level)
        {
            return level != Level.None && level <= MaximumLevel;
        }

        public static bool ShouldTrace(Level level, string category)
        {
            return ShouldTrace(level);
        }

        public static bool IsTracingEnabled()
        {
            return MaximumLevel != Level.None;
        }

        private static void Write(Level level, string category, string text)
        {
            if (ShouldTrace(level))
            {
                Trace.WriteLine(string.Format("{0:HH:mm:ss.fff} {1} [{2}] {3}", DateTime.Now, level, category, text));
            }
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }

        private static string CallerName(int skip)
        {
            var method = new StackTrace(skip, false).GetFrame(0)?.GetMethod();
            return method == null ? string.Empty : method.DeclaringType?.FullName + "." + method.Name;
        }

        private static string Describe(object instance, object[] arguments)
        {
            var args = arguments == null ? string.Empty : string.Join(", ", arguments.Select(a => a == null ? "null" : a.ToString()));
            return (instance == null ? string.Empty : instance.GetType().Name + " ") + "(" + args + ")";
        }

        public static IMethodTrace TraceMethod(Level level, string source, object sender, params object[] methodParameterValues)
        {
            return new MethodTrace(level, source, CallerName(2) + " " + Describe(sender, methodParameterValues));
        }

        public static IMethodTrace TraceMethod(string category, object instance, params object[] arguments)
        {
            return new MethodTrace(Level.Method, category, CallerName(2) + " " + Describe(instance, arguments));
        }

        public static IMethodTrace TraceMethod(params object[] arguments)
        {
            return new MethodTrace(Level.Method, "Method", CallerName(2) + " " + Describe(null, arguments));
        }

        public static void SetMethodReturnValue(IMethodTrace methodTrace, object returnValue)
        {
            if (methodTrace != null)
            {
                methodTrace.ReturnValue = returnValue;
            }
        }

        public static void SetMethodReturnValue(object returnValue)
        {
            Write(Level.Method, "Method", CallerName(2) + " = " + returnValue);
        }

        public static T TraceMethodReturnValue<T>(T returnValue)
        {
            Write(Level.Method, "Method", CallerName(2) + " = " + returnValue);
            return returnValue;
        }

        public static void Error(string category, Exception exception, string format = null, params object[] args)
        {
            Write(Level.Error, category, (format == null ? string.Empty : Format(format, args) + ": ") + exception);
        }

        public static void Error(string category, string format, params object[] args)
        {
            Write(Level.Error, category, Format(format, args));
        }

        public static void Error(string category, object value)
        {
            Write(Level.Error, category, Convert.ToString(value));
        }

        public static void ErrorException(string category, Exception exception)
        {
            Error(category, exception);
        }

        public static void Warning(string category, string format, params object[] args)
        {
            Write(Level.Warning, category, Format(format, args));
        }

        public static void Information(string category, string format, params object[] args)
        {
            Write(Level.Information, category, Format(format, args));
        }

        public static void Verbose(string category, string format, params object[] args)
        {
            Write(Level.Verbose, category, Format(format, args));
        }

        public static void ForceDefaultExceptionTraceAndSend(ExceptionTraceAndSendInformation information)
        {
            // No error-report server here: the report is written to the trace instead.
            Write(Level.Error, "ExceptionTraceAndSend", Convert.ToString(information.Exception) + (string.IsNullOrEmpty(information.ExceptionReportAppendix) ? string.Empty : System.Environment.NewLine + information.ExceptionReportAppendix));
        }
    }
}
