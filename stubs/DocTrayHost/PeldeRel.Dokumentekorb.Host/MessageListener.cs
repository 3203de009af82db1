// Stand-in for the document-tray host: the tray's data-quality window, here a list of messages that
// are printed as they are shown.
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
            Console.WriteLine("Data quality (" + caption + "): " + messageObject.Id + " " + messageObject.FormattedText);
        }
    }
}
