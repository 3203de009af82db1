/*
 * Opens readers over the orders of the master-data source, by order type and filter.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Contract for opening order readers over the master-data source. Every factory takes a format
    /// type for the responsible employee or partner. All but one also take an OrderType. The
    /// case-file filter takes no OrderType and covers every order type of clients that have a case
    /// file. The other filters select all orders, one year, changed orders, one client's orders, or
    /// one order by year number.
    /// </summary>
    public interface IOrderDataProvider
    {
        IOrderDataReader CreateReaderAllOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner);

        IOrderDataReader CreateReaderFilterOrderYear(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, int year);

        IOrderDataReader CreateReaderFilterAllOrderTypeClientHavingCaseFile(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner);

        IOrderDataReader CreateReaderFilterChangedOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner);

        /// <summary>
        /// The client is given as a Guid, while a specific order is given by its year number
        /// string.
        /// </summary>
        IOrderDataReader CreateReaderFilterClient(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clientGuid);

        IOrderDataReader CreateReaderFilterSpecificOrder(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string yearNumber);

        /// <summary>
        /// Reports whether a last transfer time for changed orders exists; the reader's
        /// DeleteLastTimestampOnClose decides whether closing a reader keeps such a time.
        /// </summary>
        bool ExistsLastDateTimeForMasterDataTransferOfChangedOrders();
    }
}
