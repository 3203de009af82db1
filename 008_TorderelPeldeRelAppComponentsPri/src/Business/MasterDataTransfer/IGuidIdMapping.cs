/*
 * One pair of the GUID assignment: the number by which the DMS knows a client and the GUID that
 * the master-data source gives it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IGuidIdMapping
    {
        string Number { get; }

        string Guid { get; }
    }
}
