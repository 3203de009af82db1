// Stand-in for Torderel.Framework (item explorer micro part): the work item of an item explorer.
namespace Torderel.Framework.MicroParts.ItemExplorer
{
    public interface IItemExplorerWorkItem
    {
    }
}
