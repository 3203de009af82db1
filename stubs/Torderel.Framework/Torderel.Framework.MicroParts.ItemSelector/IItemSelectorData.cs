// Stand-in for Torderel.Framework (item selector micro part): the headers, states and lists of a selector.
namespace Torderel.Framework.MicroParts.ItemSelector
{
    public interface IItemSelectorData
    {
        string SourceHeader { get; set; }

        string TargetHeader { get; set; }

        string SourceStatus { get; set; }

        string TargetStatus { get; set; }

        IItemSelectorDataProvider DataProvider { get; }
    }
}
