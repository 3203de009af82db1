/*
 * Opens a recording scope for one operation. The constructor starts a TraceScope, runs the
 * initializers for each reason bit and fills the recording table from the per-user settings. When
 * the Diagnostic bit is set, it also opens an environment scope. RecordInformation and
 * SetScopeReturnValue look up a handler for the Performance bit and for the LiveRecording bit,
 * then forward to the environment scope if it was initialized. Dispose finishes the trace scope
 * and then ends the environment scope. The settings are read once per process and shared by all
 * scopes.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;
    using Torderel.Framework.Diagnostics.RealTimeTracing;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal struct RecorderScope : IRecorderScope
    {
        private static readonly object SettingsLock = new Object();
        private static RecorderSettings _recorderSettings;
        private static Boolean _recorderSettingsRead;

        private readonly Reasons _reasons;
        private TraceScope _traceScope;
        private RecorderEnvironmentScope _environmentScope;

        private IDictionary<Reasons, Action<OPCode, String>> _simpleScopeInitializers;
        private IDictionary<Reasons, Func<String, String, Object, Object[], RecorderEnvironmentScope>> _simpleEnvironmentScopeInitializers;
        private IDictionary<Reasons, Action<String, Object[]>> _simpleScopeRecordings;

        /// <summary>
        /// Reads the settings on first use and caches them. The flag also remembers a failed read:
        /// without a file, the first call deserializes, gets null and sets the flag, so later calls
        /// return null without taking the lock.
        /// </summary>
        private static RecorderSettings RecorderSettings
        {
            get
            {
                if (_recorderSettings == null && !_recorderSettingsRead)
                {
                    lock (SettingsLock)
                    {
                        if (_recorderSettings == null)
                        {
                            _recorderSettings = RecorderSettings.Deserialize();
                            _recorderSettingsRead = true;
                        }
                    }
                }

                return _recorderSettings;
            }
        }

        internal static RecorderScope Empty;

        public RecorderScope(Reasons reasons, OPCode opCode, String text)
        {
            _reasons = reasons;
            _traceScope = new TraceScope(opCode, text);
            _environmentScope = RecorderEnvironmentScope.Empty;

            // A struct constructor must assign every field before the properties below can be
            // used, so the dictionaries start null and are built lazily.
            _simpleScopeInitializers = null;
            _simpleEnvironmentScopeInitializers = null;
            _simpleScopeRecordings = null;

            // Masking with one bit always gives either that bit or None, and the table holds both.
            // For example, reasons 0x03 gives Performance here and None on the next line.
            SimpleScopeInitializers[reasons & Reasons.Performance](opCode, text);
            SimpleScopeInitializers[reasons & Reasons.LiveRecording](opCode, text);
            // Must run before any recording call, because it adds the LiveRecording entry that the
            // lookups on that bit need.
            InitializeOptionalRecordings();
        }

        public RecorderScope(Reasons reasons, OPCode opCode, String text, String traceCategory, Object instance, params Object[] parameters)
            : this(reasons, opCode, text)
        {
            // Without the Diagnostic bit this yields RecorderEnvironmentScope.Empty, whose
            // Initialized flag is false, so later forwarding is skipped.
            _environmentScope = SimpleEnvironmentScopeInitializers[reasons & Reasons.Diagnostic](text, traceCategory, instance, parameters);
        }

        public void SetScopeReturnValue(Object returnValue)
        {
            if (returnValue == null)
            {
                returnValue = String.Empty;
            }

            // Performance always maps to a real recording, and LiveRecording only when the
            // settings file enables it. A bit that is not set selects the None entry, which does
            // nothing.
            SimpleScopeRecordings[_reasons & Reasons.Performance](returnValue.ToString(), null);
            SimpleScopeRecordings[_reasons & Reasons.LiveRecording](returnValue.ToString(), null);

            if (_environmentScope.Initialized)
            {
                _environmentScope.SetScopeReturnValue(returnValue);
            }
        }

        public void RecordInformation(String text, params Object[] arguments)
        {
            SimpleScopeRecordings[_reasons & Reasons.Performance](text, arguments);
            SimpleScopeRecordings[_reasons & Reasons.LiveRecording](text, arguments);

            if (_environmentScope.Initialized)
            {
                _environmentScope.RecordInformation(text, arguments);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private IDictionary<Reasons, Action<OPCode, String>> SimpleScopeInitializers
        {
            get
            {
                if (_simpleScopeInitializers == null)
                {
                    _simpleScopeInitializers = new Dictionary<Reasons, Action<OPCode, String>>
                    {
                        { Reasons.None, InitializeSimpleDummy },
                        { Reasons.Performance, InitializeSimpleTraceScope },
                        { Reasons.LiveRecording, InitializeSimpleTraceScope }
                    };
                }

                return _simpleScopeInitializers;
            }
        }

        private IDictionary<Reasons, Func<String, String, Object, Object[], RecorderEnvironmentScope>> SimpleEnvironmentScopeInitializers
        {
            get
            {
                if (_simpleEnvironmentScopeInitializers == null)
                {
                    _simpleEnvironmentScopeInitializers = new Dictionary<Reasons, Func<String, String, Object, Object[], RecorderEnvironmentScope>>
                    {
                        { Reasons.None, InitializeSimpleEnvironmentScopeDummy },
                        { Reasons.Diagnostic, InitializeSimpleEnvironmentScope }
                    };
                }

                return _simpleEnvironmentScopeInitializers;
            }
        }

        private IDictionary<Reasons, Action<String, Object[]>> SimpleScopeRecordings
        {
            get
            {
                if (_simpleScopeRecordings == null)
                {
                    _simpleScopeRecordings = new Dictionary<Reasons, Action<String, Object[]>>
                    {
                        { Reasons.None, SimpleRecordingDummy },
                        { Reasons.Performance, SimpleRecordInformation }
                    };
                }

                return _simpleScopeRecordings;
            }
        }

        #region Private methods

        /// <summary>
        /// Done is called before the trace scope is disposed, and then the adapters' environment
        /// scopes are ended.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                _traceScope.Done();

                _traceScope.Dispose();
                _environmentScope.Dispose();
            }
        }

        /// <summary>
        /// Reasons named in the settings, matched case-insensitively, get real recording, and names
        /// that do not parse are skipped. Every remaining Reasons value is filled with the no-op.
        /// For example, a list holding only "liverecording" adds LiveRecording as a recording and
        /// adds Diagnostic and Error as no-ops, while None and Performance keep their entries.
        /// </summary>
        private void InitializeOptionalRecordings()
        {
            if (RecorderSettings != null)
            {
                foreach (String enabledReason in RecorderSettings.EnabledReasons)
                {
                    Reasons instance;
                    if (Enum.TryParse(enabledReason, true, out instance))
                    {
                        if (!SimpleScopeRecordings.ContainsKey(instance))
                        {
                            SimpleScopeRecordings.Add(instance, SimpleRecordInformation);
                        }
                    }
                }

                var eitems = Enum.GetValues(typeof(Reasons)) as int[];
                if (eitems != null)
                {
                    foreach (int eitem in eitems)
                    {
                        if (!SimpleScopeRecordings.ContainsKey((Reasons)eitem))
                        {
                            SimpleScopeRecordings.Add((Reasons)eitem, SimpleRecordingDummy);
                        }
                    }
                }
            }
            else
            {
                // Without settings only LiveRecording is added, as a no-op. That is enough because
                // this struct only looks up the None, Performance and LiveRecording keys.
                SimpleScopeRecordings.Add(Reasons.LiveRecording, SimpleRecordingDummy);
            }
        }

        /// <summary>
        /// The TraceScope is already created in the constructor for every combination of reasons,
        /// so both initializers do nothing.
        /// </summary>
        private void InitializeSimpleDummy(OPCode opCode, String text)
        {
        }

        private void InitializeSimpleTraceScope(OPCode opCode, String text)
        {
        }

        private RecorderEnvironmentScope InitializeSimpleEnvironmentScopeDummy(String text, String traceCategory, Object instance, Object[] arguments)
        {
            return RecorderEnvironmentScope.Empty;
        }

        private RecorderEnvironmentScope InitializeSimpleEnvironmentScope(String text, String traceCategory, Object instance, Object[] arguments)
        {
            return new RecorderEnvironmentScope(text, traceCategory, instance, arguments);
        }

        private void SimpleRecordingDummy(String text, Object[] arguments)
        {
        }

        /// <summary>
        /// Formats with the invariant culture only when arguments are given. For example, ("took
        /// {0} ms", [12]) becomes "took 12 ms", while text without arguments reaches ExtraTrace
        /// unchanged, braces included.
        /// </summary>
        private void SimpleRecordInformation(String text, Object[] arguments)
        {
            String traceText;

            if (arguments != null && arguments.Length > 0)
            {
                traceText = String.Format(CultureInfo.InvariantCulture, text, arguments);
            }
            else
            {
                traceText = text;
            }

            _traceScope.ExtraTrace(traceText);
        }

        #endregion
    }
}
