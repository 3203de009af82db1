/*
 * Reads the orders that one filter selects, one after the other. Disposing it ends the read; a
 * reader of changed orders then remembers the time of this read unless told to delete it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IOrderDataReader : IDisposable
    {
        OrderType OrderType { get; }

        bool DeleteLastTimestampOnClose { get; set; }

        long Count();

        IOrder GetFirst();

        IOrder GetNext();
    }
}
