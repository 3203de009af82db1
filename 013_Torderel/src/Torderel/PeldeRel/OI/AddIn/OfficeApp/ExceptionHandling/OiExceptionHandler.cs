/*
 * Sets up and tears down exception logging for the add-in. InitializeExceptionHandling opens a
 * protocol only when the ExceptionTrace setting is true, then subscribes a first-chance handler
 * and an unhandled-exception handler on the current AppDomain. Dispose reverses this order: it
 * detaches the handlers, then terminates the protocol. ExceptionProtocol is the shared state:
 * Guid.Empty means no protocol, and the first-chance handler writes a full entry only when it is
 * set. It always sends a one-line summary to System.Diagnostics.Trace. Each step is recorded
 * through DmsRecorder scopes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using static Torderel.PeldeRel.Shared.Interfaces.DmsProtocol;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp.ExceptionHandling
{
    /// <summary class="code">
    /// Module for Excepion handling
    /// </summary>
    internal sealed class OiExceptionHandler : IDisposable
    {
        /// <summary class="code">
        /// Releases all resources used by this <see cref="OiExceptionHandler"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary class="code">
        /// Initializes all necessary stuff for  Exceptino handling
        /// </summary>
        internal void InitializeExceptionHandling()
        {
            // Declared with using, so the recorder scope closes when the method returns, after all
            // three steps.
            using var recorder = DmsRecorder.RecordScope(Reasons.StartUp, ExceptionHandlingModule.IniInitializeExceptionHandling, null, null, this);

            try
            {
                // The protocol is opened first, so ExceptionProtocol is already set when the
                // first-chance handler starts receiving exceptions. A step that throws skips the
                // steps after it, and the catch swallows anything that is not a system exception.
                InitializeExceptionTraceProtocol();
                recorder.RecordInformation("Exception-trace INIT");

                InitializeFirstChanceExceptionHandler();
                recorder.RecordInformation("first-chance-exception INIT");

                InitializeUnhandledExceptionHandler();
                recorder.RecordInformation("unhandled-exc-handler INIT");
            }
            catch (Exception ex)
            {
                // Don't need more catches because exceptions are recorded down below the call hierarchy

                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary class="code">
        /// Gets or sets the exception protocol.
        /// </summary>
        private Guid ExceptionProtocol { get; set; }


        /// <summary class="code">
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "exceptionProtocol")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "RecorderThreadScope", Justification = "Disposed in TerminateExceptionTraceProtocol")]
        private void Dispose(bool disposing)
        {

            // The recorder scope opens before the disposing check, so a call with false is still
            // recorded but changes nothing.
            using (DmsRecorder.RecordScope(Reasons.ShutDown, ExceptionHandlingModule.Dispose, "private", null, this))
            {
                if (!disposing)
                {
                    return;
                }
                
                // The handlers are detached before the protocol is terminated, so the first-chance
                // handler is gone by the time ExceptionProtocol returns to Guid.Empty.
                UnsubscribeUnhandledExceptionHandler();
                UnsubscribeFirstChanceExceptionHandler();
                TerminateExceptionTraceProtocol();
            }
        }

        
        /// <summary class="code">
        /// Initializes the exception trace protocol.
        /// </summary>
        /// <remarks>Recorder serializes all recordings per thread.</remarks>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "RecorderThreadScope", Justification = "Disposed in TerminateExceptionTraceProtocol")]
        private void InitializeExceptionTraceProtocol()
        {
            using var recorderScope = DmsRecorder.RecordScope(Reasons.StartUp, ExceptionHandlingModule.InitializeExceptionTraceProtocol, null, null, this);

            try
            {
                // When the setting is false, ExceptionProtocol stays Guid.Empty and first-chance
                // exceptions only reach System.Diagnostics.Trace.
                if (IsExceptionTraceOn())
                {
                    ExceptionProtocol = InitializeProtocol("DMSOiExceptionTrace", "8.12", OiGlobals.OiComponentId, null);

                    WriteLine(ExceptionProtocol, "STARTING ExceptionTrace = ON...", 0);
                    recorderScope.RecordInformation("ExceptionTrace = ON");
                }
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                // A failed open leaves the protocol off rather than half set.
                ExceptionProtocol = Guid.Empty;
            }

            // Records the Guid as the scope's result; Guid.Empty means the trace is off.
            recorderScope.SetScopeReturnValue(ExceptionProtocol);
        }


        /// <summary class="code">
        /// Terminates the exception trace protocol.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "exceptionProtocol")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "RecorderThreadScope", Justification = "Disposed below")]
        private void TerminateExceptionTraceProtocol()
        {
            // Disposed explicitly in finally. The protocol Guid is passed as text before it is
            // cleared.
            var recorderScope = DmsRecorder.RecordScope(Reasons.ShutDown, ExceptionHandlingModule.TerminateExceptionTraceProtocol,
                ExceptionProtocol.ToString(), null, this);

            try
            {
                // The Empty check means termination happens at most once, so repeated Dispose
                // calls do not terminate twice; removing an event handler that is no longer
                // attached is a no-op in .NET.
                if (ExceptionProtocol != Guid.Empty)
                {
                    TerminateProtocol(ExceptionProtocol);
                    ExceptionProtocol = Guid.Empty;
                }
            }
            finally
            {
                recorderScope?.Dispose();
            }
        }

        /// <summary class="code">
        /// Initializes the first chance exception handler.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void InitializeFirstChanceExceptionHandler()
        {
            // Subscribe to FirstChance exception logger:
            AppDomain.CurrentDomain.FirstChanceException += OnFirstChanceExceptionHandler;
            DmsRecorder.RecordInformation(Reasons.StartUp, ExceptionHandlingModule.InitializeFirstChanceExceptionHandler, "REGISTERED");
        }


        /// <summary class="code">
        /// Unsubscribes the first chance exception handler.
        /// </summary>
        private void UnsubscribeFirstChanceExceptionHandler()
        {
            // Unsubscribe from FirstChance exception logger:
            AppDomain.CurrentDomain.FirstChanceException -= OnFirstChanceExceptionHandler;
            DmsRecorder.RecordInformation(Reasons.ShutDown, ExceptionHandlingModule.UnsubscribeFirstChanceExceptionHandler, "UNREGISTERED");
        }


        /// <summary class="code">
        /// Initializes the unhandled exception handler.
        /// </summary>
        private void InitializeUnhandledExceptionHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => { };
        }


        /// <summary class="code">
        /// Unsubscribes the unhandled exception handler.
        /// </summary>
        private void UnsubscribeUnhandledExceptionHandler()
        {
        }

        /// <summary class="code">
        /// OnFirstCaseExceptionHandler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFirstChanceExceptionHandler(object sender, FirstChanceExceptionEventArgs e)
        {
            // FirstChanceException fires for every exception thrown in the AppDomain, before any
            // catch block runs, so this handler also sees exceptions that are handled later.
            if (e.Exception != null)
            {
                // Writes a one-line summary, the type's full name and the message, to the Trace
                // listeners whether or not the protocol is on.
                System.Diagnostics.Trace.TraceError($"[DMS OI] {e.Exception.GetType().FullName} | {e.Exception.Message}");

                if (ExceptionProtocol != Guid.Empty)
                {
                    WriteException(e.Exception, "> FIRST CHANCE <");
                }
            }
        }

        /// <summary class="code">
        /// Clients exception trace protocol support.
        /// </summary>
        /// <returns><c>true</c> if customer applies then <c>false</c> if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool IsExceptionTraceOn()
        {
            // Reads the boolean ExceptionTrace setting in the Tracing section for this component;
            // any non-system failure counts as off.
            bool result;

            try
            {
                // check trace setting
                result = DmsConfigDb.GetComponentSettingByStrategy<bool>(OiGlobals.OiComponentId,
                    "Tracing", "ExceptionTrace");
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                result = false;
            }

            return result;
        }


        /// <summary class="code">
        /// Writes the exception and it's trace protocol.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="additionalText">The additional text.</param>
        private void WriteException(Exception exception, string additionalText)
        {
            // Writes one entry: a line of eighty '=' characters, the optional additional text, the
            // exception's ToString, eighty dashes and the stack trace. Nothing is written for a
            // null exception or a closed protocol.
            if ((exception != null) && (ExceptionProtocol != Guid.Empty))
            {
                WriteLine(ExceptionProtocol, "=".PadRight(80, '='), 1);
                if (!string.IsNullOrEmpty(additionalText))
                {
                    WriteLine(ExceptionProtocol, additionalText, 0);
                }

                WriteLine(ExceptionProtocol, exception.ToString(), 0);
                WriteLine(ExceptionProtocol, "-".PadRight(80, '-'), 0);
                WriteLine(ExceptionProtocol, exception.StackTrace, 0);
            }
        }
    }
}
