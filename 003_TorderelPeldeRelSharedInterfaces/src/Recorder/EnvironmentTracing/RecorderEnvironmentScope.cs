/*
 * Opens one native scope per adapter registered in DmsRecorder.EnvironmentAdapters, keeps each
 * adapter's scope object in a dictionary and calls BeginScope on it. Return values and information
 * messages then go to every stored adapter. Dispose calls EndScope and disposes each scope object
 * before resetting the state. The text, category and parameters given at creation are kept, so
 * BeginScope and EndScope receive the same values.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing
{
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    internal struct RecorderEnvironmentScope : IRecorderScope
    {
        /// <summary>
        /// Default value: Initialized is false and no adapters are held, so SetScopeReturnValue,
        /// RecordInformation and Dispose write nothing.
        /// </summary>
        private static readonly RecorderEnvironmentScope RecEnvironmentScopeEmpty;

        private String _text;
        private String _traceCategory;
        private Object[] _parameters;

        private IDictionary<Reasons, Action<String, Object[]>> _simpleTraceActions;
        private IDictionary<IEnvironmentTraceAdapter, IDisposable> _nativeScopeObjects;

        internal static RecorderEnvironmentScope Empty
        {
            get
            {
                return RecEnvironmentScopeEmpty;
            }
        }

        internal Boolean Initialized { get; private set; }

        /// <summary>
        /// this() zero-fills every field, which a struct constructor needs before it may call
        /// instance members.
        /// </summary>
        public RecorderEnvironmentScope(String text, String traceCategory, Object instance, params Object[] parameters)
            : this()
        {
            _traceCategory = null;
            _parameters = null;
            _simpleTraceActions = null;
            Initialized = false;

            InitializeEnvironmentScopeObject(text, traceCategory, instance, parameters);
        }

        public void SetScopeReturnValue(Object returnValue)
        {
            if (Initialized)
            {
                foreach (IEnvironmentTraceAdapter adapter in NativeScopeObjects.Keys)
                {
                    if (adapter != null)
                    {
                        adapter.SetScopeReturnValue(NativeScopeObjects[adapter], returnValue);
                    }
                }
            }
        }

        public void RecordInformation(String text, params Object[] arguments)
        {
            // Always uses the Diagnostic entry, which traces at RecordLevel.None to every stored
            // adapter; with no adapters nothing is written.
            SimpleTraceActions[Reasons.Diagnostic](text, arguments);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private IDictionary<Reasons, Action<String, Object[]>> SimpleTraceActions
        {
            get
            {
                if (_simpleTraceActions == null)
                {
                    _simpleTraceActions = new Dictionary<Reasons, Action<String, Object[]>>
                    {
                        { Reasons.None, TraceDummy },
                        { Reasons.Diagnostic, TraceInformation },
                        { Reasons.Error, TraceError }
                    };
                }

                return _simpleTraceActions;
            }
        }

        private IDictionary<IEnvironmentTraceAdapter, IDisposable> NativeScopeObjects
        {
            get
            {
                if (_nativeScopeObjects == null)
                {
                    // The outer null check skips the LazyInitializer call once the dictionary
                    // exists, and EnsureInitialized creates it only if the field is still null.
                    _nativeScopeObjects = LazyInitializer.EnsureInitialized(ref _nativeScopeObjects, () =>
                    {
                        return new Dictionary<IEnvironmentTraceAdapter, IDisposable>();
                    });
                }

                return _nativeScopeObjects;
            }
        }

        #region Private methods

        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (Initialized)
                {
                    foreach (IEnvironmentTraceAdapter adapter in NativeScopeObjects.Keys)
                    {
                        // EndScope gets the native object before it is disposed, so the adapter
                        // can still use it.
                        EndScope(adapter, NativeScopeObjects[adapter]);
                        if (NativeScopeObjects[adapter] != null)
                        {
                            NativeScopeObjects[adapter].Dispose();
                        }
                    }

                    // Clearing and dropping the table and resetting Initialized make later
                    // SetScopeReturnValue calls do nothing.
                    NativeScopeObjects.Clear();
                    _nativeScopeObjects = null;
                }

                Initialized = false;
                _traceCategory = null;
                _parameters = null;
                _simpleTraceActions = null;
            }
        }

        /// <summary>
        /// Text, category and parameters are stored only when at least one non-null adapter exists.
        /// An adapter already in the table keeps its first scope object, yet BeginScope still runs
        /// with the new one.
        /// </summary>
        private void InitializeEnvironmentScopeObject(String text, String traceCategory, Object instance, Object[] parameters)
        {
            try
            {
                foreach (IEnvironmentTraceAdapter environmentAdapter in DmsRecorder.EnvironmentAdapters.Values)
                {
                    if (environmentAdapter != null)
                    {
                        _text = text;
                        _traceCategory = traceCategory;
                        _parameters = parameters;

                        IDisposable nativeScopeObject = environmentAdapter.GetScopeObject(text, traceCategory, instance, parameters);

                        if (!NativeScopeObjects.ContainsKey(environmentAdapter))
                        {
                            NativeScopeObjects.Add(environmentAdapter, nativeScopeObject);
                        }

                        BeginScope(environmentAdapter, nativeScopeObject);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Set even when an adapter throws, so scopes begun before the failure are still
                // ended on Dispose. For example, if the second adapter's GetScopeObject throws,
                // the first adapter's scope is ended and disposed later.
                Initialized = true;
            }
        }

        /// <summary>
        /// Null adapters are skipped here and in EndScope, and both pass the values stored during
        /// initialization.
        /// </summary>
        private void BeginScope(IEnvironmentTraceAdapter traceAdapter, IDisposable nativeScopeObject)
        {
            if (traceAdapter != null)
            {
                traceAdapter.BeginScope(nativeScopeObject, _text, _traceCategory, _parameters);
            }
        }

        private void EndScope(IEnvironmentTraceAdapter traceAdapter, IDisposable nativeScopeObject)
        {
            if (traceAdapter != null)
            {
                traceAdapter.EndScope(nativeScopeObject, _traceCategory, _parameters);
            }
        }

        private void TraceDummy(String text, Object[] arguments)
        {
        }

        private void TraceInformation(String text, Object[] arguments)
        {
            foreach (IEnvironmentTraceAdapter evironmentAdapter in NativeScopeObjects.Keys)
            {
                if (evironmentAdapter != null)
                {
                    evironmentAdapter.Trace(RecordLevel.None, _traceCategory, text, arguments);
                }
            }
        }

        /// <summary>
        /// Same fan-out as TraceInformation, but at RecordLevel.Error.
        /// </summary>
        private void TraceError(String text, Object[] arguments)
        {
            foreach (IEnvironmentTraceAdapter evironmentAdapter in NativeScopeObjects.Keys)
            {
                if (evironmentAdapter != null)
                {
                    evironmentAdapter.Trace(RecordLevel.Error, _traceCategory, text, arguments);
                }
            }
        }

        #endregion
    }
}
