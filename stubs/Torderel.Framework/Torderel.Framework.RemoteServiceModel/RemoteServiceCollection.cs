// Stand-in for Torderel.Framework (remote services): proxies to services served by a host; the
// query's "remoteService.endpoint.hostId" names the host started by the host process service.
using System;
using System.Collections.Generic;

namespace Torderel.Framework.RemoteServiceModel
{
    public class RemoteServiceCollection
    {
        public TContract Get<TContract>(string id, string templateKey, IDictionary<string, string> query)
        {
            string hostId;
            object host;
            if (query == null || !query.TryGetValue("remoteService.endpoint.hostId", out hostId))
                throw new ArgumentException("No host named for " + typeof(TContract).FullName + ".");
            lock (HostProcessService.Hosts)
            {
                if (!HostProcessService.Hosts.TryGetValue(hostId, out host))
                    throw new InvalidOperationException("Host " + hostId + " is not running.");
            }
            return (TContract)host;
        }
    }
}
