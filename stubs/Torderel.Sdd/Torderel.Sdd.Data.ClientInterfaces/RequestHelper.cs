// Stand-in for Torderel.Sdd (data service): builds read requests.
namespace Torderel.Sdd.Data.ClientInterfaces
{
    public class RequestHelper : IRequestHelper
    {
        public Request CreateDataObjectCollectionAccessReadRequest(string element, string dataContract, string dataEnvironment, string filter)
        {
            return new Request(element, dataContract, dataEnvironment, filter);
        }

        public Request CreateDataObjectAccessReadRequest(string element, string dataContract, string dataEnvironment, string filter)
        {
            return new Request(element, dataContract, dataEnvironment, filter);
        }
    }
}
