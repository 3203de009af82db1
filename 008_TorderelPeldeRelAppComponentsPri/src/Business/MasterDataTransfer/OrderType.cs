/*
 * The two kinds of order in the master-data source: client orders and management orders.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public enum OrderType
    {
        Client,
        Manage
    }
}
