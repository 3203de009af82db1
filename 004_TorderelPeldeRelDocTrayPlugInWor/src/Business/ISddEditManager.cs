/*
 * Opens the master-data editor to create a client or change one, and drops its event links.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ISddEditManager
    {
        void ShowSddEditorCreateClient();

        void ShowSddEditorChangeClient(Guid clientId);

        void DetachEvents();
    }
}
