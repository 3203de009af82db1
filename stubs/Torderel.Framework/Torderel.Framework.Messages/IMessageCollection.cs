// Stand-in for Torderel.Framework (messages): a list of messages gathered to be shown together.
namespace Torderel.Framework.Messages
{
    public interface IMessageCollection
    {
        void Add(IMessageObject messageObject);
    }
}
