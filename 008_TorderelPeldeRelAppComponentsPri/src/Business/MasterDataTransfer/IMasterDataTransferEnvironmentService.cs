/*
 * Tells which transfers are possible and builds the options for single transfers.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contract that callers use to decide which transfers to offer and to build
    /// DataTransferOptions. Each transfer kind has a Selectable query and a Possible query. Orders
    /// and case files also report whether a transfer date is available. The Create methods each
    /// return options for a narrow transfer: one company, unit, client, order or case file, or a
    /// list of clients, orders or case files. Some of these variants also include the linked orders
    /// or clients.
    /// </summary>
    public interface IMasterDataTransferEnvironmentService
    {
        bool IsCompaniesAndStructuresTransferSelectable();
        bool IsCompaniesAndStructuresTransferPossible();
        bool IsClientTransferSelectable();
        bool IsClientTransferPossible();
        bool IsClientGroupTransferSelectable();
        bool IsClientGroupTransferPossible();
        bool IsPfbTransferSelectable();
        bool IsPfbTransferPossible();
        bool IsAddressorRecipientsIndividualSelectable();
        bool IsAddressorRecipientsIndividualTransferPossible();
        bool IsOrderTransferSelectable();
        bool IsOrderTransferPossible();
        /// <summary>
        /// Only orders and case files have this date query. Their providers also offer a
        /// changed-items filter: CreateReaderFilterChangedOrders and
        /// GetCaseFilesFilterChangedCaseFilesAsPackages.
        /// </summary>
        bool IsOrderTransferDateAvailable();
        bool IsCaseFileTransferSelectable();
        bool IsCaseFileTransferPossible();
        bool IsCaseFileTransferDateAvailable();
        DataTransferOptions CreateOptionsForSingleCompanyOnly(Guid companyGuid, bool refreshReferencedDataFromDataProvider);
        /// <summary>
        /// The OnlyForCache variants and the company and unit variants take the refresh flag that
        /// the cache manager's lookups also take. The remaining variants do not.
        /// </summary>
        DataTransferOptions CreateOptionsForSingleClientOnlyForCache(Guid clientGuid, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForMultipleClientsOnlyForCache(IEnumerable<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForMultipleClientsWithOrders(IEnumerable<Guid> clientGuidList);
        DataTransferOptions CreateOptionsForSingleClientOnly(Guid clientGuid);
        DataTransferOptions CreateOptionsForSingleClientByGuidWithOrders(Guid guid);
        /// <summary>
        /// Clients can also be chosen by client number, and case files by register number, as well
        /// as by GUID.
        /// </summary>
        DataTransferOptions CreateOptionsForSingleClientByNumberWithOrders(string clientNumber);
        /// <summary>
        /// Combines one client, given by GUID, with one of its orders, given by year number.
        /// </summary>
        DataTransferOptions CreateOptionsForSingleClientByGuidWithOrder(Guid guid, string yearNumber);
        DataTransferOptions CreateOptionsForSingleOrderOnlyForCache(string yearNumber, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForMultipleOrdersOnlyForCache(IList<string> orderYearNumberList, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForSingleOrderByYearNumberWithClient(string yearNumber);
        DataTransferOptions CreateOptionsForMultipleOrdersWithClient(IEnumerable<string> orderYearNumberList);
        DataTransferOptions CreateOptionsForSingleCaseFileByGuidWithClientAndOrder(Guid guid);
        DataTransferOptions CreateOptionsForSingleCaseFileByRegisterNumberWithClientAndOrder(string registerNumber);
        DataTransferOptions CreateOptionsForMultipleCaseFilesWithClientAndOrder(IEnumerable<Guid> casefileGuidList);
        /// <summary>
        /// The unit number is an int here, while the cache manager's GetUnitByNumber takes a
        /// string.
        /// </summary>
        DataTransferOptions CreateOptionsForSingleUnitOnly(int unitNumber, bool refreshReferencedDataFromDataProvider);
    }
}
