// Stand-in for Torderel.Framework (messages): the registry of messages and their display.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Messages
{
    public interface IMessageManager
    {
        IMessageObject GetMessageObject(string messageId);
        IMessageObject GetMessageObject(string messageId, MessageNotFoundBehaviour notFoundBehaviour);
        void Show(WorkItem workItem, IMessageObject messageObject);
    }
}
