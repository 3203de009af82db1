// Stand-in for Torderel.Framework (messages): a link in a message that a person clicked.
using System;

namespace Torderel.Framework.Messages
{
    public class LinkExecuteRequestEventArgs : EventArgs
    {
        public LinkExecuteRequestEventArgs(string link)
        {
            Link = link;
        }

        public LinkExecuteRequestEventArgs(string link, IMessageObject messageObject)
            : this(link)
        {
            MessageObject = messageObject;
        }

        public string Link { get; private set; }

        public IMessageObject MessageObject { get; private set; }
    }
}
