/*
 * Serves cost-centre lookups. The two public read overloads turn a null filter into an empty one,
 * fetch the matching ICompanyCostCentre records through a lazily resolved data-model access
 * service, and map each record to a browse row. GetCompanyCostCentreCount runs the same predicates
 * as a count query, so a dialog can size its list without loading the rows. A selected row is
 * mapped back to its full record by Identifier. The only state shared between calls is the cached
 * service reference.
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
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    [Service(typeof (IDataBrowseCompanyCostCentreReader))]
    public class
        DataBrowseCompanyCostCentreReader : IDataBrowseCompanyCostCentreReader
    {
        #region Fields

        /// <summary>
        /// Written only by DmsDataModelAccessSerice on first use, then reused by every later call
        /// on this instance.
        /// </summary>
        private IDmsDataModelAccessService _dmsDataModelAccessService;

        #endregion

        /// <summary>
        /// Equivalent to the two-argument overload with a null pre-filter, so matches from every
        /// client are listed.
        /// </summary>
        public IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter)
        {
            return CostUnitDtoToBrowseCostCentre(filter, null);
        }

        public IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter, object preFilter)
        {
            return CostUnitDtoToBrowseCostCentre(filter, preFilter);
        }

        /// <summary>
        /// Builds a new list on each call, so a caller may change it without affecting later calls;
        /// it always holds exactly one EmptyBrowseCompanyCostCentre.
        /// </summary>
        public IList<IBrowseCompanyCostCentre> GetEmptyList()
        {
            var list = new List<IBrowseCompanyCostCentre>();
            list.Add(new EmptyBrowseCompanyCostCentre());
            return list;
        }

        /// <summary>
        /// Finds the full record whose Identifier equals the row's Id. It returns null when the row
        /// is null or no typed access is available. Unlike the read and count paths, failures here
        /// are not recorded.
        /// </summary>
        public ICompanyCostCentre ReadCompanyCostCentreByBrowseCompanyCostCentre(
            IBrowseCompanyCostCentre browseCompanyCostCentre)
        {
            var dataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyCostCentre>();
            ICompanyCostCentre companyCostCentre = null;

            if (browseCompanyCostCentre != null && dataModelAccess != null)
                companyCostCentre = dataModelAccess.ReadSingle(cnm => cnm.Identifier == browseCompanyCostCentre.Id);

            return companyCostCentre;
        }

        /// <summary>
        /// Uses the same predicates as ReadCompanyCostCentresByFilter, so for equal arguments the
        /// count equals the number of records the read overloads fetch. A preFilter that is neither
        /// null nor an IClient enters neither branch and yields 0.
        /// </summary>
        public int GetCompanyCostCentreCount(string filter, object preFilter)
        {
            var count = 0;
            filter = filter ?? string.Empty;

            try
            {
                var dataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyCostCentre>();
                if (dataModelAccess == null)
                    return count;
                if (preFilter == null)
                {
                    var localFilter = string.Copy(filter);
                    // QueryOperator(...).Count() counts matches without loading them. An empty
                    // filter is contained in every string, so it counts every entry whose
                    // SysIndexState is below 65000.
                    count = dataModelAccess.AsExtendedAccess().QueryOperator(
                        cnm =>
                            (cnm.Number.Contains(localFilter)
                             || cnm.LongName.Contains(localFilter)
                             || cnm.ShortName.Contains(localFilter)
                             || cnm.ClientNumber.Contains(localFilter)) && cnm.SysIndexState < 65000).Count();
                }
                // Needs no else, because a null preFilter fails the is test and the two branches
                // never both run.
                if (preFilter is IClient)
                {
                    var client = preFilter as IClient;
                    var clientNumber = string.Copy(client.Number);
                    var companyCostCentreFilter = string.Copy(filter);

                    // Example: with filter "3" and a client whose Number is "12", an entry
                    // numbered "300" under client "12" counts, but one under client "123" does
                    // not. ClientNumber must equal the client's number exactly, while the text
                    // match needs only a substring.
                    count = dataModelAccess.AsExtendedAccess().QueryOperator(
                        cnm =>
                            (cnm.Number.Contains(companyCostCentreFilter)
                             || cnm.LongName.Contains(companyCostCentreFilter)
                             || cnm.ShortName.Contains(companyCostCentreFilter)
                             || cnm.ClientNumber.Contains(companyCostCentreFilter))
                            && cnm.ClientNumber == clientNumber && cnm.SysIndexState < 65000).Count();
                }
            }
            catch (Exception e)
            {
                // After recording under this method's op code, throw; rethrows the original
                // exception with its stack trace intact.
                DmsRecorder.RecordError(DataBrowseModule.GetCompanyCostCentreCount, e);
                throw;
            }
            return count;
        }

        #region properteis 

        /// <summary>
        /// Resolves IDmsDataModelAccessService on first read and caches it; if resolution returns
        /// null, the field stays null and the next read tries again.
        /// </summary>
        private IDmsDataModelAccessService DmsDataModelAccessSerice
        {
            get
            {
                return _dmsDataModelAccessService
                       ?? (_dmsDataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
            }
        }

        #endregion

        #region private helper methods

        /// <summary>
        /// Starts from an empty list, so a missing typed access or an unrecognised preFilter yields
        /// no rows rather than null.
        /// </summary>
        private IList<ICompanyCostCentre> ReadCompanyCostCentresByFilter(string filter, object preFilter)
        {
            IList<ICompanyCostCentre> result = new List<ICompanyCostCentre>();

            try
            {
                var dataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyCostCentre>();
                if (dataModelAccess == null) return result;
                if (preFilter == null)
                {
                    var localFilter = string.Copy(filter);
                    // ToList runs the query inside the try, so query failures are recorded here
                    // rather than surfacing later in the caller's loop.
                    result = dataModelAccess.Read(
                        cnm =>
                            (cnm.Number.Contains(localFilter)
                             || cnm.LongName.Contains(localFilter)
                             || cnm.ShortName.Contains(localFilter)
                             || cnm.ClientNumber.Contains(localFilter)) && cnm.SysIndexState < 65000).ToList();
                }
                if (preFilter is IClient)
                {
                    var client = preFilter as IClient;
                    var clientNumber = string.Copy(client.Number);
                    var companyCostCentreFilter = string.Copy(filter);

                    result = dataModelAccess.Read(
                        cnm =>
                            (cnm.Number.Contains(companyCostCentreFilter)
                             || cnm.LongName.Contains(companyCostCentreFilter)
                             || cnm.ShortName.Contains(companyCostCentreFilter)
                             || cnm.ClientNumber.Contains(companyCostCentreFilter))
                            && cnm.ClientNumber == clientNumber && cnm.SysIndexState < 65000).ToList();
                }
            }
            catch (Exception e)
            {
                DmsRecorder.RecordError(DataBrowseModule.ReadCompanyCostCentresByFilter, e);
                throw;
            }
            return result;
        }

        /// <summary>
        /// The null filter must become empty here, because the reader passes it to string.Copy,
        /// which throws on null. Records are then mapped in the order the read returned them.
        /// </summary>
        private IList<IBrowseCompanyCostCentre> CostUnitDtoToBrowseCostCentre(string filter, object preFilter)
        {
            filter = filter ?? string.Empty;

            var companyCostCentreList = ReadCompanyCostCentresByFilter(filter, preFilter);
            IList<IBrowseCompanyCostCentre> browseCompanyCostCentreTempList = new List<IBrowseCompanyCostCentre>();
            foreach (var compamnyCostCentre in companyCostCentreList)
            {
                var browseCompanyCostCentre = TransformCompanyCostCentre(compamnyCostCentre);
                if (browseCompanyCostCentre != null) browseCompanyCostCentreTempList.Add(browseCompanyCostCentre);
            }
            return browseCompanyCostCentreTempList;
        }

        /// <summary>
        /// ClientNumber is text on the record but an int on the row: "0042" becomes 42, and a null
        /// or non-numeric one is shown empty.
        /// </summary>
        private IBrowseCompanyCostCentre TransformCompanyCostCentre(ICompanyCostCentre companyCostCentre)
        {
            return new BrowseCompanyCostCentre
            {
                Id = companyCostCentre.Identifier,
                CompanyCostCentreNumber = companyCostCentre.Number,
                CompanyCostCentreLongName = companyCostCentre.LongName,
                CompanyCostCentreShortName = companyCostCentre.ShortName,
                ClientNumber = DataBrowseClientNumber.Parse(companyCostCentre.ClientNumber)
            };
        }

        #endregion
    }
}
