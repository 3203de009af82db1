// Stand-in for Torderel.Sdd (UI client interfaces): the data service's edit host, its master-data
// editor for clients. It reports each client it saves, new or changed, by the client's Guid.
using System;
using Torderel.Framework.EventModel;

namespace Torderel.Sdd.UI.ClientInterfaces
{
    public interface IClientEditHost
    {
        event EventHandler<DataEventArgs<Guid>> ClientCreated;

        event EventHandler<DataEventArgs<Guid>> ClientUpdated;

        void CreateClient(object owner);

        void ChangeClient(Guid clientId, object owner);
    }
}
