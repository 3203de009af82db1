/*
 * Checks the environment and runs the whole master-data transfer.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    /// <summary>
    /// Contract for the top-level transfer. Four check methods each return a TransferResult for the
    /// install scenario, the environment, the master-data system, or the system together with the
    /// installed environment. ExecuteMasterDataTransfer then runs the transfer with the given
    /// options.
    /// </summary>
    public interface IMasterDataTransferManager
    {
        TransferResult CheckValidInstallScenario(bool throwException);
        /// <summary>
        /// This method returns nothing; the caller's DataTransferResult is the only result object
        /// it is given.
        /// </summary>
        void ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
        TransferResult CheckValidEnvironmentForMasterDataTransfer(bool throwException);
        TransferResult CheckValidMasterDataSystem(bool throwException);
        TransferResult CheckMasterDataSystemAndInstalledEnvironment(bool throwException);
    }
}
