// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): the bindable list of messages
// the tray's data-quality window shows.
using System.ComponentModel;
using Torderel.Framework.Messages;

namespace PeldeRel.Dokumentekorb.Public
{
    public class MessageList : BindingList<IMessageObject>
    {
        public void DoRaiseListReset()
        {
            ResetBindings();
        }
    }
}
