// Stand-in for Torderel.Sdd (data service): a read request for one element of a data contract.
namespace Torderel.Sdd.Data.ClientInterfaces
{
    public class Request
    {
        public Request(string element, string dataContract, string dataEnvironment, string filter)
        {
            Element = element;
            DataContract = dataContract;
            DataEnvironment = dataEnvironment;
            Filter = filter;
        }

        public string Element { get; private set; }

        public string DataContract { get; private set; }

        public string DataEnvironment { get; private set; }

        public string Filter { get; private set; }
    }
}
