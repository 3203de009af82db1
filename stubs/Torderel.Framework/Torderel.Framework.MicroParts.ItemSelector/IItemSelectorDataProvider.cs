// Stand-in for Torderel.Framework (item selector micro part): the source, search and target lists of a selector.
namespace Torderel.Framework.MicroParts.ItemSelector
{
    public interface IItemSelectorDataProvider
    {
        HierarchicalCollection SourceItems { get; }

        HierarchicalCollection SearchItems { get; }

        HierarchicalCollection TargetItems { get; }
    }
}
