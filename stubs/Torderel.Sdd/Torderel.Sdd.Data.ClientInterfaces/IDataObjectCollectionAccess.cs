// Stand-in for Torderel.Sdd (data service): reads the objects of one element of a data contract
// that match a filter, as XML text.
namespace Torderel.Sdd.Data.ClientInterfaces
{
    public interface IDataObjectCollectionAccess
    {
        string Read(string element, string dataContract, string dataEnvironment, string filterExpression);
    }
}
