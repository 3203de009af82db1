/*
 * Checks that a background load of the client list, whose first read from the data access fails,
 * writes the exception's message to the trace and leaves the list unloaded, so a later synchronous
 * load can still succeed. A stub data access throws on its first call and returns an empty list
 * afterwards, and a trace listener collects every written line so the test can wait for the
 * failure text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Xunit;

namespace Enterprise.Tests.P011
{
    /// <summary>
    /// The mask's client list, which loads in the background when the mask first reads it.
    /// </summary>
    public class SddLazyLoadCollectionTests
    {
        [Fact]
        public void LoadFullListAsync_WhenTheServerIsUnreachable_TracesTheFailureAndLoadsLater()
        {
            var access = new UnreachableThenAnswering();
            var lines = new LineListener();
            // The listener is added to the global trace listeners, so it is removed in the finally
            // block even when an assertion fails.
            Trace.Listeners.Add(lines);
            try
            {
                var clients = new SddLazyLoadCollection<IBrowseClient>(access);
                clients.LoadFullListAsync();

                // The load runs on another thread, so the test polls the collected text for up to
                // 10 seconds instead of asserting right away.
                Assert.True(SpinWait.SpinUntil(() => lines.Text.Contains("server unreachable"), 10000), "the failed load is traced");
                Assert.False(clients.IsLoaded);
                // This is the stub's second call, which returns an empty list, so the load now
                // completes.
                clients.LoadFullList();
                Assert.True(clients.IsLoaded);
            }
            finally
            {
                Trace.Listeners.Remove(lines);
            }
        }

        private sealed class LineListener : TraceListener
        {
            private readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

            /// <summary>
            /// Trace writes can come from the loader's thread while the test reads, so every access
            /// to the builder takes the same lock.
            /// </summary>
            public string Text { get { lock (text) return text.ToString(); } }

            public override void Write(string message) { lock (text) text.Append(message); }

            public override void WriteLine(string message) { lock (text) text.AppendLine(message); }
        }

        private sealed class UnreachableThenAnswering : ISddDataAccess
        {
            private int calls;

            public IList<IBrowseClient> ReadAllClients(ClientState state)
            {
                // Interlocked keeps the count exact if calls overlap; only the very first call
                // throws.
                if (Interlocked.Increment(ref calls) == 1)
                    throw new InvalidOperationException("server unreachable");
                return new List<IBrowseClient>();
            }

            public IBrowseClient ReadSingleClient(ulong clientNumber) { throw new NotSupportedException(); }
            public IList<ICompanyInfo> ReadCompanyForClient(string clientId) { throw new NotSupportedException(); }
            public ITaxClient Find(Guid value) { throw new NotSupportedException(); }
            public ITaxClient Browse() { throw new NotSupportedException(); }
            public string GetEmployeeForResponsibility(Guid clientValue, string responsibility) { throw new NotSupportedException(); }
            public ITaxClient ReadSddTaxClientById(Guid value) { throw new NotSupportedException(); }
            public string ReadSddBusinesspartnerNumberById(Guid value, BusinessPartnerTypes businessPartnerType) { throw new NotSupportedException(); }
        }
    }
}
