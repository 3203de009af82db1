// Stand-in for the document-tray host: the tray's data-quality window, here a list of messages that
// are printed as they are shown, the field's caption filled into the text's placeholder.
using System;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Messages;

namespace PeldeRel.Dokumentekorb.Host
{
    public sealed class MessageListener : IListMessageListener
    {
        private readonly MessageList messages = new MessageList();

        public MessageList Messages
        {
            get { return messages; }
        }

        public void Show(IMessageObject messageObject, string caption)
        {
            messages.Add(messageObject);
            var text = string.IsNullOrEmpty(caption) ? messageObject.FormattedText : messageObject.FormattedText.Replace("{0}", caption);
            Console.WriteLine("Data quality (" + caption + "): " + messageObject.Id + " " + text);
        }
    }
}
