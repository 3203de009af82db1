/*
 * Sends a client master-data update (VGS) for a document's client to the data-acquisition program
 * (DAP) and reads back the outcome.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IVgsManager
    {
        bool IsVgsInstalled { get; }

        bool DapStarted();

        int ChangeTaxClient(Guid clientId, Guid documentId, string geometry);

        int ChangeTaxClientLater(Guid clientId, Guid documentId, string geometry);

        VgsStates VgsSuccessfullyCalled(int result);

        string GetResultMessageKey(int result);
    }
}
