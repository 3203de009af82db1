// Stand-in for Torderel.Framework (data elements): the registered inventories of data elements.
namespace Torderel.Framework.Dataelements
{
    public interface IDataelementManager
    {
        bool ContainsProjectInventory(string name);

        IProjectInventory GetProjectInventory(string name);
    }
}
