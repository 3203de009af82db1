/*
 * Reads case files for the browse dialog through a data access service that is fetched lazily and
 * kept in a field. Both ReadBrowseCasefiles overloads go through CasefileDtoToBrowseCasefiles,
 * which replaces a null filter with an empty string, calls ReadCasefilesByFilter and converts each
 * ICaseFile into a BrowseCasefile. GetCasefileCount runs its own count query, with the same
 * conditions, instead of counting that list.
 * ReadCasefileByBrowseCasefile goes the other way, looking up the full ICaseFile by a browse row's
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    [Service(typeof(IDataBrowseCasefileReader))]
    public class DataBrowseCasefileReader : IDataBrowseCasefileReader
    {
        #region IDataBrowseCasefileReader members

        /// <summary>
        /// Lest alle Casefiles anhand eines eingegebenen Filters,
        /// durch diese Methode wird die Abfrage bezüglich der PreFilter umgangen.
        /// W: 02.12.2014
        /// </summary>
        /// <returns>Liste der gefilterteren Casefiles</returns>
        public IList<IBrowseCasefile> ReadBrowseCasefiles(string filter)
        {
            // A null pre-filter takes the branch in ReadCasefilesByFilter that matches only on the
            // free text, with no client or order to narrow it.
            return CasefileDtoToBrowseCasefiles(filter, null);
        }

        /// <summary>
        /// Lest alle Casefiles aus Liste Filtern anhand eines eingegbenen Filters und der PreFilter.
        /// PreFilter kann ein Objekt eines CaseFile Elternobjektes beinhalten.
        /// W: 02.12.2014
        ///  Casefile ist ein Child von Client und Order. Also werden PreFilter als Client und Order Objekte übergeben.
        /// </summary>
        /// <returns>Liste der gefilterteren Casefiles</returns>
        public IList<IBrowseCasefile> ReadBrowseCasefiles(string filter, object preFilter)
        {
            // The pre-filter only applies if it is an IClient or an IOrder. Any other object
            // leaves the result empty, because no branch in ReadCasefilesByFilter fills it.
            return CasefileDtoToBrowseCasefiles(filter, preFilter);
        }

        /// <summary>
        /// Divers: Call wird an der Buchen Maske getätigt.
        /// W: 30.01.2014
        /// </summary>
        public ICaseFile ReadCasefileByBrowseCasefile(IBrowseCasefile browseCasefile)
        {
            // If this access object is null, or the browse record is null, the method returns null
            // without querying.
            IDmsDataModelAccess<ICaseFile> dataAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICaseFile>();
            ICaseFile caseFile = null;

            if (browseCasefile != null && dataAccess != null)
            {
                // Matches the case file whose Guid equals the browse record's Id, which is the
                // value TransformCasefile copied from Guid.
                caseFile  = dataAccess.ReadSingle(
                    c => c.Guid == browseCasefile.Id
                    );
            }
            return caseFile;
        }

        /// <summary>
        /// Gibt ein leere Liste von IBrowseCasefies an.
        /// W: 21.03.2015
        /// </summary>
        public IList<IBrowseCasefile> GetEmptyList()
        {
            // The list is never empty: it holds exactly one EmptyBrowseCasefile, so callers get a
            // single placeholder row.
            List<IBrowseCasefile> returnValue = new List<IBrowseCasefile>();
            returnValue.Add(new EmptyBrowseCasefile());
            return returnValue;
        }

        /// <summary>
        /// Liest die Anzahl der Akten in einer Abfrage aus.
        /// W: 19.11.2015
        /// </summary>
        /// <returns>Gelesene Akten</returns>
        public int GetCasefileCount(string filter, object preFilter)
        {

             int result = 0;
             // A null filter becomes empty here because string.Copy throws on null. An empty
             // filter makes string.Contains match every non-null value, so only the pre-filter and
             // SysIndexState then limit the count.
             if (filter == null)
            {
                filter = string.Empty;
            }

            try
            {
                IDmsDataModelAccess<ICaseFile> dataAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICaseFile>();
                if (dataAccess != null)
                {
                    if (preFilter == null)
                    {
                        // Without a pre-filter, the free text may also match the client number or
                        // the order year number, as in ReadBrowseCasefiles.
                        string localFilter = string.Copy(filter); // localisierter Inhalt, der in die lambda rutscht
                        result = dataAccess.AsExtendedAccess().QueryOperator(
                            c => (c.CaseFileReference.Number.Contains(localFilter) ||
                            c.CaseFileReference.Rubrum.Contains(localFilter) ||
                            c.Client.Number.Contains(localFilter)
                            || c.Order.YearNumber.Contains(localFilter)) &&
                            c.SysIndexState < 65000).Count();
                    }
                    else
                    {
                        // The IClient and IOrder checks are separate ifs rather than else-if. An
                        // object implementing both ends with the order count, which replaces the
                        // client count, and an object implementing neither leaves result at 0.
                        if (preFilter is IClient)
                        {
                            IClient localPreFilter = preFilter as IClient;

                            string localFilter = string.Copy(filter); // localisierter Inhalt, der in die lambda rutscht
                            // The client's Number and Identifier must not be null, because
                            // string.Copy throws ArgumentNullException. A case file matches when
                            // either its client number or its client identifier is equal.
                            string localDtoNumberFilter = string.Copy(localPreFilter.Number); // localisierter Inhalt, der in die lambda rutscht
                            string localDtoIdFilter = string.Copy(localPreFilter.Identifier); // localisierter Inhalt, der in die lambda rutscht
                            result = dataAccess.AsExtendedAccess().QueryOperator(
                                c => (c.Client.Number == localDtoNumberFilter || c.Client.Identifier == localDtoIdFilter )&&
                                (c.CaseFileReference.Number.Contains(localFilter) || c.CaseFileReference.Rubrum.Contains(localFilter)) &&
                                c.SysIndexState < 65000).Count();
                        }
                        if (preFilter is IOrder)
                        {
                            IOrder localPreFilter = preFilter as IOrder;

                            string localFilter = string.Copy(filter); // localisierter Inhalt, der in die lambda rutscht
                            // Case files are tied to the order by exact YearNumber equality, while
                            // the free text still searches only the reference number and the
                            // rubrum.
                            string localDtoFilter = string.Copy(localPreFilter.YearNumber);
                            // localisierter Inhalt, der in die lambda rutscht
                            result = dataAccess.AsExtendedAccess().QueryOperator(
                                c => (c.Order.YearNumber == localDtoFilter) &&
                                (c.CaseFileReference.Number.Contains(localFilter) || c.CaseFileReference.Rubrum.Contains(localFilter)) &&
                                c.SysIndexState < 65000).Count();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is recorded under the GetCasefileCount module code and then rethrown
                // unchanged, so callers still see the original exception.
                DmsRecorder.RecordError(DataBrowseModule.GetCasefileCount, ex);
                throw;
            }
            return result;
        }
        #endregion

        #region private members

        /// <summary>
        /// _dataAccessService
        /// W: 02.12.2014
        /// </summary>
        private IDmsDataModelAccessService _dmsDataModelAccessService = null;
        /// <summary>
        /// DmsDataModelAccessSerice
        /// W: 02.12.2014
        /// </summary>
        private IDmsDataModelAccessService DmsDataModelAccessSerice
        {
            get
            {
                // The service is looked up on first use and kept. If the provider returns null,
                // nothing is stored, and the lookup runs again on the next access.
                return _dmsDataModelAccessService ?? (_dmsDataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
            }
        }

        /// <summary>
        /// Ließt die Casefiles anhand eines Filters, inklusive eines Filters der Elternobjekte
        /// W: 02.12.2014
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="preFilter">Objekt des Parents</param>
        /// <returns>gefilterte Casefile-Liste</returns>
        private IList<ICaseFile> ReadCasefilesByFilter(string filter, object preFilter)
        {
            // Starts as an empty list, which is returned as it is when data access is unavailable
            // or the pre-filter is neither an IClient nor an IOrder.
            IList<ICaseFile> returnValue = new List<ICaseFile>();
            try
            {
                IDmsDataModelAccess<ICaseFile> dataAccess = DmsDataModelAccessSerice.AsDataModelAccess<ICaseFile>();
                if (dataAccess != null)
                {
                    if (preFilter == null)
                    {
                        string localFilter = string.Copy(filter); // localisierter Inhalt, der in die lambda rutscht
                        // Only case files whose SysIndexState is below 65000 are read, the same
                        // limit GetCasefileCount applies. ToList enumerates the result inside the
                        // try block, so failures there are recorded.
                        returnValue = dataAccess.Read(
                            c => (c.CaseFileReference.Number.Contains(localFilter) || c.CaseFileReference.Rubrum.Contains(localFilter) ||
                            c.Client.Number.Contains(localFilter) || c.Order.YearNumber.Contains(localFilter)) &&
                            c.SysIndexState < 65000).ToList();
                    }
                    else
                    {
                        if (preFilter is IClient)
                        {
                            IClient localPreFilter = preFilter as IClient;

                            string localFilter = string.Copy(filter); // localisierter Inhalt, der in die lambda rutscht
                            string localDtoNumberFilter = string.Copy(localPreFilter.Number);
                            string localDtoIdFilter = string.Copy(localPreFilter.Identifier); // localisierter Inhalt, der in die lambda rutscht
                            // Matches the client by Number or by Identifier, the same rule the
                            // client count uses, so this list and that count agree.
                            returnValue = dataAccess.Read(
                                c => (c.Client.Number == localDtoNumberFilter|| c.Client.Identifier == localDtoIdFilter) &&
                                (c.CaseFileReference.Number.Contains(localFilter) || c.CaseFileReference.Rubrum.Contains(localFilter)) &&
                                c.SysIndexState < 65000).ToList();
                        }
                        if (preFilter is IOrder)
                        {
                            IOrder localPreFilter = preFilter as IOrder;

                            string localFilter = string.Copy(filter); // localisierter Inhalt, der in die lambda rutscht
                            string localDtoNumberFilter = string.Copy(localPreFilter.YearNumber);
                            // localisierter Inhalt, der in die lambda rutscht
                            returnValue = dataAccess.Read(
                                c =>  (c.Order.YearNumber == localDtoNumberFilter) &&
                                (c.CaseFileReference.Number.Contains(localFilter) || c.CaseFileReference.Rubrum.Contains(localFilter)) &&
                                c.SysIndexState < 65000).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged under the ReadCasefileByFilter module code and rethrown, so
                // neither ReadBrowseCasefiles overload returns a partial list.
                DmsRecorder.RecordError(DataBrowseModule.ReadCasefileByFilter, ex);
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Transformiert die ICaseFile, die von der verbundenen OE kommt, in die IBrowseCasefile, die von den anliegenden Maske benötigt wird.
        /// W: 02.12.2014
        /// </summary>
        /// <returns>Liste von gefilterten IBrowseCasefiles</returns>
        private IList<IBrowseCasefile> CasefileDtoToBrowseCasefiles(string filter, object preFilter)
        {
            if (filter == null)
            {
                // Turning null into an empty string here lets ReadCasefilesByFilter pass the
                // filter to string.Copy without a check.
                filter = String.Empty;
            }
            IList<ICaseFile> caseFiles = ReadCasefilesByFilter(filter, preFilter);

            IList<IBrowseCasefile> transformedReturnValue = new List<IBrowseCasefile>();

            foreach (var caseFile in caseFiles)
            {
                var transformedCasefile = TransformCasefile(caseFile);
                // TransformCasefile returns a new object or throws, so the result keeps the order
                // and count of the case files that were read.
                if (transformedCasefile != null)
                {
                    transformedReturnValue.Add(transformedCasefile);
                }
            }

            return transformedReturnValue;
        }

        /// <summary>
        /// Transformiert eine Akte in Browse-Akte
        /// W: 02.12.2014
        /// </summary>

        private IBrowseCasefile TransformCasefile(ICaseFile caseFile)
        {
            // A case file whose CaseFileReference, Client or Order is null throws
            // NullReferenceException here, and one such exception aborts the whole conversion. A
            // null or non-numeric client number is shown empty.
            IBrowseCasefile transformedReturnValue = new BrowseCasefile()
            {
                Id = caseFile.Guid,
                Name = caseFile.CaseFileReference.Rubrum,
                Number = caseFile.CaseFileReference.Number,
                ClientNumber = DataBrowseClientNumber.Parse(caseFile.Client.Number),
                OrderNumber = caseFile.Order.YearNumber
            };
            return transformedReturnValue;
        }
        #endregion
    }
}
