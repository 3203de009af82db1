// Stand-in for Torderel.Framework (remote services): starts and stops host processes that serve a
// service contract.
using System.Collections.Generic;

namespace Torderel.Framework.RemoteServiceModel
{
    public interface IHostProcessService
    {
        string CreateNewHost<TContract>(string templateKey, IDictionary<string, string> parameters);
        void StopProcess(string hostId);
    }
}
