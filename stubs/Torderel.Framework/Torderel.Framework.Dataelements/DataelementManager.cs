// Stand-in for Torderel.Framework (data elements): no data-element inventories are installed here,
// so callers take their built-in values.
namespace Torderel.Framework.Dataelements
{
    public class DataelementManager : IDataelementManager
    {
        public bool ContainsProjectInventory(string name)
        {
            return false;
        }

        public IProjectInventory GetProjectInventory(string name)
        {
            throw new System.ArgumentException("No data-element inventory " + name + " is installed.", "name");
        }
    }
}
