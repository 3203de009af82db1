/*
 * Caches master data read or transferred during one run, transferring an item first where needed.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for a cache over companies, branches, subject groups, cost centres, clients,
    /// orders, units and clerks. Lookups are keyed by GUID string, year number or unit number.
    /// Several lookups take a flag that asks for a fresh read from the data provider. Clients and
    /// orders also have a separate SDD cache, which the Add and Contains pairs fill and query.
    /// ClearCache empties the cache.
    /// </summary>
    public interface IMasterDataTransferCacheManager
    {
        void ClearCache();
        ICompany GetCompanyByGuid(String guid, bool refreshDataFromDataProvider);
        IBranch GetBranchByGuid(String guid);
        ISubjectGroup GetSubjectGroupByGuid(String guid);
        ICostCentre GetCostCentreByGuid(String guid);
        /// <summary>
        /// This method takes Guid values, while GetClientByGuid and SddCacheContainsClient take a
        /// string and a Guid respectively.
        /// </summary>
        void TransferClients(IWaitDialog waitingDialog, IList<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult);
        IClient GetClientByGuid(String guid, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult);
        void AddClientToSddCache(IClient client);
        Boolean SddCacheContainsClient(Guid clientGuid);
        /// <summary>
        /// Orders are keyed by their year number string here and in the SDD cache pair below.
        /// </summary>
        IOrder GetOrderByYearNumber(String yearNumber, Boolean refreshDataFromDataProvider, DataTransferResult dataTransferResult);
        void AddOrderToSddCache(IOrder order);
        Boolean SddCacheContainsOrder(String yearNumber);
        void TransferOrders(IWaitDialog waitingDialog, IList<String> orderYearNumberList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult);
        /// <summary>
        /// The unit number is a string here but an int in the lawyer provider's GetUnitByNumber.
        /// </summary>
        IUnit GetUnitByNumber(String number, bool refreshFromDataProvider);
        /// <summary>
        /// Loads every clerk for the given format type in one call, while the next method reads a
        /// single clerk by GUID string.
        /// </summary>
        void InitAllClerksFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner);
        IClerk GetClerkByGuidFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string guid);
    }
}
