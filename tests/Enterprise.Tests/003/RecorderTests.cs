/*
 * Drives DmsRecorder in a fresh application domain for each case, with XDG_CONFIG_HOME pointed at
 * a temporary folder whose K0005199 settings file lists the enabled reasons or is absent. Record
 * runs inside that domain and collects every line written to the trace listeners and to an added
 * environment tracer adapter into one list. It hands the list back through the domain's data slot,
 * which RunInFreshDomain reads before it unloads the domain. With LiveRecording and SaperionOffice
 * enabled, live and scoped records appear; without a settings file only performance and error
 * records reach the trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Xunit;

namespace Enterprise.Tests.P003
{
    /// <summary>
    /// The recorder reads its settings file once, when it is first used, so each case runs
    /// in an application domain of its own with its own settings file.
    /// </summary>
    public class RecorderTests
    {
        [Fact]
        public void RecordsToRealTimeTraceAndEnvironmentTracersFilteredBySettings()
        {
            // NoSuchReason is not a known reason; the run must still succeed and honour the other
            // two.
            var lines = RunInFreshDomain(new[] { "LiveRecording", "SaperionOffice", "NoSuchReason" }, Record);

            Assert.Contains(lines, l => l.Contains("TRACE performance record"));
            Assert.Contains(lines, l => l.Contains("TRACE live record"));
            Assert.Contains(lines, l => l.Contains("BEGIN enabled scope"));
            Assert.Contains(lines, l => l.Contains("EXTRA 42"));
            // Debug is not listed, so its scope must leave no line at all.
            Assert.DoesNotContain(lines, l => l.Contains("disabled scope"));
            // The single entry SaperionOffice enables the scope recorded under Saperion | Office.
            Assert.Contains(lines, l => l.Contains("BEGIN combined scope"));
            // The "{0} {1}" record gets only one argument, and the expected line carries
            // Format-ERROR instead of an exception.
            Assert.Contains(lines, l => l.Contains("TRACE Format-ERROR"));
            Assert.Contains(lines, l => l.Contains("ERROR DmsRecorderErrorException: failed 7"));
            // The adapter line is built by CollectingAdapter.Trace from level Error, configuration
            // "cat", the unformatted text "failed {0}" and the argument 7.
            Assert.Contains("ADAPTER Error cat failed {0} 7", lines);
        }

        [Fact]
        public void WithoutSettingsFileOnlyPerformanceAndErrorReachTheTrace()
        {
            var lines = RunInFreshDomain(null, Record);

            Assert.Contains(lines, l => l.Contains("TRACE performance record"));
            Assert.DoesNotContain(lines, l => l.Contains("live record"));
            // Without a settings file, the LiveRecording record and every scope are filtered out,
            // while Performance and Error still pass.
            Assert.DoesNotContain(lines, l => l.Contains("enabled scope") || l.Contains("combined scope"));
            Assert.Contains(lines, l => l.Contains("ERROR DmsRecorderErrorException: failed 7"));
        }

        private static void Record()
        {
            var lines = new List<string>();
            // The listener and the adapter share one list, so lines from both paths are kept in
            // call order.
            Trace.Listeners.Add(new CollectingListener(lines));
            DmsRecorder.AddEnvironmentTracer(RecorderEnvironment.Client, new CollectingAdapter(lines));

            DmsRecorder.Record(Reasons.Performance, ConfigDbModule.GetComponentProgPath, "performance record");
            DmsRecorder.Record(Reasons.LiveRecording, ConfigDbModule.GetComponentProgPath, "live record");
            DmsRecorder.Record(Reasons.Performance, ConfigDbModule.GetComponentProgPath, "{0} {1}", new object[] { 1 });
            using (var scope = DmsRecorder.RecordScope(Reasons.LiveRecording, ConfigDbModule.GetComponentLogPath, "enabled scope"))
                scope.SetScopeReturnValue(42);
            using (DmsRecorder.RecordScope(Reasons.Debug, ConfigDbModule.GetComponentLogPath, "disabled scope"))
            {
            }
            using (DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, ConfigDbModule.GetComponentLogPath, "combined scope", null, null))
            {
            }
            DmsRecorder.RecordError(Reasons.Error | Reasons.Diagnostic, ConfigDbModule.GetComponentDataPath, "cat", "failed {0}", 7);

            // The lines are stored as a string array in the domain data; such an array crosses
            // domains by value, so the calling domain can read it after the callback.
            AppDomain.CurrentDomain.SetData("lines", lines.ToArray());
        }

        private static string[] RunInFreshDomain(string[] enabledReasons, CrossAppDomainDelegate action)
        {
            string configHome = Path.Combine(Path.GetTempPath(), "p003-recorder-" + Guid.NewGuid().ToString("N"));
            string settingsFolder = Path.Combine(configHome, @"TORDEREL\KONFIG\K0005199");
            // Null reasons leave the settings file out, which is the case of a missing file.
            if (enabledReasons != null)
            {
                Directory.CreateDirectory(settingsFolder);
                // Reasons A and B become <Reason>A</Reason><Reason>B</Reason> inside
                // EnabledReasons.
                File.WriteAllText(Path.Combine(settingsFolder, "DmsClassicRecorderSettings.xml"),
                    "<Settings><EnabledReasons><Reason>" + string.Join("</Reason><Reason>", enabledReasons) + "</Reason></EnabledReasons></Settings>");
            }

            string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Environment variables belong to the process, so the new domain sees this folder when
            // the recorder first reads its settings; the old value is restored in finally.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            // Reusing the current setup gives the new domain the same base folder, so it can load
            // the test and recorder assemblies.
            AppDomain domain = AppDomain.CreateDomain("p003-recorder", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Record runs inside the new domain, so the recorder's one-time settings read
                // happens there and not in the test domain.
                domain.DoCallBack(action);
                return (string[])domain.GetData("lines");
            }
            finally
            {
                // Unloading drops the recorder's state with the domain, so the next case reads its
                // own settings file.
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
            }
        }

        /// <summary>
        /// Write is ignored and only WriteLine adds a line, under a lock on the shared list.
        /// </summary>
        private sealed class CollectingListener : TraceListener
        {
            private readonly List<string> _lines;
            public CollectingListener(List<string> lines) { _lines = lines; }
            public override void Write(string message) { }
            public override void WriteLine(string message) { lock (_lines) _lines.Add(message); }
        }

        /// <summary>
        /// The scope methods do nothing and GetScopeObject returns null; only the two Trace calls
        /// add lines, and null arguments are joined as empty.
        /// </summary>
        private sealed class CollectingAdapter : IEnvironmentTraceAdapter
        {
            private readonly List<string> _lines;
            public CollectingAdapter(List<string> lines) { _lines = lines; }
            public IDisposable GetScopeObject(string text, string configuration, object traceInstance, params object[] arguments) { return null; }
            public void BeginScope(IDisposable nativeScopeObject, string text, string configuration, object[] parameters) { }
            public void EndScope(IDisposable nativeScopeObject, string configuration, object[] parameters) { }
            public void SetScopeReturnValue(IDisposable nativeScopeObject, object resultValue) { }
            public void Trace(RecordLevel recordLevel, string configuration, string text, params object[] arguments)
            {
                lock (_lines) _lines.Add(string.Format("ADAPTER {0} {1} {2} {3}", recordLevel, configuration, text, string.Join(",", arguments ?? new object[0])));
            }
            public void Trace(RecordLevel recordLevel, string configuration, Exception exception)
            {
                lock (_lines) _lines.Add(string.Format("ADAPTER {0} {1} {2}", recordLevel, configuration, exception.Message));
            }
        }
    }
}
