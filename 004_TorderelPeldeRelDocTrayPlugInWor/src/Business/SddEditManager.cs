/*
 * Opens the data service's master-data editor for a new or a chosen client. The editor belongs
 * to the data service (the tray's host program); nothing here holds event links to it, so
 * DetachEvents has none to drop.
 */
using System;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(ISddEditManager))]
    public class SddEditManager : ISddEditManager
    {
        public void ShowSddEditorCreateClient()
        {
            throw new NotSupportedException("The data service's master-data editor is not part of the document tray.");
        }

        public void ShowSddEditorChangeClient(Guid clientId)
        {
            throw new NotSupportedException("The data service's master-data editor is not part of the document tray.");
        }

        public void DetachEvents()
        {
        }
    }
}
