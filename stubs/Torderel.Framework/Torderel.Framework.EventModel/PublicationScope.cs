// Stand-in for Torderel.Framework (event model): which work items hear a published event.
namespace Torderel.Framework.EventModel
{
    public enum PublicationScope
    {
        Global,
        WorkItem,
        Descendants
    }
}
