/*
 * Checks for and runs the GUID assignment of DMS master data.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

    public interface IGuidAssignManager
    {
        bool CheckNeedsGuidAssignment();
        TransferResult CheckGuidAssignmentAllowed(bool throwException);
        TransferResult ExecuteAssignGuid(IWaitDialog waitingDialog);
    }
}
