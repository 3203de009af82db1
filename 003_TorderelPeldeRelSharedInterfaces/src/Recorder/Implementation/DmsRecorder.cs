/*
 * Routes recording calls to a real-time performance trace (TraceEvent) and to environment trace
 * adapters. It masks the caller's Reasons flags and looks each masked value up in a dispatch table
 * that holds either a real action or a no-op. The static constructor fills these tables once:
 * reasons named in the settings file get real actions first, then every remaining Reasons value
 * gets a no-op, so a lookup for any single defined flag finds an entry. The public Record,
 * RecordInformation, RecordWarning and RecordError methods format text with MakeText and invoke
 * the entries for the Performance, LiveRecording, Error and Diagnostic bits separately.
 * Environment adapters live in a shared concurrent map keyed by environment id, and every
 * diagnostic record is written to all of them, while RecordScope picks a scope factory from a
 * further table keyed by the unmasked reasons.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    /// <summary>
    /// Static class for Dms-Performance recording.
    /// </summary>
    public static class DmsRecorder
    {
        #region private members

        /// <summary>
        /// PeldeRel Environment; e.g. Archieve32, Archieve40, Archieve40-Tests, Archieve32-Tests
        /// </summary>
        private static RecorderEnvironment _environment;

        /// <summary>
        /// Dictionary of TraceAdapters for PeldeRel Environments
        /// </summary>
        private static ConcurrentDictionary<int, IEnvironmentTraceAdapter> _environmentAdapters;

        /// <summary>
        /// Dictionary of Record-Actions for flags of the type 'Reasons' for simple Performance messaging
        /// </summary>
        private static IDictionary<Reasons, Action<OPCode, string>> _simpleRecordActions;
        
        /// <summary>
        /// Dictionary of Record-Actions for flags of the type 'Reasons' for performance messaging including values (int)
        /// </summary>
        private static IDictionary<Reasons, Action<OPCode, string, Int32[]>> _recordActionsWithValues;
        
        /// <summary>
        /// Dictionary of Record-Actions for flags of the type 'Reasons' for Performance error messages
        /// </summary>
        private static IDictionary<Reasons, Action<OPCode, string>> _simpleRecordErrorActions;

        /// <summary>
        /// Dictionary of Record-Actions for flags of the type 'Reasons' for simple environment traces
        /// </summary>
        private static IDictionary<Reasons, Action<RecordLevel, string, string, object[]>> _simpleTraceActions;

        /// <summary>
        /// Dictionary of Factory-Methodes for flags of the type 'Reasons' to build IRecordScopes
        /// </summary>
        private static IDictionary<Reasons, Func<Reasons, OPCode, string, string, object, object[], IRecorderScope>> _recordScopeActions;

        #endregion

        #region constructor

        /// <summary>
        /// Registers the record actions for the reasons enabled in the recorder settings
        /// and dummy actions for all other reasons.
        /// </summary>
        static DmsRecorder()
        {
            // ReSharper disable once EmptyGeneralCatchClause
            try
            {
                // Settings are read first so that enabled reasons claim their table slots before
                // the default pass below fills the gaps. Every add is guarded by ContainsKey, so
                // the first registration for a key wins, and reversing the two passes would leave
                // every reason on its no-op action.
                var settings = RecorderSettings.Deserialize();
                // A null settings object or an empty list skips straight to the default pass,
                // which leaves only the built-in real actions for Performance and Error.
                if (settings != null && settings.EnabledReasons.Count > 0)
                {
                    foreach (string enabledReason in settings.EnabledReasons)
                    {
                        Reasons reason;
                        // Names that do not parse as a Reasons value are ignored without error.
                        // Enum.TryParse also accepts comma-separated names and numeric strings, so
                        // such an entry yields a combined or numeric key.
                        if (Enum.TryParse(enabledReason, out reason))
                        {
                            // Reading SimpleRecordActions here creates the table with its built-in
                            // entries, so Performance and Error are already present and keep their
                            // action. For example, an enabled LiveRecording gets RecordPerformance
                            // here, which is what lets Record calls with the LiveRecording bit
                            // reach the performance trace.
                            if (!SimpleRecordActions.ContainsKey(reason))
                                SimpleRecordActions.Add(reason, RecordPerformance);

                            if (!RecordActionsWithValues.ContainsKey(reason))
                                RecordActionsWithValues.Add(reason, RecordPerformanceWithValues);

                            // For scopes, an enabled reason maps to a plain performance scope, and
                            // the reason combined with Diagnostic maps to a combined scope.
                            // Enabling Diagnostic itself changes nothing, because Diagnostic and
                            // Diagnostic | Diagnostic both resolve to the built-in
                            // environment-scope key.
                            if (!RecordScopeActions.ContainsKey(reason))
                                RecordScopeActions.Add(reason, CreateDefaultRecorderScope);

                            if (!RecordScopeActions.ContainsKey(reason | Reasons.Diagnostic))
                                RecordScopeActions.Add(reason | Reasons.Diagnostic, CreateDefaultCombinedScope);
                        }
                    }
                }

                // Enum.GetValues returns every defined value, including None and any named
                // combinations; the cast through int and Enum.ToObject turns each back into a
                // Reasons key.
                var allReasons = Enum.GetValues(typeof(Reasons)).Cast<int>()
                    .Select(concreteAction => (Reasons)Enum.ToObject(typeof(Reasons), concreteAction));

                // Every defined value not set up above gets a no-op, so later indexer lookups with
                // a masked single flag find a key as long as this constructor ran to the end.
                foreach (var reason in allReasons)
                {
                    // For example, with LiveRecording absent from the settings it maps to
                    // RecordDummy here, so Record calls carrying that bit reach the trace only
                    // through their Performance bit.
                    if (!SimpleRecordActions.ContainsKey(reason))
                        SimpleRecordActions.Add(reason, RecordDummy);

                    if (!RecordActionsWithValues.ContainsKey(reason))
                        RecordActionsWithValues.Add(reason, RecordDummyWithValues);

                    // Disabled reasons, and those reasons combined with Diagnostic, get empty
                    // scopes. Combinations of two or more non-Diagnostic flags are registered only
                    // if the enum defines them, so RecordScope callers pass one defined value,
                    // optionally combined with Diagnostic.
                    if (!RecordScopeActions.ContainsKey(reason))
                        RecordScopeActions.Add(reason, CreateEmptyRecordScope);

                    if (!RecordScopeActions.ContainsKey(reason | Reasons.Diagnostic))
                        RecordScopeActions.Add(reason | Reasons.Diagnostic, CreateEmptyRecordScope);
                }

                // Runs after the tables are built, so a failure in it is swallowed by the catch
                // below and the tables stay complete.
                InitializeRealTimeTracer();
            }
            catch
            {
                // Recording must never prevent the application from starting
            }
        }

        #endregion

        #region public members

        #region Parameter

        /// <summary>
        /// Gets or Sets the PeldeRelEnvironment. More than one Environment could be combined.
        /// Let the Environment parameter be empty in productive mode.
        /// <example>e.g. <code>DmsRecorder.Environment = RecorderEnvironment.Archieve;</code></example>
        /// </summary>
        public static RecorderEnvironment Environment
        {
            // The getter returns the accumulated flags, which are used as one integer key when an
            // adapter is looked up for the current environment.
            get { return _environment; }
            // Assignment ORs the value into the current flags, so environments only accumulate:
            // assigning A and then B leaves A | B, and assigning None changes nothing.
            set { _environment |= value; }
        }

        /// <summary>
        /// Adds an EnvironmnetTrace adapter to a Dms-Environment
        /// </summary>
        /// <param name="environment">PeldeRel-Environment</param>
        /// <param name="adapter">TraceAdapter for the PeldeRel-Environment</param>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void AddEnvironmentTracer(RecorderEnvironment environment, IEnvironmentTraceAdapter adapter)
        {
            // The enum value is cast to its integer id, so a combined environment such as A | B
            // gets its own key, separate from the keys of A and of B.
            AddEnvironmentTracer((int)environment, adapter);
        }

        /// <summary>
        /// Adds an EnvironmnetTrace adapter to a Dms-Environment
        /// </summary>
        /// <param name="environmentId">PeldeRel-Environment Id</param>
        /// <param name="adapter">TraceAdapter for the PeldeRel-Environment</param>
        public static void AddEnvironmentTracer(int environmentId, IEnvironmentTraceAdapter adapter)
        {
            // ReSharper disable once EmptyGeneralCatchClause
            try
            {
                // A null adapter is ignored, and the first adapter registered for an id is kept;
                // later ones for the same id are dropped without notice.
                if (adapter != null && !EnvironmentAdapters.ContainsKey(environmentId))
                {
                    // TryAdd also refuses a key that another thread added between the check and
                    // this call, so concurrent registrations still keep exactly one adapter per
                    // id.
                    EnvironmentAdapters.TryAdd(environmentId, adapter);
                }
            }
            catch
            {
                // Bad, but let it be when we can not add another trace adapter (e.g. OutOfMemory)
            }
        }

        #endregion

        #region Record-Methods

        /// <summary>
        /// Creates an Performance-Record based on the given reasons.
        /// </summary>
        /// <param name="reasons">Flags giving information on what we are showing or doing</param>
        /// <param name="opCode">Detailed Trace information for Performance-Trace</param>
        /// <param name="text">Trace/Log message</param>
        /// <remarks>Both gives us a biger idea what the trace message is about. Environment Traces can not use the OpCode values!</remarks>
        public static void Record(Reasons reasons, OPCode opCode, string text)
        {
            // Masking reduces the flags to either None or the single bit, so each lookup finds
            // either the no-op or the action registered for that bit. With reasons Performance |
            // LiveRecording and LiveRecording not enabled in settings, only this first call writes
            // to the trace.
            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, text);
            // When LiveRecording is enabled in settings, a call with both bits set records the
            // same message twice, once per bit.
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, text);
        }

        /// <summary>
        /// Creates an Performance-Record based on the given reasons.
        /// </summary>
        /// <param name="reasons">Flags giving information on what we are showing or doing</param>
        /// <param name="opCode">Detailed Trace information for Performance-Trace</param>
        /// <param name="text">Trace/Log message</param>
        /// <param name="values">Additional values for the Performance-Trace</param>
        /// <remarks>Both gives us a biger idea what the trace message is about. Environment Traces can not use the OpCode values!</remarks>
        public static void Record(Reasons reasons, OPCode opCode, string text, Int32[] values)
        {
            // Same dispatch as the text-only overload, but through the table whose actions pass
            // the integer values along to the trace.
            RecordActionsWithValues[reasons & Reasons.Performance].Invoke(opCode, text, values);
            RecordActionsWithValues[reasons & Reasons.LiveRecording].Invoke(opCode, text, values);
        }

        /// <summary>
        /// Creates an Performance-Record based on the given reasons.
        /// </summary>
        /// <param name="reasons">Flags giving information on what we are showing or doing</param>
        /// <param name="opCode">Detailed Trace information for Performance-Trace</param>
        /// <param name="text">Trace/Log message</param>
        /// <param name="arguments">Arguments for the Trace/Log message</param>
        /// <param name="values">Additional values for the Performance-Trace</param>
        /// <remarks>Both gives us a biger idea what the trace message is about. Environment Traces can not use the OpCode values!</remarks>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void Record(Reasons reasons, OPCode opCode, string text, object[] arguments, Int32[] values)
        {
            // The text is formatted separately for each bit; a format failure yields the same
            // placeholder text in both records.
            RecordActionsWithValues[reasons & Reasons.Performance].Invoke(opCode, MakeText(text, arguments), values);
            RecordActionsWithValues[reasons & Reasons.LiveRecording].Invoke(opCode, MakeText(text, arguments), values);
        }

        /// <summary>
        /// Creates an Performance-Record based on the given reasons.
        /// </summary>
        /// <param name="reasons">Flags giving information on what we are showing or doing</param>
        /// <param name="opCode">Detailed Trace information for Performance-Trace</param>
        /// <param name="text">Trace/Log message</param>
        /// <param name="arguments">Arguments for the Trace/Log message</param>
        /// <remarks>Both gives us a biger idea what the trace message is about. Environment Traces can not use the OpCode values!</remarks>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void Record(Reasons reasons, OPCode opCode, string text, params object[] arguments)
        {
            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, MakeText(text, arguments));
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, MakeText(text, arguments));
        }

        /// <summary>
        /// Creates an Performance-Record based on the given reasons.
        /// </summary>
        /// <param name="reasons">Flags giving information on what we are showing or doing</param>
        /// <param name="opCode">Detailed Trace information for Performance-Trace</param>
        /// <param name="traceCategory">Category of the Environment Trace; e.g. "Init"</param>
        /// <param name="text">Trace/Log message</param>
        /// <remarks>Both gives us a biger idea what the trace message is about. Environment Traces can not use the OpCode values!</remarks>
        public static void Record(Reasons reasons, OPCode opCode, string traceCategory, string text)
        {
            // Only the Performance and LiveRecording bits use the opCode; the Diagnostic bit goes
            // to the environment adapters, which receive no opCode.
            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, text);
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, text);
            // The environment trace is written at level None with a null argument array, and
            // traceCategory is passed as the adapter's configuration value.
            SimpleTraceActions[reasons & Reasons.Diagnostic].Invoke(RecordLevel.None, traceCategory, text, null);
        }


        #region RecordInformation

        /// <summary>
        /// Information to environment trace.
        /// </summary>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void RecordInformation(string configuration, string text, params object[] parameters)
        {
            // Goes to every registered adapter regardless of reasons flags or the Environment
            // property; the adapters receive the unformatted text and the parameters.
            RecordByEnvironmentTrace(RecordLevel.None, configuration, text, parameters);
        }

        
        /// <summary>
        /// Information to performance and environment trace.
        /// </summary>
        /// <param name="reasons">What we are doing at this moment; <see cref="Reasons"/></param>
        /// <param name="opCode">Trace detail message. <see cref="OPCode"/> </param>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        /// <remarks>opCode is for performance tracing only.</remarks>
        public static void RecordInformation(Reasons reasons, OPCode opCode, string configuration, string text, params object[] parameters)
        {
            // The text is formatted once, and the result is shared by both performance lookups.
            var textMessage = MakeText(text, parameters);

            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, textMessage);
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, textMessage);
            // The environment trace receives the raw format string and parameters instead of
            // textMessage, so formatting there is left to the adapters and a format error here
            // does not reach them.
            SimpleTraceActions[reasons & Reasons.Diagnostic].Invoke(RecordLevel.None, configuration, text, parameters);
        }

        /// <summary>
        /// Information to performance trace.
        /// </summary>
        /// <param name="reasons">What we are doing at this moment; <see cref="Reasons"/></param>
        /// <param name="opCode">Trace detail message. <see cref="OPCode"/></param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        /// <remarks>opCode is for performance tracing only.</remarks>
        public static void RecordInformation(Reasons reasons, OPCode opCode, string text, params object[] parameters)
        {
            var textMessage = MakeText(text, parameters);
            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, textMessage);
            // There is no Diagnostic lookup, so this overload never reaches the environment
            // adapters, even when reasons contains Diagnostic.
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, textMessage);
        }
        
        #endregion

        #region RecordWarning

        /// <summary>
        /// Warning to environment trace.
        /// </summary>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        public static void RecordWarning(string configuration, string text, params object[] parameters)
        {
            // Same as RecordInformation without reasons, but written at level Warning.
            RecordByEnvironmentTrace(RecordLevel.Warning, configuration, text, parameters);
        }

        /// <summary>
        /// Warning to performance and environment trace, without a configuration parameter.
        /// </summary>
        public static void RecordWarning(Reasons reasons, OPCode opCode, string text)
        {
            RecordWarning(reasons, opCode, null, text);
        }

        /// <summary>
        /// Warning to performance and environment trace.
        /// </summary>
        /// <param name="reasons">What we are doing at this moment; <see cref="Reasons"/></param>
        /// <param name="opCode">Trace detail message. <see cref="OPCode"/> </param>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        /// <remarks>opCode is for performance tracing only.</remarks>
        public static void RecordWarning(Reasons reasons, OPCode opCode, string configuration, string text, params object[] parameters)
        {
            // The prefix is added only to the performance text. For example, text "Disk {0}" with
            // parameter "full" becomes "WARNING: Disk full", while null or empty text becomes just
            // "WARNING".
            var textMessage = MakeText(text, parameters);
            if(!String.IsNullOrEmpty(textMessage))
                textMessage = textMessage.Insert(0, @"WARNING: ");
            else
                textMessage = @"WARNING";

            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, textMessage);
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, textMessage);
            // Adapters get level Warning and the original text, without the prefix.
            SimpleTraceActions[reasons & Reasons.Diagnostic].Invoke(RecordLevel.Warning, configuration, text, parameters);
        }

        #endregion

        #region RecordError

        /// <summary>
        /// Error to environment trace.
        /// </summary>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void RecordError(string configuration, string text, params object[] parameters)
        {
            // Writes to all adapters at level Error, independent of any reasons flags.
            RecordByEnvironmentTrace(RecordLevel.Error, configuration, text, parameters);
        }

        /// <summary>
        /// Error to environment trace.
        /// </summary>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="exception">Exception of the Error record entry.</param>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void RecordError(string configuration, Exception exception)
        {
            // Hands the exception object itself to every adapter rather than a message text.
            RecordByEnvironmentTrace(RecordLevel.Error, configuration, exception);
        }

        /// <summary>
        /// Error to performance trace.
        /// </summary>
        /// <param name="opCode">Activity of our error. <see cref="OPCode"/> </param>
        /// <param name="exception">Exception of the Error record entry.</param>
        // ReSharper disable once MemberCanBePrivate.Global
        public static void RecordError(OPCode opCode, Exception exception)
        {
            // Not gated by reasons or settings: every call goes straight to the real-time trace.
            TraceEvent.TraceError(opCode, exception);
        }
        /// <summary>
        /// Error to performance trace.
        /// </summary>
        /// <param name="opCode">Activity of our error. <see cref="OPCode"/> </param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        public static void RecordError(OPCode opCode, string text)
        {
            // Also ungated; the text is wrapped in an exception so it takes the same error path as
            // the exception overload above.
            RecordErrorInternal(opCode, text);
        }

        /// <summary>
        /// Error to performance and environment trace.
        /// </summary>
        /// <param name="reasons">What we are doing at this moment; <see cref="Reasons"/></param>
        /// <param name="opCode">Trace detail message. <see cref="OPCode"/> </param>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="text">Format string. See <code>String.Format</code></param>
        /// <param name="parameters">Parameters of Records entry.</param>
        /// <remarks>opCode is for performance tracing only.</remarks>
        public static void RecordError(Reasons reasons, OPCode opCode, string configuration, string text, params object[] parameters)
        {
            var textMessage = MakeText(text, parameters);

            // These two lookups write the message as a plain record; the Error bit is handled
            // separately by the error table below.
            SimpleRecordActions[reasons & Reasons.Performance].Invoke(opCode, textMessage);
            SimpleRecordActions[reasons & Reasons.LiveRecording].Invoke(opCode, textMessage);
            // The error table only ever holds None and Error, and masking yields one of those two,
            // so this call either does nothing or traces textMessage wrapped as an exception. With
            // reasons Performance | Error the message is therefore traced once as a plain record
            // and once as an error.
            SimpleRecordErrorActions[reasons & Reasons.Error].Invoke(opCode, textMessage);
            SimpleTraceActions[reasons & Reasons.Diagnostic].Invoke(RecordLevel.Error, configuration, text, parameters);
        }

        /// <summary>
        /// Error to performance and environment trace.
        /// </summary>
        /// <param name="reasons">What we are doing at this moment; <see cref="Reasons"/></param>
        /// <param name="opCode">Trace detail message. <see cref="OPCode"/> </param>
        /// <param name="configuration">Configuration Parameter for the Environment Adapter method, e.g. Category-Type.</param>
        /// <param name="exception">Exception of the Error record entry.</param>
        public static void RecordError(Reasons reasons, OPCode opCode, string configuration, Exception exception)
        {
            // Unlike the other overloads, this one bypasses the dispatch tables, so settings and
            // no-op registrations have no effect. LiveRecording alone is enough, and the exception
            // is traced only once even when both Performance and LiveRecording are set.
            if ((reasons & Reasons.Performance) == Reasons.Performance
                || (reasons & Reasons.LiveRecording) == Reasons.LiveRecording)
            {
                RecordError(opCode, exception);
            }
            // The Diagnostic bit sends the exception to every adapter, independent of the
            // performance branch.
            if ((reasons & Reasons.Diagnostic) == Reasons.Diagnostic)
            {
                RecordError(configuration, exception);
            }
        }

        /// <summary>
        /// Error to performance and environment trace, without a configuration parameter.
        /// </summary>
        public static void RecordError(Reasons reasons, OPCode opCode, string text)
        {
            RecordError(reasons, opCode, null, text);
        }

        /// <summary>
        /// Error record of an exception, without a configuration parameter.
        /// </summary>
        public static void RecordError(Reasons reasons, OPCode opCode, Exception exception)
        {
            RecordError(reasons, opCode, null, exception);
        }

        #endregion
        
        #region Record Scope

        /// <summary>
        /// Creats an scope for recording without a text
        /// </summary>
        public static IRecorderScope RecordScope(Reasons reasons, OPCode opCode)
        {
            return RecordScopeActions[reasons].Invoke(reasons, opCode, null, null, null, null);
        }

        /// <summary>
        /// Creats an scope for recording
        /// </summary>
        /// <param name="reasons">What we shall record (e.g. Environment-Trace or Performance)</param>
        /// <param name="opCode">Performance Trace detail information</param>
        /// <param name="text">text of the scope trace</param>
        public static IRecorderScope RecordScope(Reasons reasons, OPCode opCode, string text)
        {
            // ReSharper disable once RedundantArgumentDefaultValue
            return RecordScopeActions[reasons].Invoke(reasons, opCode, text, null, null, null);
        }

        /// <summary>
        /// Creats an scope for recording
        /// </summary>
        /// <param name="reasons">What we shall record (e.g. Environment-Trace or Performance)</param>
        /// <param name="opCode">Performance Trace detail information</param>
        /// <param name="text">text of the scope trace</param>
        /// <param name="arguments">Arguments for <paramref name="text"/></param>
        public static IRecorderScope RecordScope(Reasons reasons, OPCode opCode, string text, params object[] arguments)
        {
            // Formatting happens before the lookup, so the scope receives finished text, and the
            // lookup uses the unmasked reasons value. A call with only three arguments binds to
            // the overload above, not to this one.
            var textMessage = MakeText(text, arguments);
            // ReSharper disable once RedundantArgumentDefaultValue
            return RecordScopeActions[reasons].Invoke(reasons, opCode, textMessage, null, null, null);
        }

        /// <summary>
        /// Creats an scope for recording
        /// </summary>
        /// <param name="reasons">What we shall record (e.g. Environment-Trace or Performance)</param>
        /// <param name="opCode">Performance Trace detail information</param>
        /// <param name="traceCategory">Category of messages in an Environment-Trace</param>
        /// <param name="text">Text of the scope trace</param>
        /// <param name="instance">Instance wich is in an other scope</param>
        public static IRecorderScope RecordScope(Reasons reasons, OPCode opCode, string text, string traceCategory, object instance, params object[] parameters)
        {
           // Text and parameters are passed on unformatted, and the chosen factory decides which
           // arguments are used; a plain performance scope ignores traceCategory, instance and
           // parameters.
           return RecordScopeActions[reasons].Invoke(reasons, opCode, text, traceCategory, instance, parameters);
        }

        /// <summary>
        /// Creats an scope for recording; serves the calls that name the instance
        /// (<c>instance: this</c>), with or without text and category, like the overload above.
        /// </summary>
        public static IRecorderScope RecordScope<TInstance>(Reasons reasons, OPCode opCode, string text = null, string traceCategory = null, TInstance instance = default(TInstance), params object[] parameters)
        {
            return RecordScopeActions[reasons].Invoke(reasons, opCode, text, traceCategory, instance, parameters);
        }

        /// <summary>
        /// Creats an scope for recording; serves the calls that name the source object and the
        /// text's parameter (<c>sourceObject: this, fmtParams: ...</c>), like the overloads above.
        /// </summary>
        public static IRecorderScope RecordScope<TSource>(Reasons reasons, OPCode opCode, string text = null, string traceCategory = null, TSource sourceObject = default(TSource), object fmtParams = null)
        {
            return RecordScopeActions[reasons].Invoke(reasons, opCode, text, traceCategory, sourceObject, fmtParams == null ? null : new[] { fmtParams });
        }

        /// <summary>
        /// Creats an scope for recording; serves the calls that name the category and the
        /// user-interface object (<c>traceCategory: ..., uiObject: this</c>), like the overloads above.
        /// </summary>
        public static IRecorderScope RecordScope<TUiObject>(Reasons reasons, OPCode opCode, string text = null, string traceCategory = null, TUiObject uiObject = default(TUiObject))
        {
            return RecordScopeActions[reasons].Invoke(reasons, opCode, text, traceCategory, uiObject, null);
        }

        /// <summary>
        /// Creates a specific Environment-Trace scope
        /// </summary>
        /// <param name="traceCategory">Category of messages in an Environment-Trace</param>
        /// <param name="instance">Instance wich is in an other scope (e.g. <code>this</code>)</param>
        /// <param name="parameters">Parameter for trace message</param>
        public static IRecorderScope RecordScope(string traceCategory, object instance, params object[] parameters)
        {
            // ReSharper disable once RedundantArgumentDefaultValue
            return RecordScopeActions[Reasons.Diagnostic].Invoke(Reasons.Diagnostic, OPCode.None, null, traceCategory, instance, parameters);
        }
        #endregion

        #endregion

        #endregion

        #region internal methods

        /// <summary>
        /// Gets the collection of EnvironmentAdapters; Dictionary-Key = ApplicationEnvironment
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once InconsistentNaming
        internal static ConcurrentDictionary<int, IEnvironmentTraceAdapter> EnvironmentAdapters
        {
            get
            {
                // LazyInitializer creates the map on first use, and if two threads race, both see
                // the same instance.
                return LazyInitializer.EnsureInitialized(ref _environmentAdapters, () =>
                {
                    return new ConcurrentDictionary<int, IEnvironmentTraceAdapter>();
                });
            }
        }

        /// <summary>
        /// Gets the EnvironmentTraceAdapter for the current environment set with DmsRecorder.Environment;
        /// </summary>
        internal static IEnvironmentTraceAdapter GetTraceAdapter()
        {
            IEnvironmentTraceAdapter traceAdapter = null;

            // No adapter is looked up while Environment is None. Otherwise the accumulated flags
            // form one integer key, so with Environment A | B only an adapter registered for A | B
            // is returned, not one registered for A or for B.
            if (Environment != RecorderEnvironment.None)
                traceAdapter = GetTraceAdapterForEnvironment((int) Environment);

            return traceAdapter;
        }

        /// <summary>
        /// Gets the EnvironmentTraceAdapter for the given environment;
        /// </summary>
        internal static IEnvironmentTraceAdapter GetTraceAdapterForEnvironment(int environmentId)
        {
            // TryGetValue leaves resultValue null when no adapter is registered for the id, and
            // callers receive that null as the result.
            EnvironmentAdapters.TryGetValue(environmentId, out IEnvironmentTraceAdapter resultValue);

            return resultValue;
        }

        #endregion

        #region private members

        #region Factory-Methods
        
        /// <summary>
        /// The built-in entries map None to the no-op and both Performance and Error to the real
        /// trace; the static constructor adds the rest. The table is a plain Dictionary that is
        /// filled only during static construction and only read afterwards.
        /// </summary>
        private static IDictionary<Reasons, Action<OPCode, string>> SimpleRecordActions => LazyInitializer.EnsureInitialized(ref _simpleRecordActions, () =>
            new Dictionary<Reasons, Action<OPCode, string>>{
                { Reasons.None,        RecordDummy },
                { Reasons.Performance, RecordPerformance },
                { Reasons.Error,       RecordPerformance }});

        
        /// <summary>
        /// This table is never extended, so it only tells None apart from Error.
        /// </summary>
        private static IDictionary<Reasons, Action<OPCode, string>> SimpleRecordErrorActions => LazyInitializer.EnsureInitialized(ref _simpleRecordErrorActions, () =>
            new Dictionary<Reasons, Action<OPCode, string>>{
                { Reasons.None,        RecordErrorDummy},
                { Reasons.Error,       RecordErrorInternal }});

        
        /// <summary>
        /// Mirrors SimpleRecordActions for calls that carry integer values, and the static
        /// constructor extends it in the same way.
        /// </summary>
        private static IDictionary<Reasons, Action<OPCode, string, Int32[]>> RecordActionsWithValues => LazyInitializer.EnsureInitialized(ref _recordActionsWithValues, () =>
            new Dictionary<Reasons, Action<OPCode, string, Int32[]>>{
                { Reasons.None,        RecordDummyWithValues },
                { Reasons.Performance, RecordPerformanceWithValues },
                { Reasons.Error,       RecordPerformanceWithValues }});



        /// <summary>
        /// Only None and Diagnostic are registered and the constructor adds nothing, so settings
        /// cannot switch environment tracing; it depends only on the Diagnostic bit of each call.
        /// </summary>
        private static IDictionary<Reasons, Action<RecordLevel, string, string, object[]>> SimpleTraceActions => LazyInitializer.EnsureInitialized(ref _simpleTraceActions, () =>
            new Dictionary<Reasons, Action<RecordLevel, string, string, object[]>>{
                { Reasons.None,        RecordByEnvironmentTraceDummy },
                { Reasons.Diagnostic,  RecordByEnvironmentTrace }});



        private static IDictionary<Reasons, Func<Reasons, OPCode, string, string, object, object[], IRecorderScope>> RecordScopeActions
        {
            get
            {
                // Keys here are full reasons values, not masked bits. The built-in entries cover
                // None, Performance, Diagnostic and Performance | Diagnostic, and the constructor
                // adds every other defined value and its combination with Diagnostic.
                return _recordScopeActions ?? (_recordScopeActions = LazyInitializer.EnsureInitialized(ref _recordScopeActions, () =>
                           new Dictionary<Reasons, Func<Reasons, OPCode, string, string, object, object[], IRecorderScope>>{
                               { Reasons.None,        CreateEmptyRecordScope},
                               { Reasons.Performance, CreateDefaultRecorderScope },
                               { Reasons.Diagnostic,  CreateDefaultEnvironmentScope },
                               { Reasons.Performance | Reasons.Diagnostic,  CreateDefaultCombinedScope }}));
            }
        }


        #endregion

        /// <summary>
        /// Creates a formated string.
        /// </summary>
        /// <param name="text">Formatstring (See <code>Sring.Format</code>)</param>
        /// <param name="parameters">Parameters for the <paramref name="text"/></param>
        /// <returns>The formated string created by using the passed parameters.</returns>
        private static string MakeText(string text, object[] parameters)
        {
            try
            {
                // With null or empty parameters the text is returned unchanged and its braces are
                // never interpreted, so "{0}" on its own stays "{0}".
                if (parameters != null && parameters.Length > 0)
                    return String.Format(CultureInfo.CurrentCulture, text, parameters);

                return text;
            }
            catch (Exception e)
            {
                // Errors that DmsExceptionHelper classes as system exceptions are rethrown. Any
                // other error, for example from a format string "{0} {1}" given one parameter,
                // gives the fixed placeholder text instead of failing the recording call.
                if (DmsExceptionHelper.IsSystemException(e))
                    throw;

                return "Format-ERROR";
            }
        }

        /// <summary>
        /// Checks for concrete Application-Names (= processes) and sends the corresponding Prod-IDs to the RealTimeTracer
        /// </summary>
        private static void InitializeRealTimeTracer()
        {
            // ReSharper disable once EmptyGeneralCatchClause
            try
            {
                // Maps a lowercased entry assembly name to an id and a display name for the trace;
                // the key is lowercased so that the lookup below, which also lowercases, ignores
                // case.
                var assemblyMap = new Dictionary<string, Tuple<string, string>>
                {
                    {"archie32".ToLower(), new Tuple<string, string>("K0005199", "PELDEREL classic Shared-Basis") },
                };

                // GetEntryAssembly returns null when the process was not started from a managed
                // executable, and in that case nothing is traced.
                var entryAssebmly = Assembly.GetEntryAssembly();
                if (entryAssebmly != null)
                {
                    var assemblyName = entryAssebmly.GetName();
                    // Only a process whose entry assembly name is in the map, and is not equal to
                    // the excluded name when both are compared in upper case, sends its identity
                    // values to the trace.
                    if(!String.Equals(assemblyName.Name.ToUpperInvariant(), @"Arbeitsplatz.exe".ToUpperInvariant())
                       && assemblyMap.ContainsKey(assemblyName.Name.ToLower()))
                    {
                        // The tuple is fetched by the same lowercased key tested above, so the
                        // indexer finds it.
                        var appId = assemblyMap[assemblyName.Name.ToLower()].Item1;
                        var appName = assemblyMap[assemblyName.Name.ToLower()].Item2;
                        // Five values are emitted in a fixed order: the mapped id and name, a
                        // fixed version string, and then the actual executable name and its
                        // assembly version.
                        TraceEvent.Trace(OPCode.General.AppId, appId);
                        TraceEvent.Trace(OPCode.General.AppName, appName);
                        TraceEvent.Trace(OPCode.General.AppVersion, "V.8.0E");
                        
                        TraceEvent.Trace(OPCode.General.ExeFile, assemblyName.Name);
                        TraceEvent.Trace(OPCode.General.ExeFileVersion, assemblyName.Version.ToString());
                    }
                }
            }
            catch
            {
                // Do nothing here if we cannot initialize RealTimeTracer
            }
        }

        #region Factory-Methodes

        /// <summary>
        /// Does not nothing but has the correct method signature
        /// </summary>
        private static void RecordDummy(OPCode opCode, string text)
        {
        }

        /// <summary>
        /// Records performance trace
        /// </summary>
        private static void RecordPerformance(OPCode opCode, string text)
        {
            // Target of every enabled text-only reason; it traces whatever opCode and text it is
            // given.
            TraceEvent.Trace(opCode, text);
        }

        /// <summary>
        /// Does not nothing but has the correct method signature
        /// </summary>
        private static void RecordDummyWithValues(OPCode opCode, string text, Int32[] values)
        {
        }

        /// <summary>
        /// Records performance trace
        /// </summary>
        private static void RecordPerformanceWithValues(OPCode opCode, string text, Int32[] values)
        {
            // Target of every enabled reason in the values table; the integer values are handed to
            // the trace together with the text.
            TraceEvent.Trace(opCode, text, values);
        }


        /// <summary>
        /// Does not nothing but has the correct method signature
        /// </summary>
        private static void RecordErrorDummy(OPCode opCode, string text)
        {
        }

        /// <summary>
        /// Records performance-error trace
        /// </summary>
        private static void RecordErrorInternal(OPCode opCode, string text)
        {
            // The text becomes the message of a DmsRecorderErrorException, which is not thrown
            // here; TraceError receives it in the same form as a caught exception.
            var recorderInternalException = new DmsRecorderErrorException(text);
            TraceEvent.TraceError(opCode, recorderInternalException);
        }
        

        /// <summary>
        /// Dummy - Does not nothing but has the correct method signature
        /// </summary>
        private static void RecordByEnvironmentTraceDummy(RecordLevel level, string configuration, string text, params object[] arguments)
        {
        }

        /// <summary>
        /// Creates an environment record.
        /// </summary>
        /// <param name="level">Record level</param>
        /// <param name="configuration">Configuration parameter; e.g. Category</param>
        /// <param name="text">text</param>
        /// <param name="arguments">text-argumants</param>
        private static void RecordByEnvironmentTrace(RecordLevel level, string configuration, string text, params object[] arguments)
        {
            // Every registered adapter receives the record, whatever the Environment property
            // holds, and null entries are skipped.
            foreach (var traceAdapter in EnvironmentAdapters.Values)
            {
                if(traceAdapter != null)
                    traceAdapter.Trace(level, configuration, text, arguments);
            }
        }

        /// <summary>
        /// Creates an environment record.
        /// </summary>
        /// <param name="level">Record level</param>
        /// <param name="configuration">Configuration parameter; e.g. Category</param>
        /// <param name="exception">Exception</param>
        private static void RecordByEnvironmentTrace(RecordLevel level, string configuration, Exception exception)
        {
            // Same fan-out as above, but passing the exception object instead of text and
            // arguments.
            foreach (var traceAdapter in EnvironmentAdapters.Values)
            {
                if (traceAdapter != null)
                    traceAdapter.Trace(level, configuration, exception);
            }
        }
        
        /// <summary>
        /// Creates a default Tracing-Scope
        /// </summary>
        private static IRecorderScope CreateDefaultRecorderScope(Reasons reasons, OPCode opCode, string text,
            string traceCategory, object instance, object[] parameters)
        {
            // Ignores traceCategory, instance and parameters, so a performance-only scope never
            // carries environment details.
            return new RecorderScope(reasons, opCode, text);
        }

        /// <summary>
        /// Creates an empty Tracing-Scope
        /// </summary>
        private static IRecorderScope CreateEmptyRecordScope(Reasons reasons, OPCode opCode, string text,
            string traceCategory, object instance, object[] parameters)
        {
            // Used for every disabled reason; all arguments are discarded.
            return new EmptyRecorderScope();
        }

        /// <summary>
        /// Creates an Tracing-Scope for Environments
        /// </summary>
        private static IRecorderScope CreateDefaultEnvironmentScope(Reasons reasons, OPCode opCode, string text,
            string traceCategory, object instance, object[] parameters)
        {
            // Takes only the environment details; reasons and opCode are dropped, so this scope
            // carries no performance opCode.
            return new RecorderEnvironmentScope(text, traceCategory, instance, parameters);
        }

        /// <summary>
        /// Creates combined Tracing-Scope (Environment + Performance)
        /// </summary>
        private static IRecorderScope CreateDefaultCombinedScope(Reasons reasons, OPCode opCode, string text,
            string traceCategory, object instance, object[] parameters)
        {
            // Passes every argument on, so the scope carries both the performance opCode and the
            // environment details.
            return new RecorderScope(reasons, opCode, text, traceCategory, instance, parameters);
        }

        #endregion
        #endregion
    }
}
