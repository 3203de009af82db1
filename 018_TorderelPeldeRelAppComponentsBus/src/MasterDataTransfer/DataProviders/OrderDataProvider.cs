/*
 * Opens readers over the orders of the master-data service: records "Order" with
 * OrderType="Client" or "Manage", their Year and YearNumber, the client (ClientGuid), whether a case
 * file refers to them (HasCaseFile="1") and the time of their last change (Changed). The time of
 * the last read of changed orders is kept beside the data (MasterData/LastChangedOrders.txt):
 * closing a reader of changed orders stores its start time unless told to delete it.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.Sdd.Data.ClientInterfaces;

    /// <summary>
    /// Registered as the IOrderDataProvider service. Every reader loads all of its matching orders
    /// when it is created and then only walks that list.
    /// </summary>
    [Service(typeof(IOrderDataProvider))]
    public sealed class OrderDataProvider : IOrderDataProvider
    {
        public IOrderDataReader CreateReaderAllOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner)
        {
            // Keeps every order of the given type.
            return Reader(orderType, record => true);
        }

        public IOrderDataReader CreateReaderFilterOrderYear(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, int year)
        {
            // This is an exact text comparison with the year in invariant digits, so a Year
            // attribute written differently, for example with leading zeros, does not match.
            return Reader(orderType, record => (string)record.Attribute("Year") == year.ToString(CultureInfo.InvariantCulture));
        }

        public IOrderDataReader CreateReaderFilterAllOrderTypeClientHavingCaseFile(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner)
        {
            return Reader(OrderType.Client, record => (string)record.Attribute("HasCaseFile") == "1");
        }

        public IOrderDataReader CreateReaderFilterChangedOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner)
        {
            var lastRead = LastChangedOrdersRead();
            // With no stored time, every order of the type is returned. Otherwise only orders
            // changed after the last stored read are returned, where an unreadable Changed value
            // counts as changed.
            var reader = Reader(orderType, record => lastRead == null || LawyerDataProvider.Changed(record) > lastRead.Value);
            // Only this reader stores its time on Dispose, which makes the next changed-orders
            // read start from it.
            reader.StoreTimestampOnClose = true;
            return reader;
        }

        public IOrderDataReader CreateReaderFilterClient(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clientGuid)
        {
            // A missing or malformed ClientGuid never matches.
            return Reader(orderType, record => Guid.TryParse((string)record.Attribute("ClientGuid"), out var guid) && guid == clientGuid);
        }

        public IOrderDataReader CreateReaderFilterSpecificOrder(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string yearNumber)
        {
            // An exact, case-sensitive comparison against the YearNumber attribute.
            return Reader(orderType, record => (string)record.Attribute("YearNumber") == yearNumber);
        }

        public bool ExistsLastDateTimeForMasterDataTransferOfChangedOrders()
        {
            // This is false both when the file is missing and when its content cannot be parsed.
            return LastChangedOrdersRead() != null;
        }

        private static string TimestampFile
        {
            // The path is rebuilt from DataFolder on each use. Reading, storing and deleting all
            // use this one file.
            get { return Path.Combine(Path.Combine(new DataFolder().Folder, "MasterData"), "LastChangedOrders.txt"); }
        }

        private static DateTime? LastChangedOrdersRead()
        {
            DateTime lastRead;
            // The text is parsed with RoundtripKind, which matches the "o" format that Dispose
            // writes. Missing or unparseable content counts as no earlier read.
            return File.Exists(TimestampFile) && DateTime.TryParse(File.ReadAllText(TimestampFile).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastRead) ? lastRead : (DateTime?)null;
        }

        private static OrderDataReader Reader(OrderType orderType, Func<XElement, bool> filter)
        {
            // OrderType is filtered by the service; the given filter then runs on the raw records
            // before they are turned into IOrder objects.
            var orders = MasterDataSource.Records("Order", MasterDataSource.Filter("OrderType", orderType)).Where(filter).Select(MasterDataSource.Dto<IOrder>).ToList();
            return new OrderDataReader(orderType, orders);
        }

        private sealed class OrderDataReader : IOrderDataReader
        {
            private readonly IList<IOrder> _orders;
            /// <summary>
            /// Set when the reader is constructed, after its orders have been loaded. This is the
            /// time that Dispose stores.
            /// </summary>
            private readonly DateTime _started = DateTime.Now;
            private int _next;

            public OrderDataReader(OrderType orderType, IList<IOrder> orders)
            {
                OrderType = orderType;
                _orders = orders;
            }

            public OrderType OrderType { get; private set; }

            public bool DeleteLastTimestampOnClose { get; set; }

            public bool StoreTimestampOnClose { get; set; }

            public long Count()
            {
                return _orders.Count;
            }

            public IOrder GetFirst()
            {
                _next = 0;
                return GetNext();
            }

            public IOrder GetNext()
            {
                // Returns orders in load order and null once past the end. GetFirst resets the
                // position to the start.
                return _next < _orders.Count ? _orders[_next++] : null;
            }

            public void Dispose()
            {
                // Deleting wins over storing when both flags are set. Storing happens only on
                // Dispose, so a reader that is never disposed leaves the stored time unchanged.
                if (DeleteLastTimestampOnClose)
                {
                    File.Delete(TimestampFile);
                }
                else if (StoreTimestampOnClose)
                {
                    // The round-trip "o" format keeps full precision and the time-zone offset, so
                    // LastChangedOrdersRead can parse it back exactly.
                    File.WriteAllText(TimestampFile, _started.ToString("o", CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
