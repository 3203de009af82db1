// Stand-in for Microsoft Outlook (interop): the items of a folder; adding one raises ItemAdd, as Outlook does when a sent mail lands
// in the sent-items folder.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public class Items : IEnumerable
    {
        private readonly MAPIFolder _folder;
        private readonly List<object> _items = new List<object>();

        internal Items(MAPIFolder folder) { _folder = folder; }

        public int Count { get { return _items.Count; } }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public IEnumerator GetEnumerator() { return _items.ToArray().GetEnumerator(); }

        /// <summary>Puts an item into the folder (the host's part when a mail is sent).</summary>
        public void Put(MailItem item)
        {
            item.Parent = _folder;
            _items.Add(item);
            ItemAdd?.Invoke(item);
        }
    }
}
