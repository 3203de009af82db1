// Stand-in for Torderel.Framework (messages): the framework's message registry holds no texts
// here, so every message id is known and its text is the id itself; Show puts the text in a
// message box when a user is there, else writes it to the trace.
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Messages
{
    public class MessageManager : IMessageManager
    {
        public IMessageObject GetMessageObject(string messageId)
        {
            return GetMessageObject(messageId, MessageNotFoundBehaviour.Exception);
        }

        public IMessageObject GetMessageObject(string messageId, MessageNotFoundBehaviour notFoundBehaviour)
        {
            return string.IsNullOrEmpty(messageId) && notFoundBehaviour == MessageNotFoundBehaviour.ReturnNull ? null : new MessageObject(messageId);
        }

        public void Show(WorkItem workItem, IMessageObject messageObject)
        {
            if (System.Environment.UserInteractive)
                MessageBox.Show(messageObject.FormattedTextWithReplacedParameters, messageObject.MessageId);
            else
                System.Diagnostics.Trace.WriteLine(messageObject.MessageId + ": " + messageObject.FormattedTextWithReplacedParameters);
        }
    }
}
