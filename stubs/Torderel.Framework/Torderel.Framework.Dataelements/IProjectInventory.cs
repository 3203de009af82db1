// Stand-in for Torderel.Framework (data elements): an inventory of data elements by number.
namespace Torderel.Framework.Dataelements
{
    public interface IProjectInventory
    {
        T GetDataelement<T>(int number);
    }
}
