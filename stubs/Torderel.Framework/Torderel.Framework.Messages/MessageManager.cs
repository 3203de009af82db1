// Stand-in for Torderel.Framework (messages): the message texts are those of the "*.Messages"
// resource sets of the loaded assemblies; an id that none holds is its own text; Show puts the text in a
// message box when a user is there, else writes it to the trace. A message listener is kept under the key
// it is added with; Show names no key, so no listener takes the place of the message box.
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Messages
{
    public class MessageManager : IMessageManager
    {
        private readonly System.Collections.Generic.Dictionary<string, IMessageListener> _listeners = new System.Collections.Generic.Dictionary<string, IMessageListener>();

        /// <summary>
        /// Keeps the listener under its key.
        /// </summary>
        public void AddMessageListener(string key, IMessageListener messageListener)
        {
            _listeners[key] = messageListener;
        }

        public IMessageObject GetMessageObject(string messageId)
        {
            return GetMessageObject(messageId, MessageNotFoundBehaviour.Exception);
        }

        public IMessageObject GetMessageObject(string messageId, MessageNotFoundBehaviour notFoundBehaviour)
        {
            if (string.IsNullOrEmpty(messageId) && notFoundBehaviour == MessageNotFoundBehaviour.ReturnNull)
                return null;
            var messageObject = new MessageObject(messageId);
            foreach (var messages in MessageSets())
            {
                var text = messages.GetString(messageId);
                if (text == null)
                    continue;
                messageObject.Text = text;
                messageObject.Severity = messages.GetString(messageId + ".Severity") ?? messageObject.Severity;
                return messageObject;
            }
            return notFoundBehaviour == MessageNotFoundBehaviour.ReturnNull ? null : messageObject;
        }

        /// <summary>
        /// The message texts that loaded assemblies carry as embedded "*.Messages" resource sets.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Resources.ResourceManager> MessageSets()
        {
            foreach (var assembly in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                foreach (var name in assembly.GetManifestResourceNames())
                    if (name.EndsWith(".Messages.resources", System.StringComparison.Ordinal))
                        yield return new System.Resources.ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
            }
        }

        public void Show(WorkItem workItem, IMessageObject messageObject)
        {
            if (System.Environment.UserInteractive)
                MessageBox.Show(messageObject.FormattedTextWithReplacedParameters, messageObject.MessageId);
            else
                System.Diagnostics.Trace.WriteLine(messageObject.MessageId + ": " + messageObject.FormattedTextWithReplacedParameters);
        }

        public void Show(WorkItem workItem, string messageId, params object[] textParams)
        {
            var messageObject = GetMessageObject(messageId);
            messageObject.SetTextParams(textParams);
            Show(workItem, messageObject);
        }

        public void Show(IMessageObject messageObject)
        {
            Show(null, messageObject);
        }

        public void Show(string messageId, params object[] textParams)
        {
            Show(null, messageId, textParams);
        }
    
        /// <summary>
        /// The host's own way to ask the user a question (set by the host program); when set, it
        /// answers every question.
        /// </summary>
        public System.Func<IMessageObject, MessageResult> Ask { get; set; }

        /// <summary>
        /// Asks the user: the host's Ask when set, else Yes and No in a message box; without a user
        /// the message is passed on and the answer is None.
        /// </summary>
        public T Show<T>(WorkItem workItem, IMessageObject messageObject)
        {
            if (Ask != null && typeof(T) == typeof(MessageResult))
                return (T)(object)Ask(messageObject);
            if (!System.Environment.UserInteractive)
            {
                Show(workItem, messageObject);
                return default(T);
            }

            var answer = MessageBox.Show(messageObject.FormattedTextWithReplacedParameters, messageObject.MessageId, MessageBoxButtons.YesNo);
            return (T)(object)(answer == DialogResult.Yes ? MessageResult.Yes : MessageResult.No);
        }

        public T Show<T>(string messageId, params object[] textParams)
        {
            var messageObject = GetMessageObject(messageId);
            messageObject.SetTextParams(textParams);
            return Show<T>(null, messageObject);
        }

        public T Show<T>(WorkItem workItem, string messageId, MessageAnswerSet answerSet)
        {
            return Show<T>(workItem, GetMessageObject(messageId));
        }
    }
}
