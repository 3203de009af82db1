// Stand-in for Torderel.Framework (messages): the registry of messages and their display.
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Messages
{
    public interface IMessageManager
    {
        IMessageObject GetMessageObject(string messageId);
        IMessageObject GetMessageObject(string messageId, MessageNotFoundBehaviour notFoundBehaviour);
        void Show(WorkItem workItem, IMessageObject messageObject);
        void Show(WorkItem workItem, string messageId, params object[] textParams);
        void Show(IMessageObject messageObject);
        void Show(string messageId, params object[] textParams);
        void AddMessageListener(string key, IMessageListener messageListener);
        T Show<T>(WorkItem workItem, IMessageObject messageObject);
        T Show<T>(string messageId, params object[] textParams);
        T Show<T>(WorkItem workItem, string messageId, MessageAnswerSet answerSet);
    }
}
