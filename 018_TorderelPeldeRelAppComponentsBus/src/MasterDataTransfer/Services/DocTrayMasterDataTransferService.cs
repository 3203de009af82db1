/*
 * Fetches one master-data item for the document tray. An item the DMS already holds is returned
 * as it is; otherwise the single transfer that the environment service builds for it runs first
 * (client; client with the order; case file with its client and order) and the item is read from
 * the DMS afterwards. Null when the master-data source does not know the item either.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Linq;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IDocTrayMasterDataTransferService))]
    public sealed class DocTrayMasterDataTransferService : IDocTrayMasterDataTransferService
    {
        private readonly WorkItem workItem = AppComponentsServices.AddTo(new WorkItem());

        private IMasterDataTransferEnvironmentService EnvironmentService => workItem.Services.Get<IMasterDataTransferEnvironmentService>(true);

        public IClient GetClient(Guid clientGuid)
        {
            var clients = workItem.Services.Get<IClientPersistenceService>(true);
            return clients.GetClientByGuid(clientGuid) ?? Transfer(EnvironmentService.CreateOptionsForSingleClientOnly(clientGuid), () => clients.GetClientByGuid(clientGuid));
        }

        public IOrder GetClientAndOrder(Guid clientGuid, string yearNumber)
        {
            var orders = workItem.Services.Get<IOrderPersistenceService>(true);
            return orders.GetOrderByYearNumber(yearNumber) ?? Transfer(EnvironmentService.CreateOptionsForSingleClientByGuidWithOrder(clientGuid, yearNumber), () => orders.GetOrderByYearNumber(yearNumber));
        }

        public ICaseFile GetCaseFile(Guid casefileGuid)
        {
            var caseFiles = workItem.Services.Get<ICaseFilePersistenceService>(true);
            var guid = casefileGuid.ToString();
            return caseFiles.GetCaseFile(caseFile => caseFile.Guid == guid)
                ?? Transfer(EnvironmentService.CreateOptionsForSingleCaseFileByGuidWithClientAndOrder(casefileGuid), () => caseFiles.GetCaseFile(caseFile => caseFile.Guid == guid));
        }

        private T Transfer<T>(DataTransferOptions options, Func<T> read)
        {
            workItem.Services.Get<IMasterDataTransferManager>(true).ExecuteMasterDataTransfer(null, options, new DataTransferResult());
            return read();
        }
    }
}
