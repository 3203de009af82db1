/*
 * Holds a bindable list of clients that ISddDataAccess fills either all at once or one entry at a
 * time. LoadFullList reads every client for the current ClientState and clears the lazyLoad flag,
 * so later full loads return at once until ReloadFullList or SetClientState sets the flag again.
 * LoadSingleValue and ReloadSingleValue turn a tax client or an index-mask presentation into one
 * client, then add it or replace it, matching by Number. All of these run inside a WriterLock on
 * the one shared lock object. The asynchronous load runs LoadFullList on a thread-pool thread and
 * then resets the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Utility;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    /// <summary>
    /// Every client from the data access is cast to T, so a client object that isn't a T throws
    /// InvalidCastException.
    /// </summary>
    public sealed class SddLazyLoadCollection<T> : LazyLoadCollection<T> where T : class, IBrowseClient
    {
        #region Private member

        private readonly ISddDataAccess sddDataAccess;
        /// <summary>
        /// The state that ReadAllClients filters by; it starts as Active and changes only through
        /// SetClientState.
        /// </summary>
        private ClientState state;
        /// <summary>
        /// True until a full load finishes, and true again after ReloadFullList or a state change;
        /// IsLoaded returns its negation.
        /// </summary>
        private bool lazyLoad = true;

        /// <summary>
        /// The one lock shared by the full load and both single-value methods, so they don't change
        /// the list at the same time.
        /// </summary>
        readonly ReaderWriterLock lockObject = new ReaderWriterLock();

        #endregion

        #region C'Tor

        public SddLazyLoadCollection(ISddDataAccess sddDataAccess)
        {
            this.sddDataAccess = sddDataAccess;

            this.state = ClientState.Active;
        }

        #endregion

        #region Public methods

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void LoadFullList()
        {
            // Once a full load has finished, repeated calls do nothing, whichever thread they come
            // from.
            if (!this.lazyLoad)
            {
                return;
            }

            using (new WriterLock(lockObject))
            {
                // Events are off while the list is cleared and refilled, so bound controls don't
                // get one event per client; they come back on only after a load succeeds. If
                // ReadAllClients throws, lazyLoad stays true and a later call tries again.
                this.RaiseListChangedEvents = false;

                IList<IBrowseClient> browseClientList = this.sddDataAccess.ReadAllClients(this.state);

                // Clears entries that LoadSingleValue added earlier, so the full list holds no
                // duplicates.
                this.Clear();

                foreach (IBrowseClient browseClient in browseClientList)
                {
                    T client = (T)browseClient;
                    this.Add(client);
                }

                this.lazyLoad = false;
                this.RaiseListChangedEvents = true;
            }
        }

        /// <summary>
        /// A callback which is used to load the list async.
        /// </summary>
        /// <param name="temp">Unknown.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void LoadAsyncCallback(object temp)
        {
            // An exception left on the thread-pool thread would end the process: a failed load is
            // traced instead, and lazyLoad stays true, so a later load tries again.
            try
            {
                this.LoadFullList();

                // Needed because events were off during the load; this raises a single reset for
                // bound controls, and it runs on the thread-pool thread.
                this.ResetBindings();
            }
            catch (Exception exception)
            {
                Tracer.Error(typeof(SddLazyLoadCollection<T>).Namespace, exception, "LoadFullListAsync");
            }
        }

        public override void LoadFullListAsync()
        {
            // The callback ignores its argument; this call returns before the load has started.
            ThreadPool.QueueUserWorkItem(this.LoadAsyncCallback);
        }

        public override void ReloadFullList()
        {
            // Setting the flag first makes LoadFullList get past its early return.
            this.lazyLoad = true;
            this.LoadFullList();
        }

        public override bool LoadSingleValue(object valueMember)
        {
            return this.LoadSingleValue(valueMember, false);
        }

        public override bool LoadSingleValue(object valueMember, bool withConditions)
        {
            using (new WriterLock(lockObject))
            {
                // If the provided valueMember is null there is nothing to do
                if (valueMember == null)
                {
                    return false;
                }

                // Check if the value is a ITaxClient and convert it to a IBrowseClient if so.
                IBrowseClient browseClient = null;

                // A tax client is converted in memory, without a call to the server.
                if (valueMember is ITaxClient)
                {
                    browseClient = ConvertTaxClient(valueMember as ITaxClient);
                }

                // Check if the valueMember implements IIndexMaskPresentation and try to load the client by the selected client
                // number. Use the converted ITaxClient in the first place, because than we don't have to load the client
                // from the server.
                if (browseClient == null)
                {
                    IIndexMaskPresentation maskPresentation = valueMember as IIndexMaskPresentation;
                    if (maskPresentation != null)
                    {
                        // A null SelectedClientNumber becomes 0, and client number 0 is then
                        // requested.
                        browseClient = this.sddDataAccess.ReadSingleClient(maskPresentation.SelectedClientNumber.GetValueOrDefault());
                    }
                }

                // Check if the client is already loaded
                if (browseClient == null || this.Any(entry => entry.Number == browseClient.Number))
                {
                    // Nothing is added if no client was resolved or one with the same Number is
                    // already listed; with 1001 already present, a value for 1001 returns false.
                    return false;
                }

                // Add the client and return true
                this.Add((T)browseClient);

                return true;
            }
        }

        /// <summary>
        /// Reloads a single value in the list. 
        /// </summary>
        /// <param name="valueMember"></param>
        /// <returns>True if an entry in the LazyLoadCollection was replaced, false otherwise.</returns>
        public bool ReloadSingleValue(object valueMember)
        {
            using (new WriterLock(lockObject))
            {
                // If the provided valueMember is null there is nothing to do
                if (valueMember == null)
                {
                    return false;
                }

                // Check if the value is a ITaxClient and convert it to a IBrowseClient if so.
                IBrowseClient browseClient = null;

                if (valueMember is ITaxClient)
                {
                    browseClient = ConvertTaxClient(valueMember as ITaxClient);
                }

                // Check if the valueMember implements IIndexMaskPresentation and try to load the client by the selected client
                // number. Use the converted ITaxClient in the first place, because than we don't have to load the client
                // from the server.
                if (browseClient == null)
                {
                    IIndexMaskPresentation maskPresentation = valueMember as IIndexMaskPresentation;
                    if (maskPresentation != null)
                    {
                        browseClient = this.sddDataAccess.ReadSingleClient(maskPresentation.SelectedClientNumber.GetValueOrDefault());
                    }
                }

                // Without a resolved client there is nothing to replace.
                if (browseClient == null)
                {
                    return false;
                }

                // Check if an entry of the given client already exists
                var entry = this.FirstOrDefault(x => x.Number == browseClient.Number);

                // Remove and replace to force a refresh of the entry
                this.Remove(entry);
                // If no entry has that Number, entry is null, Remove finds nothing and the client
                // is just added, so the method still returns true. A replaced entry moves to the
                // end of the list.
                this.Add((T)browseClient);

                return true;
            }
        }

        #endregion

        #region Properties

        public override bool IsLoaded
        {
            get { return !this.lazyLoad; }
        }

        #endregion

        #region Public methods

        /// <summary>Sets the new client state.</summary>
        /// <param name="newState">The new state.</param>
        public void SetClientState(ClientState newState)
        {
            // Setting the same state again triggers no reload.
            if (newState == this.state)
            {
                return;
            }

            this.state = newState;

            // The reload runs at once on the caller's thread, under the writer lock.
            this.lazyLoad = true;

            this.LoadFullList();
        }

        #endregion

        #region Private methods

        private static IBrowseClient ConvertTaxClient(ITaxClient taxClient)
        {
            // Only ID, Number and Name are copied; the other properties keep their defaults, such
            // as null TaxNumber, DateTime.MinValue dates and SortOrder 0.
            return new ConvertedBrowseClient
            {
                ID = taxClient.Id,
                Number = taxClient.Number,
                Name = taxClient.Name
            };
        }

        #endregion

        /// <summary>
        /// A converted client is cast to T when it is added, so this works only when T is
        /// IBrowseClient or another type this class can be cast to.
        /// </summary>
        private sealed class ConvertedBrowseClient : IBrowseClient
        {
            public Guid ID { get; internal set; }

            public int SortOrder { get; set; }

            public ulong? Number { get; internal set; }

            public string Name { get; internal set; }

            public string TaxNumber { get; internal set; }

            public string RelationId { get; internal set; }

            public DateTime TaxOfficeFromDate { get; internal set; }

            public DateTime TaxOfficeToDate { get; internal set; }

            public bool IsCentralClient { get; internal set; }

            public string DisplayName
            {
                get
                {
                    StringBuilder disp = new StringBuilder();
                    disp.Append(this.Number);
                    // Number 1001 with Name "Alpha" gives "1001 - Alpha"; a null Number appends
                    // nothing, which gives "Alpha"; an empty Name gives "1001".
                    if (disp.Length > 0 && !string.IsNullOrEmpty(this.Name))
                    {
                        disp.Append(" - ");
                    }
                    disp.Append(this.Name);
                    return disp.ToString();
                }
            }
        }
    }
}
