/*
 * Opens the data service's master-data editor (its edit host) for a new or a chosen client and
 * publishes each client the editor saves, by its Guid, on the topics the index mask subscribes to:
 * SddEditorClientCreated for a new client, SddEditorClientUpdated for a changed one. The manager
 * listens to the editor from the moment it opens it until DetachEvents, which the mask calls once
 * a client is selected.
 */
using System;
using Torderel.Framework.EventModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(ISddEditManager))]
    public class SddEditManager : ISddEditManager
    {
        [ServiceDependency]
        public IClientEditHost ClientEditHost { get; set; }

        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.SddEditorClientCreated")]
        public event EventHandler<DataEventArgs<Guid>> SddEditorClientCreated;

        [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.SddEditorClientUpdated")]
        public event EventHandler<DataEventArgs<Guid>> SddEditorClientUpdated;

        public void ShowSddEditorCreateClient()
        {
            this.AttachEvents();
            this.ClientEditHost.CreateClient(null);
        }

        public void ShowSddEditorChangeClient(Guid clientId)
        {
            this.AttachEvents();
            this.ClientEditHost.ChangeClient(clientId, null);
        }

        public void DetachEvents()
        {
            this.ClientEditHost.ClientCreated -= this.OnClientCreated;
            this.ClientEditHost.ClientUpdated -= this.OnClientUpdated;
        }

        private void AttachEvents()
        {
            this.DetachEvents();
            this.ClientEditHost.ClientCreated += this.OnClientCreated;
            this.ClientEditHost.ClientUpdated += this.OnClientUpdated;
        }

        private void OnClientCreated(object sender, DataEventArgs<Guid> e)
        {
            var handler = this.SddEditorClientCreated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnClientUpdated(object sender, DataEventArgs<Guid> e)
        {
            var handler = this.SddEditorClientUpdated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
