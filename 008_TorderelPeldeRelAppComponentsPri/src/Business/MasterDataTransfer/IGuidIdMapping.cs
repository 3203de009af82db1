/*
 * One pair of the GUID assignment: the id by which the DMS knows a client (its Identifier) and the
 * GUID that the master-data source gives it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IGuidIdMapping
    {
        string Id { get; }

        string Guid { get; }
    }
}
