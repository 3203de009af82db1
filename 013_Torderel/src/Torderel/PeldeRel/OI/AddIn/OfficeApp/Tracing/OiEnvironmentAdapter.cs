/*
 * Bridges the recorder's environment-trace callbacks to one DMS trace component, whose Guid the
 * constructor obtains and Dispose releases. A traced call runs GetScopeObject, which builds an
 * OiEnvironmentScope whose stopwatch starts at once, then BeginScope, which resolves the first
 * caller outside the recording namespaces and writes a BEGIN line, and finally EndScope, which
 * reads the duration and writes Duration and END lines. All writes pass through one static lock,
 * and every line has an eight-character right-aligned tag column followed by " | ". Failures while
 * formatting or tracing are swallowed unless DmsExceptionHelper classifies them as system
 * exceptions.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp.Tracing
{
    /// <summary class="code">
    /// Defines how to scope tracing when DMS is used.
    /// </summary>
    public sealed class OiEnvironmentAdapter : IEnvironmentTraceAdapter, IDisposable
    {
        /// <summary class="code">
        /// Initializes a new instance of the <see cref="OiEnvironmentAdapter"/> class.
        /// </summary>
        public OiEnvironmentAdapter()
        {
            // Registers the trace component under the name DMSOiNext and the same id as
            // OiGlobals.OiComponentId; the returned Guid addresses every later write.
            OiTracingComponent = DmsTracer.InitializeTrace(OiComponentName, "K0000180", false, new DmsTraceRolloverOptions());
        }


        /// <summary class="code">
        /// Returns a native scoping object implementing the "IDisposeable" interface.
        /// </summary>
        /// <param name="text">The text used for an extensive text-based trace.</param>
        /// <param name="configuration">The configuration that the "IsEnabled"-method validates for.</param>
        /// <param name="traceInstance">The instance the scope will be running in.</param>
        /// <param name="arguments">The arguments that were passed to the tracing subsystem. . <see cref="IRecorder.RecordScope(Reasons, OpCode, object, string, params object[])" />.</param>
        /// <returns>An object implementing the "IDisposeable" interface.</returns>
        public IDisposable GetScopeObject(string text, string configuration, object traceInstance, params object[] arguments)
        {
            lock (LockObject)
            {
                // The scope's stopwatch starts in its constructor, so the measured time also
                // includes BeginScope's stack walk. ToList copies the caller's array, so later
                // changes to that array do not reach the scope, and a null array stays null.
                return new OiEnvironmentScope
                {
                    Text = text,
                    Instance = traceInstance,
                    Arguments = arguments != null ? arguments.ToList() : null,
                    Configuration = configuration
                };
            }
        }


        /// <summary class="code">
        /// Begins the scope using the native scoping object for reference.
        /// </summary>
        /// <param name="nativeScopeObject">The native object obtained by "GetScopeObject".</param>
        /// <param name="text">The trace message which provides more detail about tracing.</param>
        /// <param name="configuration">Configuration object containing details about tracing (i.e., verbosity).</param>
        /// <param name="parameters">Additional context data.</param>
        public void BeginScope(IDisposable nativeScopeObject, string text, string configuration, object[] parameters)
        {
            lock (LockObject)
            {
                OiEnvironmentScope environmentScope = nativeScopeObject as OiEnvironmentScope;

                // Any other IDisposable, or null, is ignored and nothing is written.
                if (environmentScope != null)
                {
                    // The name is resolved here and stored on the scope so that EndScope can
                    // report it. The walk uses the current thread's stack, so the result is the
                    // nearest frame outside the recording namespaces at the moment of this call.
                    environmentScope.ScopedMethod = FindExternalCallerMethod();

                    // Example: method Foo.Bar with text "load" and parameters {3, null, "x"} gives
                    // "   BEGIN | Foo.Bar | load | 3 / x". BEGIN is padded to eight characters
                    // with three leading spaces, and when every parameter is null the last field
                    // is empty.
                    DmsTracer.TraceInformation(OiTracingComponent,
                        string.Format("{0,8} | {1} | ", "BEGIN", GetSafeMethodName(environmentScope.ScopedMethod)) +
                        string.Format("{0} | {1}", text, GetSafeParameters(parameters)));
                }
            }
        }


        /// <summary class="code">
        /// Ends the scope using the native scoping object for reference.
        /// </summary>
        /// <param name="nativeScopeObject">The native object obtained by "GetScopeObject".</param>
        /// <param name="configuration">Configuration object containing details about tracing (i.e., verbosity).</param>
        /// <param name="parameters">Additional context data.</param>
        public void EndScope(IDisposable nativeScopeObject, string configuration, object[] parameters)
        {
            lock (LockObject)
            {
                OiEnvironmentScope environmentScope = nativeScopeObject as OiEnvironmentScope;

                if (environmentScope != null)
                {
                    // Duration stops and discards the stopwatch on its first read, so a second
                    // EndScope on the same scope would report 0 ms. "Duration" is exactly eight
                    // characters and gets no padding, e.g. "Duration | 12 ms < Foo.Bar".
                    DmsTracer.TraceInformation(OiTracingComponent,
                        string.Format("{0,8} | {1} ms < {2}", "Duration", environmentScope.Duration, GetSafeMethodName(environmentScope.ScopedMethod)));
                    DmsTracer.TraceInformation(OiTracingComponent,
                        string.Format("{0,8} | {1}", "END", GetSafeMethodName(environmentScope.ScopedMethod)));
                }
            }
        }


        /// <summary class="code">
        /// Logs a generic message.
        /// </summary>
        /// <param name="recordLevel">The <see cref="RecordLevel" /> entry that is being logged.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="text">The message to log.</param> 
        /// <param name="arguments">The arguments that were passed to the tracing subsystem. <see cref="IRecorder.RecordScope(Reasons, OpCode, object, string, params object[])" />.</param>
        /// <remarks>This method relies strictly on formatting compliance for argument replacement. Please adhere to .NET formatting guidelines and <see href="https://msdn.microsoft.com/en-gb/library/dwhawy9k.aspx&edge=contribute#Anchor_2">custom format strings</see>.</remarks>
        public void Trace(RecordLevel recordLevel, string configuration, string text, params object[] arguments)
        {
            try
            {
                // Formatting runs before the lock is taken, so only the tracer call is serialized.
                text = MakeText(text, arguments);

                lock (LockObject)
                {
                    // Info and Verbose leave the tag column blank (eight spaces); a level not
                    // listed here writes nothing.
                    switch (recordLevel)
                    {
                        case RecordLevel.Info:
                            DmsTracer.TraceInformation(OiTracingComponent, string.Format("{0,8} | {1}", "", text));
                            break;

                        case RecordLevel.Verbose:
                            DmsTracer.TraceVerbose(OiTracingComponent, string.Format("{0,8} | {1}", "", text));
                            break;

                        case RecordLevel.Warning:
                            DmsTracer.TraceWarning(OiTracingComponent, string.Format("{0,8} | {1}", "WARNING", text));
                            break;

                        case RecordLevel.Error:
                            DmsTracer.TraceError(OiTracingComponent, string.Format("{0,8} | {1}", "ERROR", text));
                            break;
                    }
                }
            }
#pragma warning disable

            catch (Exception ex)
            {
                // A failing format or tracer call never reaches the caller unless it is a system
                // exception.
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
#pragma warning restore
        }


        /// <summary class="code">
        /// Logs a handled exception that could provide more details about the situation where tracing is on the go.
        /// </summary>
        /// <param name="recordLevel">The <see cref="RecordLevel" /> entry that is being logged.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="exception">The exception that needs to be logged.</param>
        public void Trace(RecordLevel recordLevel, string configuration, Exception exception)
        {
            try
            {
                lock (LockObject)
                {
                    // Opens the entry with a separator: "-".PadRight(50, '-') yields fifty dashes.
                    DmsTracer.TraceError(OiTracingComponent, string.Format("{0,8} | {1}", "ERROR", "-".PadRight(50, '-')));

                    var e = exception as Exception;

                    // Walks the chain from the outermost exception inward, writing four lines per
                    // level; a null exception leaves only the separator.
                    while (e != null)
                    {
                        TraceException(e);
                        e = e.InnerException;
                    }
                }
            }
#pragma warning disable

            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
#pragma warning restore
        }


        /// <summary class="code">
        /// Sets the scope's return value.
        /// </summary>
        /// <param name="nativeScopeObject">The native object obtained by "GetScopeObject".</param>
        /// <param name="resultValue">The method's return value.</param>
        public void SetScopeReturnValue(IDisposable nativeScopeObject, object resultValue)
        {
            lock (LockObject)
            {
                // Only the type is checked. The scope itself is not updated, and the value is
                // written at once as a RETURN line.
                if (nativeScopeObject is OiEnvironmentScope)
                {
                    DmsTracer.TraceInformation(OiTracingComponent, string.Format("{0,8} | {1}", "RETURN", GetSafeReturnValue(resultValue)));
                }
            }
        }


        /// <summary class="code">
        /// Releases all resources used by this <see cref="OiEnvironmentAdapter" />.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Guid of the registered trace component; Guid.Empty once disposed.
        /// </summary>
        private Guid OiTracingComponent { get; set; }

        /// <summary>
        /// Frames whose declaring type lies in one of these namespaces are skipped when finding the
        /// traced caller, so the adapter, the scope class and the recorder infrastructure never
        /// appear as the scoped method. Matching is by exact string equality, so sub-namespaces are
        /// not skipped.
        /// </summary>
        private static readonly string[] RecordingSubsystemNamespaces =
        {
            typeof (OiEnvironmentAdapter).Namespace,
            "Torderel.PeldeRel.Shared.Base.Dfl.Environment.Adapter",
            "Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation",
            "Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing"
        };

        /// <summary>
        /// Static, so every adapter instance shares one lock and the lines of one call stay
        /// together across instances, such as EndScope's two lines or an exception chain.
        /// </summary>
        private static readonly object LockObject = new object();

        private const string OiComponentName = "DMSOiNext";

        /// <summary class="code">
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // The Empty check makes a second Dispose a no-op.
            if (disposing && OiTracingComponent != Guid.Empty)
            {
                DmsTracer.TerminateTrace(OiTracingComponent);
                OiTracingComponent = Guid.Empty;
            }
        }


        private string FindExternalCallerMethod()
        {
            string scopedMethod = null;

            try
            {
                // Captures the current thread's frames. The first frames are the adapter's own
                // methods, which are skipped because they lie in its namespace.
                StackFrame[] callStack = new StackTrace().GetFrames();

                if ((callStack != null) && (callStack.Length > 0))
                {
                    for (int i = 0; i < callStack.Length; i++)
                    {
                        MethodBase method = callStack[i].GetMethod();
                        Type methodClass = method.DeclaringType;

                        // Frames without a declaring type are passed over.
                        if (methodClass != null)
                        {
                            if (Array.IndexOf(RecordingSubsystemNamespaces, methodClass.Namespace) < 0)
                            {
                                // Only the short type name is used: method Bar of class Ns.Foo
                                // yields "Foo.Bar". When no frame qualifies, null is returned and
                                // printed as <UNKNOWN>.
                                scopedMethod = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", methodClass.Name, method.Name);
                                break;
                            }
                        }
                    }
                }
            }
#pragma warning disable

            catch (Exception ex)
            {
                // A non-system failure while walking the stack leaves the result null.
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
#pragma warning restore

            return scopedMethod;
        }


        private string GetSafeMethodName(string methodName)
        {
            if (string.IsNullOrEmpty(methodName))
            {
                return "<UNKNOWN>";
            }

            return methodName;
        }


        /// <summary>
        /// Joins the non-null parameters with " / " using their string forms. Nulls are dropped
        /// without a placeholder, so {1, null, "x"} yields "1 / x". Returns null for a null or
        /// empty array, or when every element is null.
        /// </summary>
        private string GetSafeParameters(object[] parameters)
        {
            string safeParameters = null;

            try
            {
                if ((parameters != null) && (parameters.Length > 0))
                {
                    StringBuilder paremeterList = new StringBuilder();

                    foreach (object parameter in parameters)
                    {
                        if (parameter != null)
                        {
                            if (paremeterList.Length > 0)
                            {
                                paremeterList.Append(" / ");
                            }

                            paremeterList.Append(parameter);
                        }
                    }

                    if (paremeterList.Length > 0)
                    {
                        safeParameters = paremeterList.ToString();
                    }
                }
            }
#pragma warning disable

            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
#pragma warning restore

            return safeParameters;
        }


        /// <summary>
        /// Returns "&lt;null&gt;" both for a null value and for a value whose ToString returns
        /// null, so the RETURN line always has text.
        /// </summary>
        private string GetSafeReturnValue(object resultValue)
        {
            // ReSharper disable once UseStringInterpolation
            // (because ToString might actually return null)

            string safeResult = resultValue != null ? resultValue.ToString() : null;

            if (safeResult == null)
            {
                safeResult = "<null>";
            }

            return safeResult;
        }


        /// <summary>
        /// Formats only when arguments are given, so text with literal braces and no arguments is
        /// written unchanged. If formatting fails, for example a placeholder {2} with only one
        /// argument, the raw text is returned, unless the failure is classified as a system
        /// exception.
        /// </summary>
        private string MakeText(string text, object[] arguments)
        {
            try
            {
                if (arguments != null && arguments.Length > 0)
                {
                    return string.Format(CultureInfo.CurrentCulture, text, arguments);
                }

                return text;
            }
#pragma warning disable

            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                return text;
            }
#pragma warning restore
        }


        /// <summary>
        /// Writes four error lines per exception: its full ToString, the message alone, the stack
        /// trace alone, and a fifty-dash separator that closes the entry.
        /// </summary>
        private void TraceException(Exception exception)
        {
            DmsTracer.TraceError(OiTracingComponent, string.Format("{0,8} | {1}", "ERROR", exception));
            DmsTracer.TraceError(OiTracingComponent, string.Format("{0,8} | {1}", "ERROR", exception.Message));
            DmsTracer.TraceError(OiTracingComponent, string.Format("{0,8} | {1}", "ERROR", exception.StackTrace));
            DmsTracer.TraceError(OiTracingComponent, string.Format("{0,8} | {1}", "ERROR", "-".PadRight(50, '-')));
        }
    }
}
