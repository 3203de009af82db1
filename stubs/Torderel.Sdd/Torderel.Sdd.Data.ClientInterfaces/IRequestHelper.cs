// Stand-in for Torderel.Sdd (data service): builds read requests.
namespace Torderel.Sdd.Data.ClientInterfaces
{
    public interface IRequestHelper
    {
        Request CreateDataObjectCollectionAccessReadRequest(string element, string dataContract, string dataEnvironment, string filter);

        Request CreateDataObjectAccessReadRequest(string element, string dataContract, string dataEnvironment, string filter);
    }
}
