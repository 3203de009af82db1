/*
 * Serves cost-unit lookups. Both public read overloads funnel into CostUnitDtoToBrowseCostUnit,
 * which normalises the filter, has ReadCompanyCostUnitsByFilter load the matching ICompanyCostUnit
 * records and turns each into a browse row. GetCompanyCostUnitCount applies identical predicates
 * through a count query, so the count and the list agree for the same arguments. A chosen row is
 * resolved back to its full record by Id. The data-model access service is fetched once per
 * instance and shared by every method.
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
    [Service(typeof (IDataBrowseCompanyCostUnitReader))]
    public class DataBrowseCompanyCostUnitReader : IDataBrowseCompanyCostUnitReader
    {
        #region Fields

        /// <summary>
        /// Cache for the service, filled on first access through DmsDataModelAccessSerice.
        /// </summary>
        private IDmsDataModelAccessService _dmsDataModelAccessService;

        #endregion

        /// <summary>
        /// Passes a null preFilter, so the client condition is not applied.
        /// </summary>
        public IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter)
        {
            return CostUnitDtoToBrowseCostUnit(filter, null);
        }

        public IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter, object preFilter)
        {
            return CostUnitDtoToBrowseCostUnit(filter, preFilter);
        }

        /// <summary>
        /// Returns the ICompanyCostUnit whose Identifier equals the row's Id, or null for a null
        /// row or unavailable typed access. This path has no error recording.
        /// </summary>
        public ICompanyCostUnit ReadCompanyCostCentreByBrowseCompanyCostCentre(
            IBrowseCompanyCostUnit browseCompanyCostUnit)
        {
            var dataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyCostUnit>();
            ICompanyCostUnit companyCostUnit = null;

            if (browseCompanyCostUnit != null && dataModelAccess != null)
                companyCostUnit = dataModelAccess.ReadSingle(ccu => ccu.Identifier == browseCompanyCostUnit.Id);

            return companyCostUnit;
        }

        /// <summary>
        /// Returns 0 when no typed access exists, or when preFilter is neither null nor an IClient,
        /// since neither branch then runs.
        /// </summary>
        public int GetCompanyCostUnitCount(string filter, object preFilter)
        {
            var count = 0;
            filter = filter ?? string.Empty;

            try
            {
                var dataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyCostUnit>();
                if (dataModelAccess == null)
                    return count;
                if (preFilter == null)
                {
                    var localFilter = string.Copy(filter);
                    
                    // Because filter was made non-null above, an empty filter matches every field,
                    // and the count becomes the number of entries with SysIndexState below 65000.
                    count = dataModelAccess.AsExtendedAccess().QueryOperator(
                        ccu =>
                            (ccu.Number.Contains(localFilter)
                             || ccu.LongName.Contains(localFilter)
                             || ccu.ShortName.Contains(localFilter)
                             || ccu.ClientNumber.Contains(localFilter)) && ccu.SysIndexState < 65000).Count();
                }
                // The is test is false for null, so this branch and the previous one are mutually
                // exclusive.
                if (preFilter is IClient)
                {
                    var client = preFilter as IClient;
                    var clientNumber = string.Copy(client.Number);
                    var companyCostUnitFilter = string.Copy(filter);

                    // Example: with filter "A" and client Number "5", an entry with ShortName
                    // "ABC" and ClientNumber "5" counts, while the same entry under client "15"
                    // does not. The client match is exact equality, not the substring test used
                    // for the filter.
                    count = dataModelAccess.AsExtendedAccess().QueryOperator(
                        ccu =>
                            (ccu.Number.Contains(companyCostUnitFilter)
                             || ccu.LongName.Contains(companyCostUnitFilter)
                             || ccu.ShortName.Contains(companyCostUnitFilter)
                             || ccu.ClientNumber.Contains(companyCostUnitFilter))
                            && ccu.ClientNumber == clientNumber && ccu.SysIndexState < 65000).Count();
                }
            }
            catch (Exception e)
            {
                DmsRecorder.RecordError(DataBrowseModule.GetCompanyCostUnitCount, e);
                // Rethrows with throw; so callers see the original exception and stack after it is
                // recorded.
                throw;
            }
            return count;
        }

        /// <summary>
        /// Each call returns a fresh one-element list containing an EmptyBrowseCompanyCostUnit.
        /// </summary>
        public IList<IBrowseCompanyCostUnit> GetEmptyList()
        {
            var list = new List<IBrowseCompanyCostUnit>();
            list.Add(new EmptyBrowseCompanyCostUnit());
            return list;
        }

        #region properteis 

        /// <summary>
        /// Lazily fetches the service from DmsServiceProvider; a null result is not cached, so
        /// later reads retry.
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
        /// Returns an empty list, never null, when there is no typed access or preFilter is of an
        /// unhandled type.
        /// </summary>
        private IList<ICompanyCostUnit> ReadCompanyCostUnitsByFilter(string filter, object preFilter)
        {
            IList<ICompanyCostUnit> result = new List<ICompanyCostUnit>();

            try
            {
                var dataModelAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICompanyCostUnit>();
                if (dataModelAccess == null) return result;
                if (preFilter == null)
                {
                    var localFilter = string.Copy(filter);
                    // ToList forces the query while still inside the try, so errors are logged
                    // under this method's op code.
                    result = dataModelAccess.Read(
                        ccu =>
                            (ccu.Number.Contains(localFilter)
                             || ccu.LongName.Contains(localFilter)
                             || ccu.ShortName.Contains(localFilter)
                             || ccu.ClientNumber.Contains(localFilter))
                        && ccu.SysIndexState < 65000).ToList();
                }
                if (preFilter is IClient)
                {
                    var client = preFilter as IClient;
                    var clientNumber = string.Copy(client.Number);
                    var companyCostUnitFilter = string.Copy(filter);

                    result = dataModelAccess.Read(
                        ccu =>
                            (ccu.Number.Contains(companyCostUnitFilter) || ccu.LongName.Contains(companyCostUnitFilter)
                             || ccu.ShortName.Contains(companyCostUnitFilter)
                             || ccu.ClientNumber.Contains(companyCostUnitFilter))
                            && ccu.ClientNumber == clientNumber && ccu.SysIndexState < 65000).ToList();
                }
            }
            catch (Exception e)
            {
                DmsRecorder.RecordError(DataBrowseModule.ReadCompanyCostUnitsByFilter, e);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Replaces a null filter with an empty one before string.Copy in the reader sees it, since
        /// string.Copy rejects null.
        /// </summary>
        private IList<IBrowseCompanyCostUnit> CostUnitDtoToBrowseCostUnit(string filter, object preFilter)
        {
            filter = filter ?? string.Empty;

            var companyCostUnitList = ReadCompanyCostUnitsByFilter(filter, preFilter);
            IList<IBrowseCompanyCostUnit> browseCompanyCostUnitTempList = new List<IBrowseCompanyCostUnit>();
            foreach (var compamnyCostUnit in companyCostUnitList)
            {
                var browseCompanyCostUnit = TransformCompanyCostUnit(compamnyCostUnit);
                if (browseCompanyCostUnit != null) browseCompanyCostUnitTempList.Add(browseCompanyCostUnit);
            }
            return browseCompanyCostUnitTempList;
        }

        /// <summary>
        /// A ClientNumber of "007" becomes 7; a null or non-numeric one is shown empty.
        /// </summary>
        private IBrowseCompanyCostUnit TransformCompanyCostUnit(ICompanyCostUnit companyCostUnit)
        {
            return new BrowseCompanyCostUnit
            {
                Id = companyCostUnit.Identifier,
                CompanyCostUnitNumber = companyCostUnit.Number,
                CompanyCostUnitLongName = companyCostUnit.LongName,
                CompanyCostUnitShortName = companyCostUnit.ShortName,
                ClientNumber = DataBrowseClientNumber.Parse(companyCostUnit.ClientNumber)
            };
        }

        #endregion
    }
}
