/*
 * Fetches one master-data item for the document tray, transferring it from the master-data source
 * into the DMS first where the DMS does not hold it yet.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IDocTrayMasterDataTransferService
    {
        IClient GetClient(Guid clientGuid);

        IOrder GetClientAndOrder(Guid clientGuid, string yearNumber);

        ICaseFile GetCaseFile(Guid casefileGuid);
    }
}
