// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): the tray's data-quality
// window: the messages it lists and showing one of them.
using Torderel.Framework.Messages;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IListMessageListener
    {
        MessageList Messages { get; }

        void Show(IMessageObject messageObject, string caption);
    }
}
