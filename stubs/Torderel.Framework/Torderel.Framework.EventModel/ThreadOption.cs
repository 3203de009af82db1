// Stand-in for Torderel.Framework (event model): the thread a subscriber wants to be called on.
namespace Torderel.Framework.EventModel
{
    public enum ThreadOption
    {
        Publisher,
        Caller,
        UserInterface,
        Background
    }
}
