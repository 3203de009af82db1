/*
 * The client group that the master-data source assigns to one client.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IClientGroupForClient
    {
        string Guid { get; }

        string Name { get; }
    }
}
