/*
 * Searches company nominal accounts by a text filter, optionally narrowed to one client passed as
 * an IClient preFilter, and returns either the number of matches or lightweight browse rows for
 * the dialog. The count path and the list path build the same query over the
 * ICompanyNominalAccount data model access. It is a substring match on description and account
 * number, and also on client number when no client is given, limited to rows with SysIndexState
 * below 65000. The list path reads the matching entities and maps each one to a
 * BrowseCompanyNominalAccount. ReadCompanyNominalAccountByBrowseCompanyNominalAccount later turns
 * a chosen row back into its entity by Identifier. All data access goes through one lazily
 * resolved service instance held by the reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// The DataBrowseCompanyNominalAccountReader
    /// </summary>
    [Service(typeof(IDataBrowseCompanyNominalAccountReader))]
    public class DataBrowseCompanyNominalAccountReader : IDataBrowseCompanyNominalAccountReader
    {
        /// <summary>
        /// Cache for the data model access service. It is filled on first use by the
        /// DmsDataModelAccessSerice property and reused by every query this instance runs.
        /// </summary>
        private IDmsDataModelAccessService _dmsDataModelAccessService;

        /// <summary>
        /// Queries the BrowseCompanyNominalAccounts by the filter
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <returns>the IList<IBrowseCompanyNominalAccount> BrowseCompanyNominalAccounts fitting the filter</returns>
        public IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter)
        {
            // The one-argument overload is the same as passing a null preFilter, which selects the
            // unrestricted query across all clients.
            return CompanyNominalAccountDtoToBrowseNominalAccount(filter, null);
        }

        /// <summary>
        /// Queries the BrowseCompanyNominalAccounts by the filter and the preFilter
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <param name="preFilter">the preFilter</param>
        /// <returns>the IList<IBrowseCompanyNominalAccount> BrowseCompanyNominalAccounts fitting the filter</returns>
        public IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter, object preFilter)
        {
            // A null filter and an empty filter behave the same here, because the helper turns
            // null into the empty string before querying.
            return CompanyNominalAccountDtoToBrowseNominalAccount(filter, preFilter);
        }

        /// <summary>
        /// Queries the CompanyNominalAccountCount by filter and preFilter
        /// </summary>
        /// <param name="filter">the filter string</param>
        /// <param name="preFilter">the preFilter object</param>
        /// <returns>the count of referring companyNominalAccounts</returns>
        public int GetCompanyNominalAccountCount(string filter, object preFilter)
        {
            // Stays 0 when the typed data model access is unavailable, or when preFilter is
            // neither null nor an IClient, because neither query branch then runs.
            var count = 0;

            // The null must be replaced here because string.Copy below throws
            // ArgumentNullException on null. Under string.Contains semantics the empty string then
            // matches every value, so an empty filter counts all rows under the index-state limit.
            if (filter == null)
                filter = string.Empty;

            try
            {
                // The typed access is resolved again on every call; only the service behind it is
                // cached.
                var cnaDataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyNominalAccount>();

                if (cnaDataModelAccess != null)
                {
                    // Without a client, the filter is matched against description, account number
                    // and client number. Example: filter "40" matches an account numbered "4000",
                    // one described "VAT 40", or any account of client "1040".
                    if (preFilter == null)
                    {
                        // The query expression captures this local copy rather than the parameter.
                        var companyNominalAccountFilter = string.Copy(filter);
                        count =
                            cnaDataModelAccess.AsExtendedAccess()
                                              .QueryOperator(
                                                  cna =>
                                                  (cna.AccountDescription.Contains(companyNominalAccountFilter) ||
                                                   (cna.AccountNumber.Contains(companyNominalAccountFilter)) ||
                                                   (cna.ClientNumber.Contains(companyNominalAccountFilter)))
                                                  && cna.SysIndexState < 65000).Count();
                    }

                    // This is a separate if, not an else. For a null preFilter the test is false,
                    // so at most one query runs per call.
                    if (preFilter is IClient)
                    {
                        var client = preFilter as IClient;
                        // A client whose Number is null makes string.Copy throw. The catch below
                        // records that exception and rethrows it.
                        string clientNumber = string.Copy(client.Number);
                        string companyNominalAccountFilter = string.Copy(filter);

                        // With a client, the client number must match exactly and no longer takes
                        // part in the substring search. Example: client "1040" with filter "40"
                        // counts that client's accounts whose description or number contains "40",
                        // and ignores accounts of client "10400".
                        count =
                            cnaDataModelAccess.AsExtendedAccess()
                                              .QueryOperator(cna =>
                                                             ((cna.AccountDescription.Contains(companyNominalAccountFilter)) ||
                                                              (cna.AccountNumber.Contains(companyNominalAccountFilter))) &&
                                                             (cna.ClientNumber == clientNumber)
                                                             && cna.SysIndexState < 65000).Count();
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded under the count opcode, then rethrown with a bare throw,
                // so the caller sees the original exception and stack trace.
                DmsRecorder.RecordError(DataBrowseModule.GetCompanyNominalAccountCount, ex);
                throw;
            }

            return count;
        }

        /// <summary>
        /// Queries the ICompanyNominalAccount by the COMPANYNOMINALACCOUNTBROWSE
        /// </summary>                              
        /// <param name="browseCompanyNominalAccount">the company browse</param>
        /// <returns>the ICompanyNominalAccount </returns>
        public ICompanyNominalAccount ReadCompanyNominalAccountByBrowseCompanyNominalAccount(
                                                     IBrowseCompanyNominalAccount browseCompanyNominalAccount)
        {
            var companyNominalAccountDataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyNominalAccount>();
            ICompanyNominalAccount companyNominalAccount = null;

            // Returns null when no browse row is given or the typed access is unavailable. The
            // access is resolved before this check either way.
            if ((browseCompanyNominalAccount != null) && (companyNominalAccountDataModelAccess != null))
            {
                // The browse row's Id is the Identifier copied in TransformCompanyNominalAccount,
                // so this maps a row picked in the dialog back to its entity.
                companyNominalAccount =
                    companyNominalAccountDataModelAccess.ReadSingle(cna => cna.Identifier == browseCompanyNominalAccount.Id);
            }

            return companyNominalAccount;
        }

        /// <summary>
        /// Gets the EmptyList
        /// </summary>
        /// <returns>an empty list</returns>
        public IList<IBrowseCompanyNominalAccount> GetEmptyList()
        {
            // Despite its name, the list is not empty: it holds one EmptyBrowseNominalAccount
            // placeholder, so its Count is 1.
            var result = new List<IBrowseCompanyNominalAccount> { new EmptyBrowseNominalAccount() };
            return result;
        }

        #region Dao stuff

        private IDmsDataModelAccessService DmsDataModelAccessSerice
        {
            get
            {
                // Resolved from DmsServiceProvider on first access and stored. If the provider
                // returns null, the lookup is repeated on the next access.
                return _dmsDataModelAccessService ??
                       (_dmsDataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
            }
        }

        #endregion Dao stuff

        #region Helpers

        /// <summary>
        /// Queries the CompanyNominalAccounts by the filter
        /// </summary>
        /// <param name="filter">the filter</param>
        /// <param name="preFilter">the preFilter</param>
        /// <returns>the IList<ICompanyNominalAccount> CompanyNominalAccounts fitting the filter</returns>
        private IList<ICompanyNominalAccount> ReadCompanyNominalAccountsByFilter(string filter, object preFilter)
        {
            // Returned unchanged and empty when the typed access is missing or the preFilter type
            // matches neither branch.
            IList<ICompanyNominalAccount> companyNominalAccounts = new List<ICompanyNominalAccount>();

            try
            {
                var companyNominalAccountDataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyNominalAccount>();
                if (companyNominalAccountDataModelAccess != null)
                {
                    // Expects a non-null filter, because string.Copy would throw; the caller
                    // normalises null first. The query matches the one in
                    // GetCompanyNominalAccountCount, so a count and a list for the same arguments
                    // cover the same rows.
                    if (preFilter == null)
                    {
                        string localFilter = string.Copy(filter);
                        companyNominalAccounts = companyNominalAccountDataModelAccess.Read(cna => (((cna.AccountDescription.Contains(localFilter)) ||
                                                                                 (cna.AccountNumber.Contains(localFilter)) ||
                                                                                 (cna.ClientNumber.Contains(localFilter)))
                                                                                 && cna.SysIndexState < 65000)).ToList();
                    }

                    if (preFilter is IClient)
                    {
                        var client = preFilter as IClient;
                        string clientNumber = string.Copy(client.Number);
                        string companyNominalAccountFilter = string.Copy(filter);

                        // ToList materialises the rows inside the try, so read failures are
                        // recorded under this helper's opcode before being rethrown.
                        companyNominalAccounts =
                            companyNominalAccountDataModelAccess.Read(cna =>
                                                                      (((cna.AccountDescription.Contains(companyNominalAccountFilter)) ||
                                                                        (cna.AccountNumber.Contains(companyNominalAccountFilter))) &&
                                                                       (cna.ClientNumber == clientNumber)
                                                                       && cna.SysIndexState < 65000)).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataBrowseModule.ReadCompanyNominalAccountsByFilter, ex);
                throw;
            }

            return companyNominalAccounts;
        }

        /// <summary>
        /// Transforms a list of ICompanyNominalAccount objects into a list of BrowseCompanyNominalAccounts
        /// </summary>                              
        /// <param name="filter">the filter</param>
        /// <param name="preFilter">the preFilter</param>
        /// <returns>the IBrowseCompanyNominalAccount list</returns>
        private IList<IBrowseCompanyNominalAccount> CompanyNominalAccountDtoToBrowseNominalAccount(string filter, object preFilter)
        {
            // A null filter becomes empty, which selects every account under the index-state
            // limit, and under the client if one is given.
            if (filter == null)
                filter = string.Empty;

            var companyNominalAccounts = ReadCompanyNominalAccountsByFilter(filter, preFilter);
            IList<IBrowseCompanyNominalAccount> browseCompanyNominalAccounts = new List<IBrowseCompanyNominalAccount>();

            // Browse rows keep the order in which the read returned the entities.
            foreach (var companyNominalAccount in companyNominalAccounts)
            {
                // Mapping runs outside any try, so conversion errors reach the caller without
                // being recorded under a DataBrowseModule opcode.
                var cna = TransformCompanyNominalAccount(companyNominalAccount);
                if (cna != null)
                {
                    browseCompanyNominalAccounts.Add(cna);
                }
            }

            return browseCompanyNominalAccounts;
        }

        /// <summary>
        /// Transforms an ICompanyNominalAccount to a BrowseCompanyNominalAccount
        /// </summary>                                                    
        /// <param name="companyNominalAccount">the ICompanyNominalAccount</param>
        /// <returns>the transformed IBrowseCompanyNominalAccount</returns>
        private IBrowseCompanyNominalAccount TransformCompanyNominalAccount(ICompanyNominalAccount companyNominalAccount)
        {
            // A null or non-numeric ClientNumber is shown empty. Example: "1040" becomes 1040, "A10"
            // stays empty.
            var result = new BrowseCompanyNominalAccount
            {
                Id = companyNominalAccount.Identifier,
                CompanyNominalAccountName = companyNominalAccount.AccountDescription,
                CompanyNominalAccountNumber = companyNominalAccount.AccountNumber,
                ClientNumber = DataBrowseClientNumber.Parse(companyNominalAccount.ClientNumber)
            };
            return result;
        }
        #endregion Helpers

    }
}
