/*
 * Provides the shared plumbing for the host's COM add-in class: it holds the Office application
 * adapter, sets up and tears down client tracing and exception handling, reads startup strings,
 * and releases COM proxies. A derived class sets ApplicationAdapter, and until it does,
 * StartUpString has nothing to ask. The expected order is InitializeTracing, then
 * InitializeExceptionHandlers, and on shutdown TerminateExceptionHandlers before TerminateTracing.
 * Every step records through DmsRecorder. Failures are recorded and swallowed unless
 * DmsExceptionHelper.IsSystemException classifies them as system exceptions, which are rethrown.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;
using Torderel.PeldeRel.OI.AddIn.OfficeApp.Tracing;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.OI.AddIn.OfficeApp.ExceptionHandling;

#endregion // Using directives

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    /// <summary>
    /// PELDEREL desktop-integration COM-Add-In-Office-Applications base-class.
    /// </summary>
    [ComVisible(true)]
    public abstract class ConnectBase
        : IDisposable
    {
        #region IDisposable Implementation

        /// <summary>
        /// Disposes only the exception handler, through Dispose(true). The environment adapter is
        /// not touched here and is released only by TerminateTracing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Owned and assigned by the derived class. Null until it is set and after it has been
        /// disposed and reset, and every consumer here checks for null first.
        /// </summary>
        protected IOfficeApplicationAdapter ApplicationAdapter
        {
            get;
            set;
        }

        #endregion // IDisposable Implementation

        #region WizMethods

        /// <summary>
        /// Returns the adapter's initial startup string for the given name, and the recorder scope
        /// logs the same value it returns.
        /// </summary>
        protected string StartUpString(string name)
        {
            string result;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development, AddInModule.StartUpString, name, null, this))
            {
                // With no adapter, the method does not throw: it returns an empty string and
                // records an error. Callers comparing the result, for example with "English",
                // therefore take their non-matching branch.
                if (ApplicationAdapter != null)
                {
                    result = ApplicationAdapter.GetInitialStartupString(name);
                }
                else
                {
                    result = string.Empty;

                    DmsRecorder.RecordError(Reasons.Production, AddInModule.StartUpString, null, "application-adapter is <null>!");
                }
                // Set inside the using block so the traced return value is recorded before the
                // scope closes.
                scope.SetScopeReturnValue(result);
            }
            return result;
        }

        /// <summary>
        /// Registers a new OiEnvironmentAdapter with DmsRecorder as the Client environment tracer.
        /// If this fails, the error is recorded without that tracer attached.
        /// </summary>
        protected void InitializeTracing()
        {
            try
            {
                _environmentAdapter = new OiEnvironmentAdapter();

                DmsRecorder.AddEnvironmentTracer(RecorderEnvironment.Client, _environmentAdapter);
            }
            catch (Exception exc)
            {
                // System exceptions propagate to the caller. Any other failure leaves the add-in
                // running without environment tracing.
                if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                // tracing NOT availlable!
                DmsRecorder.RecordError(Reasons.Production, AddInModule.InitializeTracing, null, exc);
                // out of disaster!!
            }
        }

        /// <summary>
        /// Disposes the environment adapter if it implements IDisposable and clears the field. A
        /// second call finds null and does nothing.
        /// </summary>
        protected void TerminateTracing()
        {
            try
            {
                (_environmentAdapter as IDisposable)?.Dispose();
                // Cleared even when the adapter is not disposable, so a later InitializeTracing
                // starts from a fresh instance.
                _environmentAdapter = null;
            }
            catch (Exception exc)
            {
                if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                // no DmsRecorder available!  
                // no error-msg-box can be shown -> so shut-up silently!
            }
        }

        /// <summary>
        /// Creates and starts the add-in's exception handler, which the class owns until
        /// TerminateExceptionHandlers or Dispose releases it.
        /// </summary>
        protected void InitializeExceptionHandlers()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.InitializeExceptionHandlers, null, null, this))
            {
                try
                {
                    _exceptionHandler = new OiExceptionHandler();
                    // The field is assigned before initialization runs, so if
                    // InitializeExceptionHandling throws, the instance is still held and is
                    // disposed later.
                    _exceptionHandler.InitializeExceptionHandling();

                    scope.RecordInformation("DONE");
                }
                catch (Exception exc)
                {
                    // Non-system failures are recorded and swallowed, so construction of the
                    // add-in continues without exception handling.
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.InitializeExceptionHandlers, null, exc);
                    // out of disaster!!
                }
            }
        }

        /// <summary>
        /// Releases the exception handler inside a recorder scope, so tracing must still be active
        /// when this is called.
        /// </summary>
        protected void TerminateExceptionHandlers()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Production, AddInModule.TerminateExceptionHandlers, null, null, this))
            {
                try
                {
                    // The null check makes repeated calls, or a call after Dispose, a no-op apart
                    // from the "DONE" record.
                    if (_exceptionHandler != null)
                    {
                        _exceptionHandler.Dispose();
                        _exceptionHandler = null;
                    }
                    scope.RecordInformation("DONE");
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                    DmsRecorder.RecordError(Reasons.Production, AddInModule.TerminateExceptionHandlers, null, exc);
                    // out of disaster!!
                }
            }
        }

        /// <summary>
        /// Releases one runtime-callable-wrapper reference on a COM proxy. Null input and non-COM
        /// objects are only recorded as warnings.
        /// </summary>
        protected void Nar(object o)
        {
            try
            {
                // A managed object that is not a COM object is left untouched, because
                // ReleaseComObject would throw for it.
                if (o != null && !Marshal.IsComObject(o))
                {
                    DmsRecorder.RecordWarning(Reasons.Development, AddInModule.Nar, null, "specified COM-proxy is NOT a COM-object!");
                    return;
                }

                if (o != null)
                {
                    // ReleaseComObject returns the wrapper's remaining reference count. For
                    // example, a proxy obtained twice returns 1 after one release, and 0 means the
                    // wrapper is fully released.
                    int refCount = Marshal.ReleaseComObject(o);
                    // A positive count means other references to the same wrapper still exist.
                    // This is only a development warning.
                    if (refCount > 0)
                    {
                        DmsRecorder.RecordWarning(Reasons.Development, AddInModule.Nar, null, string.Format("resulting ref-count is > 0! ({0})", refCount));
                    }
                    // A negative result is recorded as a production error rather than thrown.
                    if (refCount < 0)
                    {
                        DmsRecorder.RecordError(Reasons.Production, AddInModule.Nar, null, string.Format("resulting ref-count is negativ! ({0})", refCount));
                    }
                }
                else
                {
                    // Null is tolerated, so callers can pass callback arguments without checking
                    // them first.
                    DmsRecorder.RecordWarning(Reasons.Development, AddInModule.Nar, null, "specified COM-proxy is <null>!");
                }
            }
            catch (Exception exc)
            {
                // Anything ReleaseComObject throws, other than a system exception, is recorded so
                // that callers in finally blocks are not disrupted.
                if (DmsExceptionHelper.IsSystemException(exc)) { throw; }
                DmsRecorder.RecordError(Reasons.Production, AddInModule.Nar, null, exc);
            }
        }

        #endregion WizMethods

        #region Private Events

        /// <summary>
        /// Only the managed exception handler is released. The disposing flag is false only if some
        /// caller passes false, and then nothing happens.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _exceptionHandler?.Dispose();
                _exceptionHandler = null;
            }
        }
        #endregion Private Events

        #region private attributes

        /// <summary>
        /// Set by InitializeTracing and cleared by TerminateTracing. It is typed as the interface,
        /// so disposal goes through an IDisposable cast.
        /// </summary>
        private IEnvironmentTraceAdapter _environmentAdapter;

        /// <summary>
        /// Set by InitializeExceptionHandlers. It is disposed and nulled by either
        /// TerminateExceptionHandlers or Dispose, whichever runs first.
        /// </summary>
        private OiExceptionHandler _exceptionHandler;

        #endregion private attributes
    }
}
