/*
 * Installs a COM message filter on the current single-threaded apartment, so that Excel calls
 * rejected because the application is busy are retried instead of failing at once. The constructor
 * registers the filter with CoRegisterMessageFilter and keeps the filter it replaced, and Dispose
 * puts that previous filter back. While this filter is installed, COM calls the three
 * IOleMessageFilter callbacks on this thread, and each callback records its arguments and its
 * answer to tracing. Create the instance on an STA thread and dispose it there once the Excel work
 * is over, because the registration belongs to the thread and lasts until it is revoked.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

#region netweaver

using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Implementation des COM-Message-Filters.
    /// </summary>
    public sealed class ExcelComMessageFilter : IOleMessageFilter, IDisposable
    {
        #region Ctors / Dtor

        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ExcelComMessageFilter()
        {
            // A constructed instance is always registered, because any failure throws from here
            // and no object is returned that would need disposing.
            RegisterMessageFilter();
        }

        #endregion Ctors / Dtor

        #region IOleMessageFilter

        /// <summary>
        /// Darüber werden eingehende COM-Aufrufe unterbrochen und können entsprechend behandelt werden.
        /// </summary>
        /// <param name="dwCallType">Aufrufart (Office spricht von Command-Type, was aber falsch ist!).</param>
        /// <param name="htaskCaller">Handle, das die einkommende-Anfrage entgegen nimmt.</param>
        /// <param name="dwTickCount">Anzahl verstrichener Millisekunden.</param>
        /// <param name="lpInterfaceInfo">Schnittstellendaten, aber nicht unbedingt immer gefüllt.</param>
        /// <returns> Antwort auf den eingehenden Aufruf (immer 0).</returns>
        public int HandleInComingCall(
            [In] uint dwCallType,
            [In] IntPtr htaskCaller,
            [In] uint dwTickCount,
            [MarshalAs(UnmanagedType.LPArray), In]
            InterfaceInfo[] lpInterfaceInfo)
        {
            // Zero is SERVERCALL_ISHANDLED in COM, so every incoming call is accepted, whatever
            // its type and however long it has waited.
            var retVal = 0; // check with SERVERCALL_*
            using (var scope = DmsRecorder.RecordScope(Reasons.ComMessageFilter, OpCodes.AdapterInfrastructureModule.HandleInComingCall,
                                                       string.Format(@"call-type = {0} | ticks = {1}", dwCallType, dwTickCount)))
            {
                scope.SetScopeReturnValue(string.Format(@"result = {0}", retVal));
            }
            return retVal;
        }

        /// <summary>
        /// Callback falls die ursprüngliche Anfrage an die COM-Schnittstelle abgelehnt worden ist.
        /// </summary>
        /// <param name="htaskCallee">Steht für den applikationsspezifischen Empfänger des Aufrufs.</param>
        /// <param name="dwTickCount">Anzahl verstrichener Millisekunden.</param>
        /// <param name="dwRejectType">Aufrufart die zurückgegeben wurde.</param>
        /// <remarks>Ist die Anwendung beschäftigt, wird die Anfrage nach einer Wartezeit neu gesendet.</remarks>
        /// <returns> Wert &lt; 0 =&gt; Aufruf abbrechen.
        ///           Wert &gt; 0 =&gt; neu senden, wenn eine bestimmte Zeit vergangen ist. </returns>
        public int RetryRejectedCall([In] IntPtr htaskCallee,[In] uint dwTickCount,[In] uint dwRejectType)
        {
            // Minus one tells COM to cancel the outgoing call, so every rejection other than the
            // busy case reaches the caller as a failed call.
            var retVal = -1; // check with RETRYCALL_*
            using (var scope = DmsRecorder.RecordScope(Reasons.ComMessageFilter, OpCodes.AdapterInfrastructureModule.RetryRejectedCall,
                                                       string.Format(@"reject-type = {0} | ticks = {1}", dwRejectType, dwTickCount)))
            {
                // Reject type 2 is SERVERCALL_RETRYLATER, and answering 1000 makes COM wait one
                // second and then send the same call again. dwTickCount is never checked, so these
                // retries go on for as long as Excel keeps rejecting the call as busy.
                if (dwRejectType == 2) // busy
                {
                    retVal = 1000;
                }
                scope.SetScopeReturnValue(string.Format(@"result = {0}", retVal));
            }

            return retVal;
        }

        /// <summary>
        /// Callback wenn etwa während der Wartezeit, der Benutzer irgendetwas anderes machen will (Office nennt es noch Send-Message Typ! Vorsicht verwirrend)
        /// </summary>
        /// <param name="htaskCallee">Aufrufer welches Handle der gewünschte Benutzer ist.</param>
        /// <param name="dwTickCount">Aufrufinfo der Zeit.</param>
        /// <param name="dwPendingType">Aufruftyp.</param>
        /// <returns>Wie mit der anstehenden Nachricht verfahren werden soll.</returns>
        public int MessagePending([In] IntPtr htaskCallee,[In] uint dwTickCount,[In] uint dwPendingType)
        {
            // Two is PENDINGMSG_WAITDEFPROCESS, so COM keeps waiting for the reply and gives the
            // pending message its default handling instead of cancelling the call.
            var retVal = 2; // check with PENDINGMSG_*
            using (var scope = DmsRecorder.RecordScope(Reasons.ComMessageFilter, OpCodes.AdapterInfrastructureModule.MessagePending,
                                                       string.Format(@"pending-type = {0} | ticks = {1}", dwPendingType, dwTickCount)))
            {
                scope.SetScopeReturnValue(string.Format(@"result = {0}", retVal));
            }

            return retVal;
        }

        #endregion IOleMessageFilter

        #region COM Message Filter Registratur

        /// <summary>
        /// Registriert den Filter, um beginn einer COM-Kommunikation überprüfen zu können.
        /// </summary>
        private void RegisterMessageFilter()
        {
            // CoRegisterMessageFilter only works in a single-threaded apartment, so any other
            // thread is refused before a trace scope opens or any state changes.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                throw new InvalidOperationException(@"COM-message-filter can only be set in STA-thread!");
            }

            IOleMessageFilter oldFilter;
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeAdapters, OpCodes.AdapterInfrastructureModule.RegisterMessageFilter))
            {
                // COM installs this object as the thread's filter and returns the filter that was
                // active before, which is null when none was set.
                var hr = NativeMethods.CoRegisterMessageFilter(this, out oldFilter);
                if (hr != CommonOleReturnValues.S_OK)
                {       
                    throw new InvalidOperationException(@"COM message-filter could NOT be registered!");
                }
                scope.RecordInformation(@"Registering COM message-filter SUCCESSFULL!");
                OldMessageFilter = oldFilter;
                scope.RecordInformation(string.Format(@"old message-filter = {0}", OldMessageFilter != null ? @"OK" : @"<null>"));
                IsRegistered = true;
            }
        }

        /// <summary>
        /// Meldet den Filter ab und stellt den vorherigen Filter wieder her.
        /// </summary>
        private void RevokeMessageFilter()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeAdapters, OpCodes.AdapterInfrastructureModule.RevokeMessageFilter,
                                                       string.Format(@"registered = {0}", IsRegistered)))
            {
                // The flag lets the revoke run at most once: after the first pass it is false, and
                // a later Dispose only writes the trace scope.
                if (IsRegistered)
                {
                    IOleMessageFilter oldFilter;
                    // Registering the old filter again replaces this one, and when
                    // OldMessageFilter is null the thread is left with no filter. The result is
                    // only traced, not checked, so the fields below are reset even if COM reports
                    // a failure.
                    var hr = NativeMethods.CoRegisterMessageFilter(OldMessageFilter, out oldFilter);
                    scope.RecordInformation(string.Format(@"revoke-result = {0}", hr));
                    // A previous filter that is a COM object is held through a runtime callable
                    // wrapper, so that reference is released here, while a managed filter needs no
                    // release.
                    if ((null != OldMessageFilter) && Marshal.IsComObject(OldMessageFilter))
                    {
                        Marshal.ReleaseComObject(OldMessageFilter);
                        scope.RecordInformation(@"OLD message-filter RELEASED!");
                    }
                    OldMessageFilter = null;
                    IsRegistered = false;
                    scope.RecordInformation(@"current message-filter RESET");
                }
            }
        }

        #endregion COM Message Filter Registratur

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion Dispose

        #region Members

        private IOleMessageFilter OldMessageFilter { get; set; }
        private bool IsRegistered { get; set; }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">done?.</param>
        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path revokes the filter; there is no finalizer, so an
            // instance that is never disposed leaves its filter registered on the thread.
            if (disposing)
            {
                RevokeMessageFilter();
            } // ensure to revoke the filter, when disposing
        }

        #endregion Members
    }
}
